/*
 * Holds the parts shared by all filter buttons: the library to call back, the icon and label that
 * the library's summary display copies, and a check mark.
 */
using UnityEngine;

public class HandbookUI_FilterBtnBase : MonoBehaviour
{
    [SerializeField]
    private HandbookUI_ClothLibraryCtrl mLibraryCtrl;

    [SerializeField]
    private UISprite mSpriteIcon;
    [SerializeField]
    private UILabel mLabelName;
    [SerializeField]
    private GameObject mCheck;

    /// <summary>
    /// Write-only; it just toggles the check mark object.
    /// </summary>
    public bool IsCheck
    {
        set
        {
            mCheck.SetActive(value);
        }
    }

    public UISprite SpriteIcon
    {
        get
        {
            return mSpriteIcon;
        }
    }

    public UILabel LabelName
    {
        get
        {
            return mLabelName;
        }
    }

    protected HandbookUI_ClothLibraryCtrl LibraryCtrl
    {
        get
        {
            return mLibraryCtrl;
        }
    }
}
