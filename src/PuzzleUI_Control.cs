/*
 * Runs the puzzle window. Showing it picks a puzzle to open on and fills the list; hiding it
 * releases every puzzle texture and the preview model. A click on a piece goes through
 * RequestOpenPiece, which checks the player's items and may first ask for confirmation, then sends
 * a fill request. The server's success or failure reply comes back through handlers registered in
 * Start. The preview button lazily builds one shared model that ShowFullPreview,
 * LoadHandBookAnimation and UnloadPreview all act on, and its registered position is cached so it
 * can be unregistered later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Puzzle;
using PrideLor.Client.Network;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Logic.Puzzle;
using PrideLor.Client.Network.Item;

/// <summary>
/// Carries a fill request through the yes/no tips box, whose callback receives it as a plain object
/// and hands it to DoOpenPiece.
/// </summary>
public class OpenPieceData
{
    public int m_Puzzle;
    public int m_Piece;
    /// <summary>
    /// True when the piece is paid for with the special item instead of the normal one.
    /// </summary>
    public bool m_IsUniversal;
}

/// <summary>
/// 拼图界面
/// </summary>
public class PuzzleUI_Control : UIWnd
{
    [SerializeField]
    private Glob_HelpCtrl m_HelpUI;
    [SerializeField]
    private PuzzleUI_PuzzleList m_PuzzleList;

    //预览
    [SerializeField]
    private Transform m_PhotoCaptureDock; //拍照模块容器
    [SerializeField]
    private PlayerLoaderHelper m_PreviewCtrl;
    [SerializeField]
    private FullScreen_FullShowPlayer m_FullShow;
    /// <summary>
    /// Position handed out by ObjectPositionData when the preview model is created, kept so
    /// UnloadPreview can give the same value back.
    /// </summary>
    private Vector3 m_PostionCache = Vector3.zero;
    /// <summary>
    /// Preview model, created at most once by CreatePlayer and reused for later previews.
    /// </summary>
    private PlayerBase m_Player;

    public override UIFlag UIID
    {
        get 
        { 
            return UIFlag.ui_puzzle; 
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Fills the list before the base show runs, starting on the puzzle chosen by
        // SetPuzzleInfo.
        SetPuzzleInfo();

        PhotoCaptureControl.AttachPhotoCapture(m_PhotoCaptureDock);
        if (null != m_FullShow)
        {
            m_FullShow.Init();
        }

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        //释放图片
        PuzzleUI_PuzzleItem[] items = m_PuzzleList.GetComponentsInChildren<PuzzleUI_PuzzleItem>();
        for (int i = 0, count = items.Length; i < count; i++ )
        {
            PuzzleUI_PuzzleItem item = items[i];
            if (null != item)
            {
                item.ReleaseTex();
            }
            else
            {
                Debug.LogError("PuzzleUI_Control OnHideWnd failed.PuzzleUI_PuzzleItem can not be null.");
            }
        }
        List<PuzzleInfo> data = PuzzleData.m_PuzzleList;
        for (int i = 0, count = data.Count; i < count; i++ )
        {
            UIWndLoader.ReleaseTexture(data[i].m_TextureName);
        }

        UnloadPreview();
        PhotoCaptureControl.DettachPhotoCapture();
        m_PuzzleList.ResetPanelPos();

        base.OnHideWnd();
    }

    /// <summary>
    /// Three outcomes. If the player holds enough normal items, the request is sent right away as
    /// non-universal. If not, but the special item costs more than zero and at least one is held, a
    /// confirmation box is shown and the request is sent only on "yes". Otherwise the request is
    /// still sent as non-universal, and the server's reply decides. Example: normal cost 1 with 0
    /// held, special cost 1 with 2 held, gives the confirmation path with m_IsUniversal = true.
    /// </summary>
    public void RequestOpenPiece(int puzzle, int piece)
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        PuzzleInfo info = PuzzleData.GetPuzzleInfoByID(puzzle);
        if (null != info && null != player)
        {
            OpenPieceData data = new OpenPieceData();
            data.m_Puzzle = info.m_PuzzleID;
            data.m_Piece = piece;
            uint needNormalNum = player.RoleItem.GetAllItemTotalCount(info.m_NormalItem.m_nItemID);
            if (needNormalNum >= info.m_NormalItem.m_nCount)
            {
                data.m_IsUniversal = false;
                DoOpenPiece(data);
            }
            else if (info.m_SpecialItem.m_nCount > 0 && player.RoleItem.GetAllItemTotalCount(info.m_SpecialItem.m_nItemID) > 0)
            {
                data.m_IsUniversal = true;
                string itemName1 = string.Empty;
                CItemInfo itemInfo1 = ItemDataMgr.GetByID(info.m_NormalItem.m_nItemID);
                if (null != itemInfo1)
                {
                    itemName1 = itemInfo1.m_strName;
                }
                string itemName2 = string.Empty;
                CItemInfo itemInfo2 = ItemDataMgr.GetByID(info.m_SpecialItem.m_nItemID);
                if (null != itemInfo2)
                {
                    itemName2 = itemInfo2.m_strName;
                }
                uint needSpecialNum = info.m_SpecialItem.m_nCount;
                // Argument 0 of the tips template is left empty; the template then gets the normal
                // item name, the special count and the special item name.
                string content = SystemTips.GetTipsContent("Puzzle_OpenPiece", new string[] { string.Empty, itemName1, needSpecialNum.ToString(), itemName2 });
                TipsBoxMgr.ShowYesNoTipsBox(content, DoOpenPiece, data);
            }
            else
            {
                data.m_IsUniversal = false;
                DoOpenPiece(data);
            }
        }
    }

    /// <summary>
    /// Shows the model in World style at once; when the equipment has loaded, LoadHandBookAnimation
    /// switches it to Handbook style.
    /// </summary>
    public void OnClickPreview(CItemInfo[] item)
    {
        CreatePlayer();
        ShowFullPreview(PlayerStyleType.World);
        if (null != m_PreviewCtrl)
        {
            m_PreviewCtrl.RequestPreviewEquip(m_Player, LoadHandBookAnimation, item);
        }
    }

    /// <summary>
    /// Takes object so it can also serve as the tips box callback, which passes back the
    /// OpenPieceData given to ShowYesNoTipsBox.
    /// </summary>
    private void DoOpenPiece(object ob)
    {
        OpenPieceData data = (OpenPieceData)ob;
        GameMsg_C2S_FillPuzzle msg = new GameMsg_C2S_FillPuzzle();
        msg.m_PuzzleID = data.m_Puzzle;
        msg.m_PieceIndex = data.m_Piece;
        msg.m_IsUniversal = data.m_IsUniversal;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// Registers the reply handlers once, when the component starts, rather than each time the
    /// window is shown.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FillPuzzleSuc, OnOpenPieceSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FillPuzzleFail, OnOpenPieceFail);
    }

    private void SetPuzzleInfo()
    {
        this.m_HelpUI.gameObject.SetActive(false);

        //找到已解锁未完成的,没有则设第一个
        int showIndex = 0;
        PlayerBase player = CommonLogicData.MainPlayer;
        if (null != player)
        {
            for (int i = 0; i < PuzzleData.m_PuzzleList.Count; i++)
            {
                uint needNormalNum = player.RoleItem.GetAllItemTotalCount(PuzzleData.m_PuzzleList[i].m_NormalItem.m_nItemID);
                uint needSpecialNum = player.RoleItem.GetAllItemTotalCount(PuzzleData.m_PuzzleList[i].m_SpecialItem.m_nItemID);
                if (0 >= PuzzleData.m_PuzzleList[i].m_CompleteTime && (needNormalNum >= PuzzleData.m_PuzzleList[i].m_NormalItem.m_nCount || (needSpecialNum >= PuzzleData.m_PuzzleList[i].m_SpecialItem.m_nCount && PuzzleData.m_PuzzleList[i].m_SpecialItem.m_nCount > 0)))
	            {
                    showIndex = i;
                    break;
	            }
            }
        }
        else
        {
            Debug.LogError("PuzzleUI_Control SetPuzzleInfo, NewPlayer can not be null.");
        }
        this.m_PuzzleList.InitPuzzleList(showIndex);
    }

    private void OnClickHelpBtn()
    {
        this.m_HelpUI.gameObject.SetActive(true);
        this.m_HelpUI.SetHelp(PuzzleData.m_HelpTitle, PuzzleData.m_HelpContent);
        this.m_HelpUI.Show();
    }

    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// Builds the model only on the first call. Without a main player or its attributes it falls
    /// back to a boy with skin colour 0.
    /// </summary>
    private void CreatePlayer()
    {
        if (null == m_Player)
        {
            var briefAttr = new BriefAttr();
            briefAttr.m_strRoleName = "PreviewModel_Puzzle";

            PlayerBase player = CommonLogicData.MainPlayer;
            if (null != player && null != player.RoleAttr)
            {
                briefAttr.m_bIsBoy = player.RoleAttr.IsBoy;
                briefAttr.m_nSkinColor = player.RoleAttr.SkinColor;
            }
            else
            {
                briefAttr.m_bIsBoy = true;
                briefAttr.m_nSkinColor = 0;
            }

            m_Player = PlayerManager.CreateLogic(briefAttr);
            // The registered position is stored in m_PostionCache in the same statement, so
            // UnloadPreview can unregister it.
            m_Player.cachedTransform.position = m_PostionCache = ObjectPositionData.RegistModelPosition();
        }
    }

    /// <summary>
    /// Assumes CreatePlayer has already run, because m_Player is read directly. Only state machines
    /// collected under "_ShowTime" feed the show-time area, and UnloadPreview is passed as the
    /// callback for when the full show ends.
    /// </summary>
    private void ShowFullPreview(PlayerStyleType style)
    {
        if (null != m_FullShow)
        {
            PlayMakerFSM[] fsms = m_Player.GetComponentsInChildren<PlayMakerFSM>();
            List<PlayMakerFSM> showTimeFsm = new List<PlayMakerFSM>();
            GlobalFunc.CollectPlayMaker(fsms, showTimeFsm, "_ShowTime");
            m_FullShow.InitShowTimeArea(showTimeFsm);

            AllPlayBase fsmInterface = new AllPlayBase(m_Player);
            m_FullShow.ShowPlayer(fsmInterface, UnloadPreview, style, 1);
        }
    }
    private IEnumerator LoadHandBookAnimation()
    {
        // 判断是否播图鉴动作（默认）
        if (null == m_FullShow)
        {
            yield break;
        }

        // Steps the loader one step per frame until it finishes, then switches the preview to the
        // Handbook style.
        IEnumerator itor = AnimationLoader.LoadHandbookPoseAnimation(CommonLogic.GetMainPlayerSexType() == Sex_Type.Male);
        while (itor.MoveNext())
        {
            yield return null;
        }

        ShowFullPreview(PlayerStyleType.Handbook);
    }

    private void OnOpenPieceSuc(GameMsgBase msg)
    {
        GameMsg_S2C_FillPuzzleSuc suc = msg as GameMsg_S2C_FillPuzzleSuc;
        if (null != suc)
        {
            m_PuzzleList.OpenPiece(suc.m_PuzzleID, suc.m_PieceIndex);
            // A completion time above zero in the reply means this piece finished the whole
            // puzzle.
            if (0 < suc.m_CompleteTime)
            {
                OnFinishPuzzle(suc.m_PuzzleID);
            }
        }
    }

    private void OnOpenPieceFail(GameMsgBase msg)
    {
        GameMsg_S2C_FillPuzzleFail fail = msg as GameMsg_S2C_FillPuzzleFail;
        if (null != fail)
        {
            // The error type is appended to the tips key; for example, error type 3 looks up
            // "PuzzleError_3".
            string content = SystemTips.GetTipsContent("PuzzleError_" + fail.m_ErrorType);
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    /// <summary>
    /// Builds the reward window data, then lets the list decide when to show it: after the finish
    /// particles if this puzzle is on screen, otherwise at once.
    /// </summary>
    private void OnFinishPuzzle(int puzzleId)
    {
        PuzzleInfo info = PuzzleData.GetPuzzleInfoByID(puzzleId);
        if (info != null)
        {
            RewardWndParam param = new RewardWndParam();
            param.m_type = RewardWndType.PuzzleReward;
            param.m_str = info.m_PuzzleName;
            param.SetReward(info.m_Reward);
            param.AddMoney(Money_Type.GoldCoin, (uint)info.m_Money);
            m_PuzzleList.FinishPuzzle(puzzleId, CompletePuzzle, param);
        }
    }
    //拼图完成界面
    private void CompletePuzzle(RewardWndParam param)
    {
        UIMgr.ShowUISync(UIFlag.ui_reward, param);
    }
    /// <summary>
    /// Reattaches photo capture to the window's dock and returns the model position. The model
    /// field itself is kept, so CreatePlayer will not build a new one.
    /// </summary>
    private void UnloadPreview()
    {
        PhotoCaptureControl.AttachPhotoCapture(m_PhotoCaptureDock);
        ObjectPositionData.UnRegistModelPosition(m_PostionCache);

        if (null != m_PreviewCtrl)
        {
            m_PreviewCtrl.UnLoadPlayer();
        }
    }
}
