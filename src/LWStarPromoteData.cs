/*
 * Keeps static state for a promotion challenge flow: picking the outfit, setting up each
 * head-to-head round, and turning server dance results into score rows for display.
 * InitPKConfigData must run before InitTShowRoundData, because each round builds an LWStarNPC
 * whose score curve is derived from the base, click and combo scores stored here. LWStarNPC
 * precomputes a 24-point cumulative score curve in three copies and serves them in blocks of three
 * groups. ReleaseData clears per-challenge state, while ClearData also drops the scoring config
 * and the cached outfit slots.
 */
using System;
using System.Collections.Generic;

using NetData = PrideLor.Client.Network.LWStar;
using LogicData = PrideLor.Client.Data.LWStar;
using PrideLor.Client;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Item;
using UnityEngine;

using PrideLor.Client.Data.LWStar;

public class LWStarPromoteData
{
	/// <summary>
	/// Points per click and per combo step, set by InitPKConfigData and read by LWStarNPC when it
	/// builds its curve.
	/// </summary>
	private static uint sClickScore;
	private static uint sComboScore;
	
	/// <summary>
	/// Outfit slots offered for picking, built on the first JumpItemBagPickUI and cached until
	/// ClearData nulls it.
	/// </summary>
	public static PrideLor.Client.Common.ItemCloth_Type[] sCanChosePos;
	/// <summary>
	/// Per slot, the main player's default item type id, or 0 for an empty slot, filled together
	/// with sCanChosePos.
	/// </summary>
	public static Dictionary<PrideLor.Client.Common.ItemCloth_Type, uint> sDefaultShow;
	//---剥夺晋级竞技---
	public static NetData.LWStarCommonDanceResult sLeftResult;
	public static NetData.LWStarCommonDanceResult sRightResult;
	
	public static LogicData.CNPCData				sCurrentNpc;
	public static LogicData.CPromoteWay				sCurPromoteWay;
	private static bool sIsUsedMainPlayer;
	private static bool sIsTShowPK;
	private static bool sIsInPromoteEnd;
	private static bool sIsPromoteSuccess;
	
	private static bool sIsInTShowScene;
	private static byte sMovePart;
	private static bool sIsMultipleResult;
	
	private static int sClothPercentScore;
	
	private static NetData.LWStarPVPPlayerInfo sLeftPlayerInfo;
	private static NetData.LWStarPVPPlayerInfo sRightPlayerInfo;
	/// <summary>
	/// Win count per role id, kept across rounds until ReleaseData and created lazily by
	/// UpdateWinCount.
	/// </summary>
	private static Dictionary<uint, int> sScoreBoardDic;
	/// <summary>
	/// Index of the next round, used to pick that round's entry in sTargetScore and advanced once
	/// per InitTShowRoundData.
	/// </summary>
	private static byte sCurrentRound;
	
	/// <summary>
	/// Target score per round, indexed by sCurrentRound.
	/// </summary>
	private static List<int> sTargetScore;
	
	/// <summary>
	/// NPC score curve for the current round; the NPC query methods below need it set.
	/// </summary>
	private static LWStarNPC sNpcScore;
	
	public static PlayerBase sMainPlayer;
	
	private static uint sBaseScore = 0;
	public static uint BaseScore{get{return sBaseScore;}}
	
	public static uint ClickScore{get{return sClickScore;}}
	
	public static uint ComboScore{get{return sComboScore;}}
	
