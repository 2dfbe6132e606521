namespace PrideLor.Client.Logic.Role
{
    /// <summary>
    /// Gene categories; None is 0, and the rest follow in order up to OneTime at 5.
    /// </summary>
    public enum Gene_Type : byte 
    {               	
	    None = 0,            //无类型	
	    Duration,            //具有时间性基因	
	    Matchs,              //匹配性基因
	    InRole,              //角色基因
	    Equip,               //装备基因     
        OneTime,             //当次有效基因
    }
}
