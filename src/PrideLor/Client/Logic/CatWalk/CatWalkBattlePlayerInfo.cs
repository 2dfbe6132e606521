/*
 * Plain data holder for one catwalk participant: a gender flag, name, scores, loading progress and
 * outfit. Callers fill its public fields directly.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;

namespace PrideLor.Client.Logic.CatWalk
{
    public class CatWalkBattlePlayerInfo
    {
        public CatWalkBattlePlayerInfo()
        {
        }

        public bool m_isBoy;

        public string m_strName;

        public int m_nTotalAdditional;

        public int m_nCurRoundAdditional;

        public float m_nTotalScore;

        /// <summary>
        /// A byte, so progress values range from 0 to 255.
        /// </summary>
        public byte m_nLoadingProgress;

        /// <summary>
        /// Null until a caller assigns it.
        /// </summary>
        public TShowClothGroup m_ClothGroup;
    }
}