	/// <summary>
	/// Opens the item-bag picker for the cached slots with the player's default items preselected;
	/// the picker's selection is passed on through LWStarMsgSender.SendStartPromotionReq.
	/// </summary>
	public static void JumpItemBagPickUI(uint roleId, List<string> titleList, int session)
	{
		if (sCanChosePos == null)
		{
			sCanChosePos = new ItemCloth_Type[]{
                                        ItemCloth_Type.ItemCloth_Type_Hair, 
                                        ItemCloth_Type.ItemCloth_Type_Face, 
                                        ItemCloth_Type.ItemCloth_Type_Body, 
                                        ItemCloth_Type.ItemCloth_Type_Gloves, 
                                        ItemCloth_Type.ItemCloth_Type_Leg, 
                                        ItemCloth_Type.ItemCloth_Type_Cap,
                                        ItemCloth_Type.ItemCloth_Type_Facial_Content,
                                        ItemCloth_Type.ItemCloth_Type_Shoulders,                                        
                                        ItemCloth_Type.ItemCloth_Type_Wing,
                                        ItemCloth_Type.ItemCloth_Type_LeftHand,
                                        ItemCloth_Type.ItemCloth_Type_RightHand,
                                        ItemCloth_Type.ItemCloth_Type_Wrist,
                                        ItemCloth_Type.ItemCloth_Type_Hip,
                                        ItemCloth_Type.ItemCloth_Type_Socks,
                                        ItemCloth_Type.ItemCloth_Type_Feet,
                                        ItemCloth_Type.ItemCloth_Type_Skin,
                                        ItemCloth_Type.ItemCloth_Type_Transform,
                                        ItemCloth_Type.ItemCloth_Type_Suit,
										ItemCloth_Type.ItemCloth_Type_TattooArm,
										ItemCloth_Type.ItemCloth_Type_TattooLeg,
										ItemCloth_Type.ItemCloth_Type_TattooBody,
										ItemCloth_Type.ItemCloth_Type_LegWear};

			InitDefaultShow(sCanChosePos);
		}
		
		// The UI gets a fresh copy, so changes it makes to the shown defaults do not reach the
		// cached sDefaultShow.
		Dictionary<ItemCloth_Type, uint> charData = new Dictionary<ItemCloth_Type, uint>();
		foreach (KeyValuePair<ItemCloth_Type, uint> val in sDefaultShow)
		{
			charData.Add(val.Key, val.Value);
		}
		
		PrideLor.Client.Common.LWStarItemBagPickOtherData otherData = new PrideLor.Client.Common.LWStarItemBagPickOtherData();
		otherData.m_listTitles = titleList;
		otherData.m_nSession = session;
		otherData.m_DefaultShow = charData;
		otherData.m_nRoleId = roleId;
		otherData.mSelectClothCallBack = LWStarMsgSender.SendStartPromotionReq;
		
		ItemBagPickParam param = new ItemBagPickParam();		
		param.m_ClothTypeArr = sCanChosePos;
		param.m_DefaultShow = charData;
		param.m_UIFrom = UIFlag.ui_lwstar;
		param.m_OtherData = otherData;
		
		CommonLogicData.UnityLogic.ShowUISync(UIFlag.ui_itembagpick, param);
	}
	
	/// <summary>
	/// Looks up each slot's default equip on the main player; a null slot list leaves an empty map.
	/// Slot types must be unique, as Dictionary.Add throws on a repeat.
	/// </summary>
	private static void InitDefaultShow(PrideLor.Client.Common.ItemCloth_Type[] openedClothType)
	{
		sDefaultShow = new Dictionary<PrideLor.Client.Common.ItemCloth_Type, uint>();
		if (openedClothType != null)
		{
			for(int i = 0; i < openedClothType.Length; ++i)
			{
				CEquipItem defaultEquip = CommonLogicData.MainPlayer.RoleItem.GetDefaultEquip(openedClothType[i]);
				if (defaultEquip != null)
					sDefaultShow.Add(openedClothType[i], defaultEquip.ItemInfo.m_nType);
				else
					sDefaultShow.Add(openedClothType[i], 0);
			}
		}
	}
	
	/// <summary>
	/// Must be called before any round is set up, since LWStarNPC reads these values in its
	/// constructor.
	/// </summary>
	public static void InitPKConfigData(uint baseScore, uint clickScore, uint comboScore)
	{
		sBaseScore = baseScore;
		sClickScore = clickScore;
		sComboScore = comboScore;
	}
	
	public static bool IsUsingMainPlayer{
		internal set{sIsUsedMainPlayer = value;}
		get{return sIsUsedMainPlayer;}
	}

	public static bool IsTShowPK{
		internal set{sIsTShowPK = value;}
		get{return sIsTShowPK;}
	}

	public static bool IsInPromoteEnd{
		internal set{
			sIsInPromoteEnd = value;
		}
		
		get{return sIsInPromoteEnd;}
	}
	
	public static bool IsPromoteSuccess{
		internal set{sIsPromoteSuccess = value;}
		get{return sIsPromoteSuccess;}
	}
	
	public static bool IsInTShowScene{
		internal set{sIsInTShowScene = value;}
		
		get{return sIsInTShowScene;}
	}
	
