namespace PrideLor.Client.Network.OneYuan
{
    /// <summary>
    /// The raw value is not the price: One is 1 but Three is 2.
    /// </summary>
    public enum EUnitaryType : byte
    {
        eUnitaryType_None = 0,  //没有特殊的
        eUnitaryType_One = 1,   //1元 类型
        eUnitaryType_Three = 2, //3元类型
    }

	/// <summary>
	/// Success is 0; the buy and info results share the first four meanings, but they remain
	/// separate types.
	/// </summary>
	public enum EUnitaryBuy_BuyRes : byte
	{
		eUnitaryBuy_BuyRes_Success,     //成功
		eUnitaryBuy_BuyRes_End,         //活动已结束
		eUnitaryBuy_BuyRes_TypeError,   //类型错误
		eUnitaryBuy_BuyRes_NotConfig,   //配置错误
		eUnitaryBuy_BuyRes_LessCurrency,//货币不足
	}

    public enum EUnitaryBuyInfoRes : byte
    {
        eUnitaryBuyInfoRes_Success,      //成功
        eUnitaryBuyInfoRes_End,          //活动已结束
        eUnitaryBuyInfoRes_TypeError,    //类型错误
        eUnitaryBuyInfoRes_NotConfig,    //配置错误
    }
    
}
