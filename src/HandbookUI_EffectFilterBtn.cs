/*
 * Filter button carrying one effect level. A click passes the button to the library, which reads
 * its Level.
 */
using UnityEngine;
using PrideLor.Client.Logic.Handbook;

public class HandbookUI_EffectFilterBtn : HandbookUI_FilterBtnBase
{
    [SerializeField]
    private EffectLevel mEffectLevel;

    public EffectLevel Level
    {
        get
        {
            return mEffectLevel;
        }
    }

    private void OnClick()
    {
        LibraryCtrl.OnEffectFilter(this);
    }
}