	public static byte MovePart{
		get{return sMovePart;}
		set{sMovePart = value;}
	}
	
	public static bool IsMultipleResult{
		internal set{sIsMultipleResult = value;}
		get{return sIsMultipleResult;}
	}
	
	public static int ClothPercentScore{
		internal set{sClothPercentScore = value;}
		
		get{return sClothPercentScore;}
	}
	
	public static NetData.LWStarPVPPlayerInfo LeftPlayerInfo
	{
		get{return sLeftPlayerInfo;}
	}
	
	public static NetData.LWStarPVPPlayerInfo RightPlayerInfo
	{
		get{return sRightPlayerInfo;}
	}
	
	public static byte CurrentRound{
		get{return sCurrentRound;}
	}

	/// <summary>
	/// Adds one win for the role, starting it at 1 on its first win.
	/// </summary>
	public static void UpdateWinCount(uint roleId)
	{
		if (sScoreBoardDic == null)
		{
			sScoreBoardDic = new Dictionary<uint, int>();
		}
		
		if (sScoreBoardDic.ContainsKey(roleId))
		{
			++sScoreBoardDic[roleId];
		}
		else
		{
			sScoreBoardDic.Add(roleId, 1);
		}
	}
	
	public static void SetTargetScore(List<int> targetScore)
	{
		sTargetScore = targetScore;
	}

	public static ELWStarChallengeType GetCurrentExamType()
	{
		if( sCurPromoteWay != null)
		{
			return sCurPromoteWay.ChallengeType;
		}
		
		return ELWStarChallengeType.None;
	}
	
	/// <summary>
	/// Both players start at the base score. The right side gets an NPC-derived cloth bonus only
	/// when sTargetScore has an entry for this round; otherwise its score and cloth bonus stay as
	/// the caller passed them and sNpcScore keeps the previous round's NPC.
	/// </summary>
	public static void InitTShowRoundData(NetData.LWStarPVPPlayerInfo leftPlayer, NetData.LWStarPVPPlayerInfo rightPlayer)
	{
		sLeftPlayerInfo = leftPlayer;
		sRightPlayerInfo = rightPlayer;
		// These writes go into the caller's objects, which are stored by reference.
		sLeftPlayerInfo.m_nCurScore = sBaseScore;
		sLeftPlayerInfo.mIsLeft = true;
		sLeftPlayerInfo.m_nClothPercentScore = sClothPercentScore;
		
		
		//右边对手分两种情况
		if( sTargetScore != null && sTargetScore.Count > sCurrentRound)
		{
			sNpcScore = new LWStarNPC(sTargetScore[sCurrentRound]); 			
			sRightPlayerInfo.m_nClothPercentScore = sNpcScore.GetClothPercentScore;
			sRightPlayerInfo.m_nCurScore = sBaseScore;
		}		
		sRightPlayerInfo.mIsLeft = false;
		
		// Win counts are copied only for roles already on the board; others keep what the caller
		// set.
		if( sScoreBoardDic != null)
		{
			if (sScoreBoardDic.ContainsKey(leftPlayer.m_nRoleId))
			{
			 	sLeftPlayerInfo.m_nWinCount = sScoreBoardDic[leftPlayer.m_nRoleId];
			}
			
			if (sScoreBoardDic.ContainsKey(rightPlayer.m_nRoleId))
			{
				sRightPlayerInfo.m_nWinCount = sScoreBoardDic[rightPlayer.m_nRoleId];
			}
		}
		
		// Advanced last, so the lookups above used this round's index.
		++sCurrentRound;
	}
	
	/// <summary>
	/// The NPC methods forward to sNpcScore and need InitTShowRoundData to have built one first.
	/// </summary>
	public static LWStarNPC.PointInfo GetNPCClickState(int index)
	{
		return sNpcScore.OnGetNPCClickInfo(index);
	}
	
	public static LWStarNPC.PointInfo OnGetNPCGroupPointInfo(int group)
	{
		return sNpcScore.OnGetNPCGroupPointInfo(group);
	}

	public static int GetTargetScore()
	{
		return sNpcScore.GetTargetScore;
	}
	
