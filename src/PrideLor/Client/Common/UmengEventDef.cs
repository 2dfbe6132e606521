/*
 * Holds the string identifiers used as event names, grouped by feature area with regions and
 * summaries. Because they are const, each value is copied into calling code at compile time, so a
 * changed value takes effect only in assemblies rebuilt against it. Being const also lets the
 * values serve as switch labels.
 */
namespace PrideLor.Client.Common
{
public class UmengEventDef
{
	#region mofazuo

	/// <summary>
	/// 星云魔方
	/// </summary>
	public const string XINGYUN_MF = "xingyun_mf";
	/// <summary>
	/// The value carries an "_in" suffix that the name omits, like the *_BUILD_IN and *_IN
	/// constants below.
	/// </summary>
	public const string XINGYUN_MF_HUOYUE = "xingyun_mf_huoyue_in";
	
	public const string JINQUAN_MFZ_SLIDE = "jinquan_mfz_slide";
	public const string JINGQUAN_MFZ_CLICK = "jinquan_mfz_click";
	
	/// <summary>
	/// Callers pass the value, not the name, and names here do not always echo their values letter
	/// for letter (this one reads "jinquan_mzd_one"), so look an event up by its string.
	/// </summary>
	public const string JINGQUAN_MFZ_ONE = "jinquan_mzd_one";
	public const string JINGQUAN_MFZ_TEN = "jiquan_mfz_ten";
	
	public const string MBI_MFZ_SLIDE = "mbi_mfz_slide";
	public const string MBI_MFZ_CLICK = "mbi_mfz_click";
	
	public const string MBI_MFZ_ONE = "mbi_mfz_one";
	public const string MBI_MFZ_TEN = "mbi_mfz_ten";
	
	/// <summary>
	/// 世界魔法随机增加
	/// </summary>
	public const string MOFA_SD_BUILD_IN = "mofa_sd_build_in";
	public const string MOFA_SD_FAST_IN = "mofa_sd_fast_in";
	public const string MOFA_SD_HUOYUE_IN = "mofa_sd_huoyue_in";
	public const string MOFA_SD_GET_ALL = "mofa_sd_get_all";
	public const string MOFA_SD_SEND_ALL = "mofa_sd_sent_all";
	public const string MOFA_SD_PAY_TILI = "mofa_sd_pay_tili";
	public const string MOFA_SD_CUO = "mofa_sd_cuo";
	public const string MOFA_SD_XUYUAN = "mofa_sd_xunyuan";
	public const string MOFA_SD_SUIPIAN = "mofa_sd_suipian";
	
	/// <summary>
	/// 时空座头增加
	/// </summary>
	public const string SHIKONG_ZT_BUILD_IN = "shikong_zt_build_in";
	public const string SHIKONG_ZT_FINDING = "shikong_zt_finding";
	public const string SHIKONG_ZT_CREAT = "shikong_zt_create";
	
	/// <summary>
	/// 五团公会增加
	/// </summary>
	public const string WUTUAN_BUILD_IN = "wutuan_build_in";
	public const string WUTUAN_MYPARTY = "wutuan_myparty";
	public const string WUTUAN_MYPARTY_INFO = "wutuan_myparty_info";
	public const string WUTUAN_GIVE = "wutuan_give";
	
	public const string WUTUAN_HUODONG_FIRE = "wutuan_huodong_fire";
	public const string WUTUAN_HUODONG_DAMA = "wutuan_huodong_bigmother";
	public const string WUTUAN_HUODONG_SECRET = "wutuan_huodong_secret";
	
	/// <summary>
	/// 照片的图片刷新
	/// </summary>
	public const string PINTU_PT = "pintu_pt";
	
	/// <summary>
	///  商店购买数据
	/// </summary>
	public const string SHANGDIAN_BUILD_IN = "shangdian_sdj_build_in";
	public const string SHANGDIAN_BUY_TUANGOU = "shangdian_sdj_buy_tuang";
    public const string SHANGDIAN_BUY_XIANLIANG = "shangdian_sdj_buy_xianl";
	public const string SHANGDIAN_BUY_JINGMH = "shangdian_sdj_buy_jingmh";
	
	public const string MOFA_MGF_BUILD_IN = "mofa_mgf_build_in";
	public const string MOFA_MGF_GUANZHU = "mofa_mgf_mofgz";
	public const string MOFA_MGF_JINGJIE = "mofa_mgf_mofjj";
	
	public const string TUJIAN_MOFA = "tujain_mofa";
	public const string TUJIAN_MALL = "tujian_mall";
	public const string TUJIAN_MYBAG = "tujian_mybag";
	public const string TUJIAN_INFO = "tujian_info";
	public const string TUJIAN_WORLD = "tujian_world";
	
	public const string SHIKONG_PHOTO_MUMA = "shikong_photo_muma";
	public const string SHIKONG_PHOTO_BEAR = "shikong_photo_bear";
	#endregion
    
    #region 时空座头的魔方统计

    /// <summary>
    /// Unlike the snake_case values above, these values are PascalCase, so a lookup must match that
    /// casing exactly under ordinary string comparison.
    /// </summary>
    public const string APPLYAUTOROOM = "ApplyAutoRoom";
    public const string AUTOMATCH = "AutoMatch";
    public const string ACTIVEMATCH = "ActiveMatch";
    public const string APPLY_ACTIVEROOM = "ApplyActiveRoom";
    public const string SMALLTOBIG = "SmallToBig";

    #endregion

}
}
