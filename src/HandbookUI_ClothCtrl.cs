/*
 * Handles the costume page of the handbook. Showing it opens the cloth library and asks the server
 * for costume data only while HandbookData reports that none has been received yet. Search and
 * close go through the main handbook controller.
 */
using UnityEngine;
using PrideLor.Client.Logic.Handbook;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Handbook;

public class HandbookUI_ClothCtrl : NetMonoBehaviour
{
    [SerializeField]
    private HandbookUI_ClothLibraryCtrl mLibraryCtrl;

    [SerializeField]
    private HandbookUI_DetailCtrl mDetailCtrl;

    [SerializeField]
    private HandbookUI_Ctrl m_MainUICtrl;

    public void Show(bool bShow)
    {
        gameObject.SetActive(bShow);
        // The detail panel is hidden on both show and hide, so a reopened page always starts at
        // the library.
        mDetailCtrl.OnHide();

        if (bShow)
        {
            mLibraryCtrl.Show(true);
            RequestHandbookCostumeInfo();
        }
    }
    private void OnClickSearch()
    {
        m_MainUICtrl.SearchItem(mLibraryCtrl);
    }

    private void RequestHandbookCostumeInfo()
    {
        if (!HandbookData.HasGetHandbookInfo)
        {
            GameMsg_C2S_RequestHandbookCostumeInfo request = new GameMsg_C2S_RequestHandbookCostumeInfo();
            NetworkMgr.SendMsg(request);
        }
    }

    private void OnClickCloseBtn()
    {
        m_MainUICtrl.BackToMainUI();
    }
}