	/// <summary>
	/// Resets per-challenge state but keeps the scoring config, cached slots, sCurrentNpc,
	/// sNpcScore, sMainPlayer, IsUsingMainPlayer and ClothPercentScore.
	/// </summary>
	public static void ReleaseData()
	{
		sLeftResult = null;
		sRightResult = null;
		
		sIsTShowPK = false;
		sIsInTShowScene = false;
		sMovePart = 0;
		
		sLeftPlayerInfo = null;
		sRightPlayerInfo = null;
		sCurrentRound = 0;
		sScoreBoardDic = null;
		
		sTargetScore = null;
		
		sCurPromoteWay = null;
		
		sIsMultipleResult = false;
		sIsPromoteSuccess = false;
		
		sIsInPromoteEnd = false;
	}
	
	/// <summary>
	/// Full reset: also zeros the scoring config and drops the cached slots, so the next
	/// JumpItemBagPickUI rebuilds them.
	/// </summary>
	public static void ClearData()
	{
		sBaseScore = 0;
		sClickScore = 0;
		sComboScore = 0;
		
		sCanChosePos = null;
		sDefaultShow = null;
		ReleaseData();
	}
	
	/// <summary>
	/// Builds display rows for one dancer as two parallel lists, score text and score type. Returns
	/// null when danceResult is null. When sCurPromoteWay is null an error is logged and the lists
	/// stay empty, but the result is still returned with isWin set.
	/// </summary>
	public static NetData.LWStarCommonDanceResult CreateDanceResult(NetData.LWStarDanceResult danceResult, NetData.LWStarDanceResult releatedResult, bool isWin)
	{
		NetData.LWStarCommonDanceResult retData = null;
		if( danceResult != null)
		{
			retData = new NetData.LWStarCommonDanceResult();
			retData.m_eDanceType = danceResult.m_eDanceType;
			// NPC results take their photo from sCurrentNpc, which must be set by then.
			if (retData.IsNpc)
			{
				retData.m_strPhotoName = sCurrentNpc.NPCHead;
			}
			
			retData.m_nRoleId = danceResult.RoleId;
			retData.m_listScore = new List<string>();
			retData.m_listScoreType = new List<EScoreType>();
			if( sCurPromoteWay != null)
			{
				//---剥夺晋级竞技---
				if (sCurPromoteWay.ChallengeType == ELWStarChallengeType.DancePVE)
				{
					//-----------技击评判------------//
					//普通舞蹈分数
					retData.m_listScore.Add(danceResult.m_nBeateScore.ToString());
					retData.m_listScoreType.Add(EScoreType.NORMAL_BEAT);
					//助威值
					if (danceResult.m_AssistScore != 0 ||  releatedResult.m_AssistScore != 0)
					{
						retData.m_listScore.Add(danceResult.m_AssistScore.ToString());
						retData.m_listScoreType.Add(EScoreType.Assist_Index);
					}
					//完美加成值
					if (danceResult.m_nBuffScore != 0 ||  releatedResult.m_nBuffScore != 0)
					{
						retData.m_listScore.Add(danceResult.m_nBuffScore.ToString());
						retData.m_listScoreType.Add(EScoreType.Combo);
					}
				}
				else
				{
					//----------------------评分竞技------------------------//
					bool isTheme = (sCurPromoteWay.ChallengeType == ELWStarChallengeType.DancePVEAvator);
					if (isTheme)
					{
						//找主题的结果
						retData.m_listScore.Add(danceResult.m_nBeateScore.ToString());
						retData.m_listScoreType.Add(EScoreType.NORMAL_BEAT);
					}
					else
					{
						//找居家标准结果
						retData.m_listScore.Add(danceResult.m_nBeateScore.ToString());
						retData.m_listScoreType.Add(EScoreType.NORMAL_HOME);
					}
					
					//默契加成
					float cooperatePercent = (danceResult.m_nAllScore - danceResult.m_AssistScore - danceResult.m_nBuffScore) * 1.0f / danceResult.m_nBeateScore - 1;
					System.String cooperateStr = System.String.Intern("0");
					// Zero or a negative value shows as plain 0.
					if (cooperatePercent > 0)
					{						
        				cooperateStr = cooperatePercent.ToString("P02");
					}
					retData.m_listScore.Add(cooperateStr);
					retData.m_listScoreType.Add(EScoreType.Cooperation);
					
					//助威值
					if (danceResult.m_AssistScore != 0 ||  releatedResult.m_AssistScore != 0)
					{
						retData.m_listScore.Add(danceResult.m_AssistScore.ToString());
						retData.m_listScoreType.Add(EScoreType.Assist_Index);
					}
					//完美加成值
					if (danceResult.m_nBuffScore != 0 ||  releatedResult.m_nBuffScore != 0)
					{
						retData.m_listScore.Add(danceResult.m_nBuffScore.ToString());
						retData.m_listScoreType.Add(EScoreType.Combo);
					}
				}
				
				// A total row is added only when there is more than one row; in the scoring branch
				// the cooperation row makes this always so, while DancePVE needs an assist or
				// combo row.
				if( retData.m_listScoreType.Count > 1)
				{
					retData.m_listScore.Add(danceResult.m_nAllScore.ToString());
					retData.m_listScoreType.Add(EScoreType.TOTAL);
				}
			}
			else
			{
				Debug.LogError("LWStarPromoteData.sCurPromoteWay is null");
			}
			
			retData.m_IsWiner = isWin;
		}
		return retData;
	}
}

