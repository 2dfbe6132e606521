/*
 * Maps each unlockable game function to a sprite name through one shared, lazily created instance.
 * Init fills the map and must run before GetFunIconSpriteName; otherwise every lookup logs and
 * returns an empty string. The level-up window calls Init each time it opens, which simply
 * overwrites the same entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class FunIconHelper
{
    /// <summary>
    /// Filled only by Init, which never adds NONE or MAX.
    /// </summary>
    private Dictionary<UnlockGameFun, string> m_DicKey2Atlas = new Dictionary<UnlockGameFun, string>();

    public enum UnlockGameFun : byte
    {
        NONE,
        ACTIVITY,           // 活动
        WELFARE,            // 福利
        MAGIC_ARRAY,        // 心愿魔法阵
        VIP,                // VIP
        STAR_SHOW,          // 明星秀场
        MAGIC_BOOK,
        AMUSEMENT_HALL,
        MALL,               // 商城
        DANCE_GROUP_HALL,   // 舞团

        MAX
    }

    private static FunIconHelper m_this = null;
    /// <summary>
    /// Created on first access and kept for the rest of the run; Init is not called here.
    /// </summary>
    public static FunIconHelper Instance
    {
        get
        {
            if (m_this == null)
            {
                m_this = new FunIconHelper();
            }
            return m_this;
        }
    }

    public void Init()
    {
        m_DicKey2Atlas[UnlockGameFun.ACTIVITY] = "sjdt_lianwuhuodong01";
        m_DicKey2Atlas[UnlockGameFun.WELFARE] = "sjdt_fuli01";
        m_DicKey2Atlas[UnlockGameFun.MAGIC_ARRAY] = "sjdt_xinyunmofa01"; 
        m_DicKey2Atlas[UnlockGameFun.VIP] = "sjdt_vip";
        m_DicKey2Atlas[UnlockGameFun.STAR_SHOW] = "sjdt_mingxingxiuchang01";
        m_DicKey2Atlas[UnlockGameFun.MAGIC_BOOK] = "guangchang";
        m_DicKey2Atlas[UnlockGameFun.AMUSEMENT_HALL] = "sj_shikong";
        m_DicKey2Atlas[UnlockGameFun.MALL] = "shangcheng";
        m_DicKey2Atlas[UnlockGameFun.DANCE_GROUP_HALL] = "wutuan";
    }

    public string GetFunIconSpriteName(UnlockGameFun eFun)
    {
        // Covers NONE, MAX, any unmapped value and every call made before Init.
        if (!m_DicKey2Atlas.ContainsKey(eFun))
        {
            Debug.Log("[Info] Fun Icon InfoList No Key = " + eFun);
            return string.Empty;
        }

        return m_DicKey2Atlas[eFun];
    }
}
