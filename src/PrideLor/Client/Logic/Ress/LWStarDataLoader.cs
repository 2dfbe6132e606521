using System;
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
    /// comma-separated, NPC index, the score to beat, then the match's song, scene, mode and level).
    /// </summary>
    public class LWStarDataLoader : TxtRowLoader
    {
        protected override void Clear()
        {
            StaticData.LWStarDataMgr.GetPromotionItemList().Clear();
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
        }
    }
}
