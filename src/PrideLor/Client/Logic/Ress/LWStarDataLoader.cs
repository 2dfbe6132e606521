using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.LWStar;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the star table into StaticData.LWStarDataMgr: "charm" rows (charm level, the charm
    /// value it needs, title id, medals a day, how many may like the star, 1 for a match of several
    /// rounds, the medals' item), "npc" rows (index, name, head photo, full-body model), "exam" rows
    /// (promotion id, name, text, NPC index) and "way" rows, each a way of an exam listed before it
    /// (exam id, the charm level it promotes to, ELWStarChallengeType, promote type, text, currency
    /// type and value, the items it costs as id*count comma-separated, the show's themes
    /// comma-separated, NPC index, the score to beat, then the match's song, scene, mode and level),
    /// "exchange" rows, each a cloth of a title suit (suit, suit name, cloth, sex, charm level, then
    /// its choices' valid times, costs as id*count and index ids, comma-separated), "privilege" rows
    /// (id, name, text, event text, the charm level that unlocks it, uses a day, costs, effects on the
    /// star and on the others as type*value, target types, a boy's and a girl's rewards) and "idol"
    /// rows (id, hearts, buff seconds, each heart's favour, then item*favour and currency*favour).
    /// </summary>
    public class LWStarDataLoader : TxtRowLoader
    {
        protected override void Clear()
        {
            StaticData.LWStarDataMgr.GetPromotionItemList().Clear();
            StaticData.LWStarDataMgr.ExchangeList.Clear();
            StaticData.LWStarDataMgr.GetPrivilegeInfoList.Clear();
            StaticData.LWStarDataMgr.GetDanceGroupIdolList.Clear();
        }

        protected override void LoadRow(string[] cols)
        {
            CLWStarDataMgr mgr = StaticData.LWStarDataMgr;
            if (cols[0] == "charm" && cols.Length >= 8)
            {
                CLWStarCharmInfo charm = new CLWStarCharmInfo();
                charm.CharmLevel = byte.Parse(cols[1]);
                charm.CharmValue = int.Parse(cols[2]);
                charm.TitleID = uint.Parse(cols[3]);
                charm.DailyMedal = int.Parse(cols[4]);
                charm.PeopleLimit = int.Parse(cols[5]);
                charm.IsMultiMatch = cols[6] == "1";
                charm.ExchangeNeedItemType = uint.Parse(cols[7]);
                mgr.AddCharmInfo(charm);
            }
            else if (cols[0] == "npc" && cols.Length >= 5)
            {
                CNPCData npc = new CNPCData();
                npc.Index = uint.Parse(cols[1]);
                npc.NpcName = cols[2];
                npc.NPCHead = cols[3];
                npc.NPCFullBody = cols[4];
                mgr.AddNPCData(npc);
            }
            else if (cols[0] == "exam" && cols.Length >= 5)
            {
                CPromoteExamInfo exam = new CPromoteExamInfo();
                exam.PromotionID = byte.Parse(cols[1]);
                exam.PromotionName = cols[2];
                exam.Introdoction = cols[3];
                exam.NPCData = mgr.GetNPCData(uint.Parse(cols[4]));
                mgr.GetPromotionItemList().Add(exam);
            }
            else if (cols[0] == "way" && cols.Length >= 16)
            {
                CPromoteWay way = new CPromoteWay();
                way.CharmLevel = byte.Parse(cols[2]);
                way.ChallengeType = (ELWStarChallengeType)Enum.Parse(typeof(ELWStarChallengeType), cols[3]);
                way.PromoteType = byte.Parse(cols[4]);
                way.PromotionContent = cols[5];
                way.ConsumCurrencyType = byte.Parse(cols[6]);
                way.ConsumCurrencyValue = int.Parse(cols[7]);
                way.ConsumItemList = ParseList(cols[8], ParseItem);
                way.ThemeList = ParseList(cols[9], theme => theme);
                way.NPCIndex = uint.Parse(cols[10]);
                way.TargetScore = int.Parse(cols[11]);
                way.MusicID = int.Parse(cols[12]);
                way.SceneID = byte.Parse(cols[13]);
                way.ModeID = byte.Parse(cols[14]);
                way.LevelID = byte.Parse(cols[15]);
                CPromoteExamInfo exam = mgr.GetPromotionItemList().Find(info => info.PromotionID == byte.Parse(cols[1]));
                exam.PromoteWayList.Add(way.CharmLevel);
                exam.PromotionDetailList.Add(way);
            }
            else if (cols[0] == "exchange" && cols.Length >= 9)
            {
                CExchangeExtern exchange = new CExchangeExtern();
                exchange.SuitIndex = int.Parse(cols[1]);
                exchange.SuitName = cols[2];
                exchange.ExchangeItemID = uint.Parse(cols[3]);
                exchange.Sex = byte.Parse(cols[4]);
                exchange.CharmLv = byte.Parse(cols[5]);
                exchange.Matune = ParseList(cols[6], int.Parse);
                exchange.ConsumItemList = ParseList(cols[7], ParseItem);
                exchange.IndexIds = ParseList(cols[8], ushort.Parse);
                mgr.ExchangeList.Add(exchange);
            }
            else if (cols[0] == "privilege" && cols.Length >= 13)
            {
                CLWStarPrivilegeInfo privilege = new CLWStarPrivilegeInfo();
                privilege.PrivilegeID = byte.Parse(cols[1]);
                privilege.Name = cols[2];
                privilege.Introduction = cols[3];
                privilege.Event = cols[4];
                privilege.UnLockCharmLevel = byte.Parse(cols[5]);
                privilege.UseTimes = int.Parse(cols[6]);
                privilege.Consumes = ParseList(cols[7], ParseItem);
                privilege.SelfEffect = ParsePairs(cols[8], byte.Parse);
                privilege.OtherEffect = ParsePairs(cols[9], byte.Parse);
                privilege.TargetTypeList = ParseList(cols[10], byte.Parse);
                privilege.MaleRewards = ParseList(cols[11], ParseItem);
                privilege.FemaleRewards = ParseList(cols[12], ParseItem);
                mgr.GetPrivilegeInfoList.Add(privilege);
            }
            else if (cols[0] == "idol" && cols.Length >= 7)
            {
                CDanceGroupIdolInfo idol = new CDanceGroupIdolInfo();
                idol.IdolID = byte.Parse(cols[1]);
                idol.MaxHeart = ushort.Parse(cols[2]);
                idol.BuffDuration = int.Parse(cols[3]);
                idol.HeartFavors = ParseList(cols[4], int.Parse);
                idol.ItemFavor = ParsePairs(cols[5], uint.Parse);
                idol.CurrencyFavor = ParsePairs(cols[6], uint.Parse);
                mgr.GetDanceGroupIdolList.Add(idol);
            }
        }

        /// <summary>
        /// Pairs written key*value, comma-separated.
        /// </summary>
        private static Dictionary<TKey, int> ParsePairs<TKey>(string col, Func<string, TKey> parseKey)
        {
            Dictionary<TKey, int> pairs = new Dictionary<TKey, int>();
            foreach (string[] pair in ParseList(col, value => value.Split('*')))
            {
                pairs[parseKey(pair[0])] = int.Parse(pair[1]);
            }
            return pairs;
        }
    }
}
