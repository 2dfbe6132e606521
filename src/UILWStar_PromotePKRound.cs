/*
 * Lays out the PK round comparison: a column of score-type captions with stepped background bars,
 * then a result column for each side with score labels, a win sign and a photo. InitData is a
 * coroutine that rebuilds the caption and bar rows from the first result's score types. It reuses
 * instances from earlier calls and clones the hidden prefabs for the rest. It then shows each
 * side's result and steps through its photo load a frame at a time. Release frees both sides'
 * photos, and PromotePKRoundResult applies the same reuse-or-clone row pattern to its own score
 * labels.
 */
using UnityEngine;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Title;
using System.Collections;
using PrideLor.Client.Network.LWStar;
using PrideLor.Client.Logic;
using System.Collections.Generic;
using PrideLor.Client.Common;

public class UILWStar_PromotePKRound : MonoBehaviour
{
    [SerializeField]
    private PromotePKRoundResult mLeftPromotePKRoundResult = null;

    [SerializeField]
    private PromotePKRoundResult mRightPromotePKRoundResult = null;

    [SerializeField]
    private GameObject m_ScoreTypePrefab = null;

    [SerializeField]
    private GameObject m_ScoreBgPrefab = null;

    /// <summary>
    /// Overwritten at the start of each InitData with the bar prefab's x scale, so the serialized
    /// value is not used as the base width.
    /// </summary>
    [SerializeField]
    private float m_OrignWidth = 0.0f;

    [SerializeField]

    private float m_HeightReduceRate = 22.0f;

    [SerializeField]
    private float m_BgReduceRate = 20.0f;

    /// <summary>
    /// Caption and bar instances kept across calls. Entries past the current score-type count are
    /// hidden rather than destroyed.
    /// </summary>
    List<UILabel> m_ScoreTypeList = new List<UILabel>();

    List<UISprite> m_ScoreBgList = new List<UISprite>();

