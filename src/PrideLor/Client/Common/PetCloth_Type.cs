namespace PrideLor.Client.Common
{
    /// <summary>
    /// The values run contiguously from 0 to 20, so MaxNumber is the slot count and Begin is one
    /// below the first slot.
    /// </summary>
    public enum PetCloth_Type
    {
        Begin = -1,
        Hair = 0,
        Face = 1,
        Body = 2,
        Gloves = 3,
        Leg = 4,
        Cap = 5,
        Facial_Content = 6,     //脸部装饰 --> 红脸蛋
        Shoulders = 7,
        Wing = 8,
        LeftHand = 9,   //左手持物 --> 魔法棒
        RightHand = 10, //右手持物 --> 圆柱体
        Wrist = 11,     //手腕装饰
        Hip = 12,       //臀部装饰 --> 吉他背带
        Socks = 13,     //袜子
        Feet = 14,      //右脚持物 --> 高跟鞋
        Skin = 15,      //皮肤
        Transform = 16, //变身
        Suit = 17,      //套装
        DefaultBody = 18,//人物默认身体
        LeftEar = 19,
        RightEar = 20,
        MaxNumber = 21,    
    }
}
