/*
 * Checks each effect-level button whose level equals the current filter and clears the check on
 * the rest.
 */
using UnityEngine;
using PrideLor.Client.Logic.Handbook;

public class HandbookUI_EffectFilter : MonoBehaviour 
{
    [SerializeField]
    private HandbookUI_EffectFilterBtn[] mArrayBtn;

    public void OnInit(EffectLevel effectLevel)
    {
        for (int i = 0; i < mArrayBtn.Length; ++i)
        {
            mArrayBtn[i].IsCheck = (effectLevel == mArrayBtn[i].Level);
        }
    }
}
