/*
 * Account-creation result codes as bytes; NONE is zero, so success is value one, CREATE_SUCCESS,
 * not zero.
 */
namespace PrideLor.Client.Network.Login
{
    public enum CreateAccountRes : byte
    {
        NONE = 0,
        CREATE_SUCCESS, // 账号创建成功
        INVALID_PASSWORD_LENGTH,
        INVALID_NAME_LENGTH,
        CONTAIN_INVALID_WORDS,
        INVALID_NAME_OR_PASSWORD,
        DUPLICATED_ACCOUNT_NAME, // 账号名已存在
        DUPLICATED_ACCOUNT_UUID, // uuid已存在
    };
}
