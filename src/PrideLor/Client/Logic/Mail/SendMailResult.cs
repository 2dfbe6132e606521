/*
 * Gives mail send results; only 0 and 37 are named.
 */
namespace PrideLor.Client.Logic.Mail
{
    public enum SendMailResult : byte
    {
        SendMailSuc,      // 发送成功
        CannotSend = 37,  // 服务器不让发邮件
    }
}
