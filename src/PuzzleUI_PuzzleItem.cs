/*
 * A single puzzle cell in the scrolling grid. The grid calls OnCellCreate, OnCellAdd and
 * OnCellShow. OnCellShow starts the SetPuzzle coroutine, which loads the picture, stores the
 * puzzle data and builds the pieces from its state string. Piece clicks go to the window control,
 * and the success reply returns through OpenPiece. Press hints are shown on the covered pieces
 * when the player can pay for a piece.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.Puzzle;
using PrideLor.Client.Logic;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Loader;

/// <summary>
/// 拼图界面,拼图单个实例
/// </summary>
public class PuzzleUI_PuzzleItem : MonoBehaviour
{
    [SerializeField] private UITexture m_Tex;
    [SerializeField] private PuzzleUI_Piece[] m_Pieces;

    private PuzzleUI_Control m_Control;
    private int m_PuzzleId;
    private CItemInfo m_CurRewardItem;
    public PuzzleInfo m_PuzzleInfo;
    /// <summary>
    /// Set once the pieces are built, cleared in OnDisable, so a cell reshown with the same data
    /// rebuilds its pieces only once.
    /// </summary>
    private bool m_AlreadyShow;
    /// <summary>
    /// Name of the texture this cell loaded, released by name when the cell switches puzzles.
    /// </summary>
    private string m_PuzzlecName = string.Empty;

    public void ReleaseTex()
    {
        m_Tex.mainTexture = null;
    }

    public void OpenPiece(int index)
    {
        m_Pieces[index].OpenPiece();
        RefreshPressEffect();
    }

    private void RefreshPieces()
    {
        m_AlreadyShow = true;
        // A '0' in the state means the piece is still covered and stays visible. Any other
        // character hides it. Pieces beyond the state's length are left as they are.
        for (int i = 0; i < m_PuzzleInfo.m_PieceState.Count; i++)
        {
            bool show = (m_PuzzleInfo.m_PieceState[i] == '0') ? true : false;
            if (null != m_Pieces[i])
            {
                m_Pieces[i].InitPiece(show);
            }
        }
        RefreshPressEffect();
    }

    private void RefreshPressEffect()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (null == player)
        {
            Debug.LogError("PuzzleUI_PuzzleItem RefreshPressEffect, NewPlayer can not be null.");
            return;
        }

        uint needNormalNum = player.RoleItem.GetAllItemTotalCount(m_PuzzleInfo.m_NormalItem.m_nItemID);
        uint needSpecialNum = player.RoleItem.GetAllItemTotalCount(m_PuzzleInfo.m_SpecialItem.m_nItemID);
        bool enablePress = false;
        // Uses the same pay condition as SetPuzzleInfo. Only pieces still active get the hint, so
        // opened pieces are skipped.
        if (needNormalNum >= m_PuzzleInfo.m_NormalItem.m_nCount || (needSpecialNum >= m_PuzzleInfo.m_SpecialItem.m_nCount && m_PuzzleInfo.m_SpecialItem.m_nCount > 0))
        {
            enablePress = true;
        }
        for (int i = 0; i < m_PuzzleInfo.m_PieceState.Count; i++)
        {
            if (null != m_Pieces[i] && m_Pieces[i].gameObject.activeSelf)
            {
                m_Pieces[i].SetPressEffect(enablePress);
            }
        }
    }

    /// <summary>
    /// Started through StartCoroutine by name, so StopCoroutine("SetPuzzle") in OnCellShow can
    /// cancel a load in progress. The puzzle id and info are assigned only after loading, so both
    /// stay at the old puzzle until then.
    /// </summary>
    private IEnumerator SetPuzzle(PuzzleInfo info)
    {
        string picName = info.m_TextureName;
        m_Tex.gameObject.SetActive(false);
        if (!string.IsNullOrEmpty(picName))
        {
            m_PuzzlecName = info.m_TextureName;
            IEnumerator itor = UIWndLoader.LoadTexture(picName);
            while (itor.MoveNext())
            {
                yield return null;
            }
            Texture tex = UIWndLoader.GetTexture(picName);
            if (null != tex)
            {
                m_Tex.mainTexture = tex;
                m_Tex.gameObject.SetActive(true);
            }
            else
            {
                Debug.LogError("texture : " + picName + " is not exist !");
            }
        }
        else
        {
            Debug.LogError("Puzzle picture error.pictureName can not be null !");
        }

        m_PuzzleId = info.m_PuzzleID;
        m_PuzzleInfo = info;
        RefreshPieces();
    }

    private void OnCellCreate(List<object> attachData)
    {
        // Index 0 is the control, because the list's Awake attaches the control before attaching
        // itself.
        m_Control = (PuzzleUI_Control)attachData[0];
    }

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    private void OnCellShow(object refreshData)
    {
        PuzzleInfo info = (PuzzleInfo)refreshData;
        // Reloads when the cell is new, shows a different puzzle or texture, or has lost its
        // texture (for example after ReleaseTex on hide). Otherwise it only rebuilds the pieces,
        // and only if they have not been built since the cell was last disabled.
        if (m_PuzzleInfo == null || m_PuzzleInfo != info || m_PuzzleId != info.m_PuzzleID || !m_PuzzlecName.Equals(info.m_TextureName) || this.m_Tex.mainTexture == null)
        {
            StopCoroutine("SetPuzzle");
            if (m_PuzzlecName != string.Empty)
            {
                UIWndLoader.ReleaseTexture(m_PuzzlecName);
                m_PuzzlecName = string.Empty;
            }
            m_CurRewardItem = ItemDataMgr.GetByID((uint)info.m_PuzzleID);
            StartCoroutine("SetPuzzle", info);
        }
        else if (null != m_PuzzleInfo && !m_AlreadyShow)
        {
            RefreshPieces();
        }
    }

    private void OnDisable()
    {
        m_AlreadyShow = false;
    }

    private void OnClickPiece(GameObject go)
    {
        if (null != go)
        {
            PuzzleUI_Piece piece = go.GetComponent<PuzzleUI_Piece>();
            if (null != piece)
            {
                m_Control.RequestOpenPiece(m_PuzzleId, piece.Index);
            }
        }
    }
}
