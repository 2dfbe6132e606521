/*
 * The values count up from 0, so Signed is 0, FullSign is 1 and NotFullSign is 2.
 */
namespace PrideLor.Client.Network.SignIn
{
    /// <summary>
    /// 签到失败的错误号（GameMsg_S2C_CheckInFail.m_ErrorId）
    /// </summary>
    public enum ESigninErrorToUI : uint
    {
        Signed,         //已经签到
        FullSign,       //已经签满
        NotFullSign,    //没有签满
    }
}