/// <summary>
/// Simulated opponent scored against a target: it builds a fixed click-by-click curve, and when the
/// target exceeds what the curve can give, the rest becomes a cloth bonus.
/// </summary>
public class LWStarNPC
{
	/// <summary>
	/// One point on the curve: click state, points for that click, running total, combo count so
	/// far and number of clicks so far.
	/// </summary>
	public class PointInfo
	{
		public int m_nClickState = 0;
		public int m_nClickScore = 0;
		public int m_nTotalScore = 0;
		public int m_nCombo = 0;
		public int m_nAllCount = 0;
		public bool m_nIsEnd = false;
		
		public PointInfo(int clicked, int clickScore, int topTotalScore)
		{
			m_nClickState = clicked;
			m_nClickScore = clickScore;
			m_nTotalScore = topTotalScore;
		}
		
		/// <summary>
		/// Every field is a value type, so the clone shares nothing with the source.
		/// </summary>
		public PointInfo Clone()
		{
			return (PointInfo)MemberwiseClone();
		}
		
		/// <summary>
		/// Clears the scores and counts but leaves m_nIsEnd as it is.
		/// </summary>
		public void ReSet()
		{
			m_nClickState = 0;
			m_nClickScore = 0;
			m_nTotalScore = 0;
			m_nCombo = 0;
			m_nAllCount = 0;
		}
	}
	