    public IEnumerator InitData(LWStarCommonDanceResult winerResult, LWStarCommonDanceResult loserResult,string gameType)
    {
        m_OrignWidth = m_ScoreBgPrefab.transform.localScale.x;

        // The prefabs stay hidden and serve only as templates; clones are parented beside them.
        UIUtils.SetActive(m_ScoreTypePrefab,false);
        UIUtils.SetActive(m_ScoreBgPrefab, false);

        IEnumerator itor = null;
        
        if (winerResult != null)
        {
            //得分细节
            if (m_ScoreTypePrefab != null && winerResult.m_listScoreType != null)
            {
                if (m_ScoreTypeList == null)
                {
                    m_ScoreTypeList = new List<UILabel>();
                }
                int originCount = m_ScoreTypeList.Count;
                UILabel lable = null;
                int mshowCount = 0;
                for (int i = 0; i < winerResult.m_listScoreType.Count; i ++)
                {
                    // Rows created on an earlier call are reused and only the extra ones are
                    // cloned. A clone without a UILabel is destroyed at once.
                    if (i < originCount)
                    {
                        lable = m_ScoreTypeList[i];
                    }
                    else
                    {
                        GameObject go = GameObject.Instantiate(m_ScoreTypePrefab) as GameObject;
                        if (go != null)
                        {
                            UIUtils.SetParents(go.transform, m_ScoreTypePrefab.transform.parent);
                            lable = go.GetComponent<UILabel>();
                            if (lable == null)
                            {
                                GameObject.DestroyImmediate(go);
                            }
                            else
                            {
                                m_ScoreTypeList.Add(lable);
                            }
                        }
                    }
                    if (lable != null)
                    {
                        // Rows step down by m_HeightReduceRate. With 22, row 2 sits at y = -44,
                        // while x and z keep their current values.
                        UIUtils.SetLocalPersition(lable.cachedTransform, new Vector3(lable.cachedTransform.localPosition.x, - m_HeightReduceRate * mshowCount , lable.cachedTransform.localPosition.z));

                        UIUtils.SetActive(lable, true);

                        // The caption text comes from a key built from the game type and score
                        // type, such as LWStarScoreType_PVE_3 for game type PVE and score type 3.
                        UIUtils.LabelShow(lable, "LWStarScoreType_" + gameType + "_" + winerResult.m_listScoreType[i]);
                    }
                    mshowCount++;
                }

                // Hides rows left over from an earlier call that had more score types.
                for (int i = winerResult.m_listScoreType.Count; i < m_ScoreTypeList.Count; i++)
                {
                    UIUtils.SetActive(m_ScoreTypeList[i], false);
                }
                for (int i = winerResult.m_listScoreType.Count; i < m_ScoreBgList.Count; i++)
                {
                    UIUtils.SetActive(m_ScoreBgList[i], false);
                }

                //背景条

                UISprite sprite = null;
                
                mshowCount = 0;
                originCount = m_ScoreBgList.Count;

                for (int i = 0; i < winerResult.m_listScoreType.Count; i ++)
                {
                    if (i < originCount)
                    {
                        sprite = m_ScoreBgList[i];
                    }
                    else
                    {
                        GameObject go = GameObject.Instantiate(m_ScoreBgPrefab) as GameObject;
                        if (go != null)
                        {
                            UIUtils.SetParents(go.transform, m_ScoreBgPrefab.transform.parent);
                            sprite = go.GetComponent<UISprite>();
                            if (sprite == null)
                            {
                                GameObject.DestroyImmediate(go);
                            }
                            else
                            {
                                m_ScoreBgList.Add(sprite);
                            }
                        }
                    }
                    if (sprite != null)
                    {

                        UIUtils.SetLocalPersition(sprite.cachedTransform, new Vector3(sprite.cachedTransform.localPosition.x , - m_HeightReduceRate * mshowCount , sprite.cachedTransform.localPosition.z));

                        // Each bar is narrowed by m_BgReduceRate * row, subtracted from the
                        // prefab's x scale. With 20, row 2 loses 40.
                        sprite.cachedTransform.localScale = new Vector3( m_OrignWidth - m_BgReduceRate * mshowCount , sprite.cachedTransform.localScale.y , sprite.cachedTransform.localScale.z );
                        
                        UIUtils.SetActive(sprite, true);
                    }
                    mshowCount++;           
                }
            }
            
            // The first argument fills the left column and the second the right, whichever of them
            // won; the win sign follows each result's own m_IsWiner.
            if (mLeftPromotePKRoundResult != null)
            {
                mLeftPromotePKRoundResult.ShowResult(winerResult.m_nRoleId, winerResult.m_listScore, winerResult.m_IsWiner);
                itor = mLeftPromotePKRoundResult.ShowPhoto(winerResult.m_nRoleId, winerResult.m_strRoleName, winerResult.m_nSex, winerResult.IsNpc, winerResult.m_strPhotoName);
                // Advances the photo loader one step per frame, so this coroutine finishes only
                // after the left photo is done.
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        if (mRightPromotePKRoundResult != null && loserResult != null)
        {
            mRightPromotePKRoundResult.ShowResult(loserResult.m_nRoleId, loserResult.m_listScore, loserResult.m_IsWiner);
            itor = mRightPromotePKRoundResult.ShowPhoto(loserResult.m_nRoleId, loserResult.m_strRoleName, loserResult.m_nSex, loserResult.IsNpc, loserResult.m_strPhotoName);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            // When the right column or its result is missing, the coroutine yields a single frame
            // instead.
            yield return null;
        }
    }

    public void Release()
    {
        if (mLeftPromotePKRoundResult != null)
        {
            mLeftPromotePKRoundResult.Release();
        }

        if (mRightPromotePKRoundResult != null)
        {
            mRightPromotePKRoundResult.Release();
        }
    }

    /// <summary>
    /// Serializable so each side's column can be set up as a field of the outer component.
    /// </summary>
    [System.Serializable]
    class PromotePKRoundResult : LWStarPhotoBase
    {
        [SerializeField]
        private GameObject mGoWinSign = null;

        [SerializeField]
        private UISprite mHeadMask = null;

        [SerializeField]
        private GameObject m_ScoreLblPrefab = null;

        /// <summary>
        /// Created on the first ShowResult and kept, so labels cloned earlier are reused on later
        /// calls.
        /// </summary>
        List<UILabel> m_ScoreLblList = null;

        [SerializeField]
        private float m_ReduceRate = 22.0f;

        public void ShowResult(uint roleId, List<string> scores, bool isWin)
        {
            UIUtils.SetActive(m_ScoreLblPrefab, false);

            if (m_ScoreLblList == null)
            {
                m_ScoreLblList = new List<UILabel>();
            }
            int originCount = m_ScoreLblList.Count;
            int hasShowCount = 0;
            UILabel lable = null;
            // scores must be non-null; its count sets how many labels show.
            for (int i = 0; i < scores.Count; i++)
            {
                if (i < originCount)
                {
                    lable = m_ScoreLblList[i];
                }
                else
                {
                    GameObject go = GameObject.Instantiate(m_ScoreLblPrefab) as GameObject;
                    if (go != null)
                    {
                        UIUtils.SetParents(go.transform, m_ScoreLblPrefab.transform.parent);
                        lable = go.GetComponent<UILabel>();
                        if (lable != null)
                        {
                            m_ScoreLblList.Add(lable);
                        }
                        else
                        {
                            GameObject.DestroyImmediate(go);
                        }
                        
                    }
                }
                if (lable != null)
                {
                    lable.text = scores[i];

                    // Each label steps down by m_ReduceRate. With 22, the third score sits at y =
                    // -44.
                    UIUtils.SetLocalPersition(lable.cachedTransform, new Vector3(lable.cachedTransform.localPosition.x, - m_ReduceRate * hasShowCount, lable.cachedTransform.localPosition.z));

                    UIUtils.SetActive(lable, true);
                }
                hasShowCount ++;
            }

            // Labels beyond this call's score count remain from earlier calls and are hidden.
            for (int i = hasShowCount; i < m_ScoreLblList.Count; i++)
            {
                UIUtils.SetActive(m_ScoreLblList[i], false);
            }
            UIUtils.SetActive(mGoWinSign, isWin);
            if(mHeadMask != null)
            {
                // The head mask sprite differs for the main player's own role.
                mHeadMask.spriteName = roleId == CommonLogicData.MainPlayerID ? "titai_self" : "t_touxiang";
            }
        }

        public IEnumerator ShowPhoto(uint roleId, string roleName, byte sex, bool isNpc, string photoName)
        {
            // Casts the byte sex to Sex_Type and drives the base class's Init one step per frame.
            IEnumerator itor = Init(roleId, roleName, (Sex_Type)sex, isNpc, photoName);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }
}
