namespace PrideLor.Client.Network.RedEnvelope
{
    /// <summary>
    /// NCreateRedEnvelopeRetItem返回类型
    /// </summary>
    public enum OpenRedEnvelopeResultType : byte
    {
        Success,               //成功创建红包
        NotExist,              //专属礼包不存在       
        DanceGroupError,       //专属礼包错误
        HasOpened,             //专属礼包已经被打开
        AllBeOpen,             //专属礼包已经被打开过
        CreateRedEnvelopeError //创建专属礼包错误
    }
}
