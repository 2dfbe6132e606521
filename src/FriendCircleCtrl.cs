/*
 * Drives the friend-circle panel. It shows the main player's name and a default photo chosen by
 * sex, which a coroutine later replaces with the downloaded big photo. It also builds a background
 * from an extra alpha texture, fills one summary row per relation, and shows a call button.
 * InitCirclrUI runs these steps in order, and Start registers the two server handlers whose
 * replies update the call label and button. Photo and background materials come from UIExtraLoader
 * callbacks, and ClearTextureData releases what those loads and the photo cache hold.
 */
using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendCircleCtrl : NetMonoBehaviour
{
    //讯聊背景图
    [SerializeField]
    UITexture m_PhotoTexture;
    [SerializeField]
    UITexture m_BGTexture;

    [SerializeField]
    UILabel m_NameLabel;  

    //讯友圈
    [SerializeField]
    List<FriendCircleItem> m_ItemList;

    [SerializeField]
    GameObject m_Loading;

    [SerializeField]
    Material m_XQAlphaETCMat;

    [SerializeField]
    UIExtraLoader m_UIPhotoCover = null;
    [SerializeField]
    UIExtraLoader m_UIBGAlpha = null;

    [SerializeField]
    Texture2D m_ManDefaultTex;
    [SerializeField]
    Texture2D m_FemalDefaultTex;

    //召唤
    [SerializeField]
    UILabel m_DoCallDesc;
    [SerializeField]
    UIImageButton m_DoCallBtn;

    CoroutineHelper m_Help;
    /// <summary>
    /// Created on first access and bound to this behaviour and SetPhoto, so it exists before
    /// InitCirclrUI starts the photo coroutine.
    /// </summary>
    CoroutineHelper Help
    {
        get 
        {
            if (m_Help == null)
            {
                m_Help = new CoroutineHelper(this, SetPhoto);
            }
            return m_Help;
        }
    }

    Material m_MatPhoto = null;
    Material m_MatBG = null;

    PhotoLoader tempPhotoLoader = null;
    Texture m_PhotoTex = null;

    public void InitCirclrUI()
    {
        UIUtils.LabelShow(m_NameLabel, CommonLogic.GetMainPlayerName());

        // The default photo goes in first so the frame is filled while SetPhoto downloads; a
        // downloaded photo, if any, replaces it later.
        SetDefultPhoto();
        Help.StartCoroutine(true);
        // The background gets no main texture; its material is built around the alpha texture that
        // m_UIBGAlpha loads.
        SetPhotoTexture(m_BGTexture, m_MatBG, null, m_UIBGAlpha);     

        SetCircleInfo();
        DoSendCallInfoReq();
    }

	void Start()
    {
        // Replies to the requests sent by DoSendCallInfoReq and OnClickDoCall arrive through these
        // two handlers.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DoCallToFriend, OnDoCallToFriend);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CallInfoRes,OnReceiveCallInfoRes);
	}

    void SetCircleInfo()
    {
        if (m_ItemList != null)
        {
            List<FriendCircleInfo> circleList=FriendCircleData.CitcleList;
            FriendCircleInfo item=null;
            string relationName = null;
            // Slot i shows circle entry i. With 5 slots and 3 entries, slots 3 and 4 are skipped
            // and keep what they showed before, as do null slots and slots whose entry is null.
            for (int i = 0; i < m_ItemList.Count; i++)
            {
                if (m_ItemList[i] == null)
                {
                    continue;
                }

                if (i >= circleList.Count)
                {
                    continue;
                }
                item = circleList[i];
                if (item == null)
                {
                    continue;
                }

                item = circleList[i];
                relationName = FriendCircleData.GetRelationName(item.m_nRelation);
                m_ItemList[i].InitItemInfo(relationName, item.m_nTotalCount, item.m_nActiveCount);
            }
        }
    }

    void SetLoading(bool isEnable)
    {
        UIUtils.SetActive(m_Loading, isEnable);
    }

    IEnumerator SetPhoto()
    {
        uint roleID = CommonLogicData.MainPlayerID;

        PhotoType photoType = PhotoType.Big;

        SetLoading(true);

        if (m_PhotoTexture != null)
        {
            tempPhotoLoader = new PhotoLoader();
           
            // The cache name is the role ID, an underscore and the photo type as a byte. The MD5
            // of that local .lwp file goes to the download with the server address, port and ID.
            string tempPhotoName = roleID + "_" + (byte)photoType;
            string tempMd5 = XQMD5.GetFileMd5String(CommonValue.ImageDir + tempPhotoName + ".lwp");
            var itor = tempPhotoLoader.DownloadPhoto(roleID, photoType, tempMd5, ServerSetting.DownloadIP, ServerSetting.DownloadPort, ThirdData.m_ServerId);

            // The download iterator is stepped by hand, one frame per step. Any value it yields is
            // discarded, so a nested wait object becomes a single-frame wait.
            while (itor.MoveNext()) { yield return null; }
            // The photo is applied only when a local copy exists after the download; otherwise the
            // default photo stays.
            if (PhotoLoader.JudgeHasTextureLocal(roleID, photoType))
            {
                itor = PhotoLoader.LoadTextureLocal(roleID, photoType);
                while (itor.MoveNext()) { yield return null; }

                PhotoInfo tempInfo = PhotoLoader.GetLocalTexture(roleID, PhotoType.Big);
                if (tempInfo != null)
                {
                    SetPhotoTexture(m_PhotoTexture, m_MatPhoto, tempInfo.m_Texture, m_UIPhotoCover);
                }
            }
        }
        // The loading indicator is turned off on every path, including when m_PhotoTexture is
        // missing.
        SetLoading(false);
    }

    void SetDefultPhoto()
    {     
        var tempSexType = CommonLogic.GetMainPlayerSexType();
        // Any sex other than male, including none, gets the female default.
        if (tempSexType == Sex_Type.Male)
        {
            SetPhotoTexture(m_PhotoTexture, m_MatPhoto, m_ManDefaultTex, m_UIPhotoCover);
        }
        else
        {
            SetPhotoTexture(m_PhotoTexture, m_MatPhoto, m_FemalDefaultTex, m_UIPhotoCover);
        }
    }

    void SetPhotoTexture(UITexture uitexture, Material tempMat, Texture mainTexture, UIExtraLoader alphaloader)
    {
        // With no material given, the material is built asynchronously. The alpha loader fetches
        // its texture, then a copy of m_XQAlphaETCMat gets the main texture and is assigned to the
        // UI texture. If the loaded texture is null, nothing is applied.
        if (tempMat == null)
        {
            if (alphaloader != null)
            {
                alphaloader.LoadTexture((tex) =>
                {
                    if (tex != null)
                    {
                        tempMat = Instantiate(m_XQAlphaETCMat) as Material;
                        if (tempMat != null)
                        {
                            if (tempMat.HasProperty("_MainTex"))
                            {
                                tempMat.SetTexture("_MainTex", mainTexture);
                            }

                            if (tempMat.HasProperty("_MainTex"))
                            {
                                tempMat.SetTexture("_AlphaTex", tex);
                            }

                            UIUtils.SetTextureMaterial(uitexture, tempMat);
                        }
                    }
                });
            }
        }
        else
        {
            // With a material given, only its main texture is swapped and it is applied at once,
            // with no loading.
            if (tempMat.HasProperty("_MainTex"))
            {
                tempMat.SetTexture("_MainTex", mainTexture);
            }

            UIUtils.SetTextureMaterial(uitexture, tempMat);
        }
    }

    //召唤
    void DoSendCallInfoReq()
    {
        // The call controls appear only when the server function switch is on and the guide has
        // unlocked the feature; otherwise both are hidden and no request is sent.
        bool isEnable = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LWStar) && NewGuideData.GetUnlockState(UnlockFuncType.LWStar);        
        UIUtils.SetActive<UILabel>(m_DoCallDesc,isEnable);
        UIUtils.SetActive<UIImageButton>(m_DoCallBtn, isEnable);
        if (isEnable)
        {
            GameMsg_C2S_CallInfoReq tempMsg = new GameMsg_C2S_CallInfoReq();
            NetworkMgr.SendMsg(tempMsg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_CallInfoRes);
        }
    }

    void OnClickDoCall()
    {
        GameMsg_C2S_DoCallToFriend tempMsg = new GameMsg_C2S_DoCallToFriend();      
        NetworkMgr.SendMsg(tempMsg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_DoCallToFriend);
    }

    void OnDoCallToFriend(GameMsgBase Msg)
    {
        GameMsg_S2C_DoCallToFriend tempMsg = Msg as GameMsg_S2C_DoCallToFriend;
        if (tempMsg != null)
        {
            // The button is disabled only on success; any error code leaves it as it was.
            if (tempMsg.m_Error == (byte)EClientErrorCode.Success)
            {
                if (m_DoCallBtn != null)
                {
                    m_DoCallBtn.isEnabled = false;
                }
            }
        }
    }

    void OnReceiveCallInfoRes(GameMsgBase Msg)
    {
        GameMsg_S2C_CallInfoRes tempMsg = Msg as GameMsg_S2C_CallInfoRes;
        if (tempMsg != null)
        {
            // The label formats the called count and its maximum through a tip. The button's
            // enabled state comes straight from the reply's state flag.
            UIUtils.LabelShow(m_DoCallDesc, SystemTips.GetTipsContent("FriendCircle_DoCallFormat", new object[] { tempMsg.m_BeCalledNum, tempMsg.m_BeCalledMaxNum }));
            if (m_DoCallBtn != null)
            {
                m_DoCallBtn.isEnabled = tempMsg.m_State;
            }
        }
    }

    /// <summary>
    /// 清空本地头像信息
    /// </summary>
    public void ClearTextureData()
    {
        uint tempRoleID = CommonLogicData.MainPlayerID;
        // Besides freeing the cached big photo, releasing each loader also drops its pending
        // texture callback.
        PhotoLoader.ReleaseLocalTexture(tempRoleID, PhotoType.Big);
        if (m_UIPhotoCover != null)
        {
            m_UIPhotoCover.ReleaseTexture();
        }
        if (m_UIBGAlpha != null)
        {
            m_UIBGAlpha.ReleaseTexture();
        }
    }
}
