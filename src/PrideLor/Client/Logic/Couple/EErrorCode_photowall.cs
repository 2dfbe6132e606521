/*
 * Lists the result codes of photo wall and photo frame operations: success first, then each reason
 * an open or upload is refused.
 */
namespace PrideLor.Client.Logic.Couple
{
    #region error_code_photowall

    /// <summary>
    /// Members take implicit int values from 0 in order, so Scuess is 0 and NotUpLoad is 15;
    /// inserting or reordering a member shifts every later value.
    /// </summary>
    public enum EErrorCode_photowall
    {
        EPhotoWallError_Scuess,                 //开启相片墙成功(成功了，调用OpenPhotoWallView())
        EPhotoWallError_ConfigError,            //客户端配置报错
        EPhotoWallError_NotNeedOpen,            //不需要开启
        EPhotoWallError_ItemNotEnough,          //开启物品不足
        EPhotoWallError_HasOpen,                //已经开启
        EPhotoWallError_NotOpen,                //尚未开启
        EPhotoWallError_IncimacyNotEnough,      //亲密度不足
        EPhotoWallError_PhotoFrameHasOpen,      //相框已经开启过了
        EPhotoWallError_PhotoFrameNotOpen,      //相框没有开启
        EPhotoWallError_PhotoWallIDError,       //相片墙ID错误
        EPhotoWallError_CoupleOpening,          //伴侣正在开启
        EPhotoWallError_CoupleUploading,        //伴侣正在上传
        EPhotoWallError_NotCouple,              //不是情侣组合
        EPhotoWallError_NotJurisdiction,        //没有权利
        EPhotoWallError_Offline,                // 离线了
        EPhotoWallError_NotUpLoad,              //没有要求上传
    }

    #endregion

}
