
/*
 * Byte-sized mail result codes with explicit values, where 0 is success.
 */
namespace PrideLor.Client.Common
{
    public enum MailReturnType : byte
    {
        MAILL_OK        = 0,  				// 成功
        MAIL_PARAM_ERROR   = 1,				// 参数错误
        MAILL_NORECEIVER  = 2,                	// 没有收件人
        MAIL_MONEY_NOTENOUGH = 3,       //邮件费不够
        MAIL_NOITEM_GET = 4,                    //不能取物品
        MAILL_NOmONEY_GET = 5,                //不能取钱
        MAIL_NOCEOTCE = 6,                      // 不存在的notice
		/// <summary>
		/// Codes jump from 6 to 10, leaving 7 to 9 unused.
		/// </summary>
		MAIL_ITEMGRID_ITEMFULL = 10,        // 格子满
        MAIL_ITEM_UNIQUEEXIST = 11,    //带有一封独有物品的邮件
		MAIL_ITEM_HASGET = 12,                      // 物品已经被取
        MAIL_ITEM_HASNOTGET = 13,     //物品没有被取
		/// <summary>
		/// Codes jump from 13 to 34, leaving 14 to 33 unused.
		/// </summary>
		MAIL_UNKONWN = 34,                        //未知错误
        MAIL_FAIL        = 35,  				// 服务器处理错误
        MAIL_ITEM_NOTQUALIFIEDTOGETDEFAULTRING = 36,  // 非空操作，没有资格拿默认戒指
        MAIL_NOT_RECEIVE_STRANGE = 37,		//不能接受陌生人的邮件或自己设置的屏蔽
        /// <summary>
        /// MAIL_MAX 38 is one past the highest code, not the number of codes.
        /// </summary>
        MAIL_MAX = 38,                      //最大错误码
    }
}