	/// <summary>
	/// Three copies of the same curve, read by group blocks 0-2, 3-5 and 6 onward as chosen by
	/// GetScoreDic.
	/// </summary>
	private Dictionary<int, PointInfo> sDicScore;
	private Dictionary<int, PointInfo> sDicScore1;
	private Dictionary<int, PointInfo> sDicScore2;
	/// <summary>
	/// Count of OnGetNPCGroupPointInfo calls, which decides the curve copy that is read.
	/// </summary>
	private int sGroup = 0;
	private int sClothPercentScore = 0;
	private int sTargetScore = 0;
	
	
	/// <summary>
	/// Curve size: 3 rows of 8 points, 24 clicks.
	/// </summary>
	readonly int sROWCOUNT = 3;
	readonly int sCOLCOUNT = 8;
	public LWStarNPC(int targetScore)
	{
		sTargetScore = targetScore;
		sDicScore = new Dictionary<int, PointInfo>();
		PointInfo item = null;
		int totalScore = 0;
		int combo = 0;
		int count = 0;
		// Each point adds one click score to the running total, and every eighth point also adds
		// the combo count times the combo score. For example, with click 10 and combo 5, index 7
		// totals 80 + 5 = 85, index 15 totals 175 and index 23 totals 270.
		for (int i = 0; i < sROWCOUNT; ++i)
		{
			for (int j = 0; j < sCOLCOUNT; ++j)
			{
				totalScore += (int)LWStarPromoteData.ClickScore;
				if ((count + 1) % 8 == 0)
				{
					++combo;
					//连击值
					totalScore += combo * (int)LWStarPromoteData.ComboScore;
				}
				item = new PointInfo(1, (int)LWStarPromoteData.ClickScore, totalScore);
				sDicScore.Add(count, item);
				++count;
				// Set after the increment, so m_nAllCount is the 1-based click number.
				item.m_nAllCount = count;
				item.m_nCombo = combo;
			}
		}
		
		// Each group reads its own copy of the curve, so a RepairData call on a later group leaves
		// the earlier groups' entries whole.
		sDicScore1 = new Dictionary<int, PointInfo>();
		sDicScore2 = new Dictionary<int, PointInfo>();
		foreach (KeyValuePair<int, PointInfo> val in sDicScore)
		{
			sDicScore1.Add(val.Key, val.Value.Clone());
			sDicScore2.Add(val.Key, val.Value.Clone());
		}
		int baseScore = (int)LWStarPromoteData.BaseScore; 
		int threadScore1 = sDicScore[sROWCOUNT * sCOLCOUNT - 1].m_nTotalScore;
		int threadScore2 = sDicScore[(sROWCOUNT - 1) * sCOLCOUNT - 1].m_nTotalScore;
		int onlyBeatScore = sDicScore[(sROWCOUNT - 2) * sCOLCOUNT - 1].m_nTotalScore;
		
		// Three groups each run the full curve, so the most they give is three times its end
		// total; an exact match with the target changes nothing.
		int curveMaxScore = 3 * threadScore1;
		int overOffset = targetScore - (int)LWStarPromoteData.BaseScore - curveMaxScore;    
		if (overOffset > 0)
		{
			// Above the maximum, the gap becomes a cloth bonus in hundredths of a percent. For
			// example, target 1500, base 300, curveMaxScore 900 gives 1500×10000/1200 - 10000 = 2500.
			sClothPercentScore = (targetScore * 10000) / ( baseScore + curveMaxScore) - 10000;
		}
		else if (overOffset < 0)
		{
			// Below the maximum, RepairData is applied from the last copy backwards, with the
			// offset raised by one curve total per copy. For example, end total 270, base 300 and
			// target 500 give overOffset -610, so sDicScore2 gets -610, sDicScore1 -340 and
			// sDicScore -70.
			if (threadScore1 + overOffset > 0)
			{
				RepairData(sDicScore2, overOffset);
			}
			else if(threadScore1 * 2 + overOffset > 0)
			{
				RepairData(sDicScore2, overOffset);
				RepairData(sDicScore1, overOffset + threadScore1);
			}
			else
			{
				RepairData(sDicScore2, overOffset);
				RepairData(sDicScore1, overOffset + threadScore1);
				RepairData(sDicScore, overOffset + threadScore1 * 2);
			}
		}
	}
	
	public int GetClothPercentScore{
		get{
			return sClothPercentScore;
		}
	}
	
	public int GetTargetScore{
		get{
			return sTargetScore;
		}
	}
	
	/// <summary>
	/// Index 0 to 23 into the copy chosen by the current sGroup; other indexes throw.
	/// </summary>
	public PointInfo OnGetNPCClickInfo(int index)
	{
		return GetScoreDic()[index];
	}
	
	/// <summary>
	/// Returns the last point of the given row (group 0 to 2: indexes 7, 15, 23). On the ninth
	/// call, with sGroup 8, that point is flagged as the end. sGroup is bumped before the lookup,
	/// so the third call already reads sDicScore1 and the sixth reads sDicScore2.
	/// </summary>
	public PointInfo OnGetNPCGroupPointInfo(int group)
	{
		if (sGroup == 8)
		{
			GetScoreDic()[(group + 1) * sCOLCOUNT - 1].m_nIsEnd = true;
		}
		++sGroup;
		
		return GetScoreDic()[(group+1) * sCOLCOUNT -1];
	}

	
	/// <summary>
	/// Walks from the last point backward, clearing each until one whose total plus offset is
	/// positive. Totals rise with the index when the click score is positive, so it stops at once
	/// if the last total plus offset is positive and otherwise clears every point; in the example
	/// above sDicScore2 and sDicScore1 are cleared and sDicScore stays whole.
	/// </summary>
	private void RepairData(Dictionary<int, PointInfo> data, int offset)
	{
		int index = sROWCOUNT * sCOLCOUNT - 1;
		for(int i = sROWCOUNT; i > 0; --i)
		{
			for(int j = sCOLCOUNT; j > 0; --j)
			{
				if ((data[index].m_nTotalScore + offset) > 0)
				{
					return;
				}
				data[index].ReSet();
				--index;
			}
		}
	}
	
	private Dictionary<int, PointInfo> GetScoreDic()
	{
		if (sGroup < 3)
		{
			return sDicScore;
		}
		
		if (sGroup < 6)
		{
			return sDicScore1;
		}
		
		return sDicScore2;
	}
}
