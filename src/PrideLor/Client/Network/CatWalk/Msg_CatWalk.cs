/*
 * Defines the message formats for the T-show feature and the group amusement rooms it uses.
 * Client-to-server classes write their fields into a NetWriteBuffer in doEncode, and
 * server-to-client classes read theirs from a NetReadBuffer in doDecode; each class is tied to the
 * GameMsgType passed to the GameMsgBase constructor. Decoders read fields strictly in wire order,
 * so reordering or adding a read shifts every later field. Repeated data arrives as a ushort count
 * followed by that many entries, and a zero count leaves the matching list or dictionary null
 * rather than empty. Nested records such as TShowClothGroup, NewAmuseRoomWholeInfo and
 * CatWalkBattlePlayerInfo decode from the same buffer, continuing where the enclosing message
 * stopped.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.Gene;

namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// 进入T台之家
    /// </summary>
    public class GameMsg_S2C_TShow_EnterRes : GameMsgBase
    {
        /// <summary>
        /// Read as a short, ahead of the byte-sized period and stage fields that follow it on the
        /// wire.
        /// </summary>
        public short m_nSeasonID;         // 赛季id
        public byte m_nPeriod;            // 赛段id
        public ETShowStage m_eStage;      // 当前阶段
        public byte m_nClothAttrType;     // 本期主题装备属性类型
        public bool m_isAlreadySignUp;    // 是否报名成功
        public bool m_isFighting;         // 是否PK中
        public byte m_nNoReceiveRewardCount;      // 未领取奖励次数
        /// <summary>
        /// Both this and m_nNow come from the server in the same message, so the distance to the
        /// next stage can be taken as their difference without the local clock; for example 1000
        /// and 940 leave a gap of 60.
        /// </summary>
        public uint m_nNextStageTime;             // 下个阶段的UTC时间
        public uint m_nNow;                       // 当前的UTC时间
        /// <summary>
        /// The three sign-up values are read as plain uints, one after another, directly after
        /// m_nNow.
        /// </summary>
        public uint m_nSignUpResA;
        public uint m_nSignUpResB;
        public uint m_nSignUpResC;

        /// <summary>
        /// The title's encoded size decides where m_nMaxFightingNum is read from, since the later
        /// fields follow it directly.
        /// </summary>
        public string m_strTitle;         // 当前头衔

        public byte m_nMaxFightingNum;    // 当前等级的每日pk次数上限
        public int m_nMaxLoadingTime;     // 最大loading时间 s

	    // 舞团点赞相关
        public TShowPraiseInfo m_TShowPraiseInfo;

        public GameMsg_S2C_TShow_EnterRes()
            : base(GameMsgType.MSG_S2C_TShow_EnterRes)
        {
        }

        /// <summary>
        /// Reads the whole reply in one pass: a short, four bytes mixed with two bools, five uints,
        /// the title string, a byte, an int, then five praise ints. The order of these Get calls is
        /// the wire layout and must not change.
        /// </summary>
        public override bool doDecode( NetReadBuffer DataIn )
        {
            m_nSeasonID = DataIn.GetShort();
            m_nPeriod = DataIn.GetByte();
            // The byte is cast straight to ETShowStage with no range check, so a byte with no
            // named member still produces an enum value.
            m_eStage = (ETShowStage)DataIn.GetByte();
            m_nClothAttrType = DataIn.GetByte();
            m_isAlreadySignUp = DataIn.GetBool();
            m_isFighting = DataIn.GetBool();
            m_nNoReceiveRewardCount = DataIn.GetByte();
            m_nNextStageTime = DataIn.GetUInt();
            m_nNow = DataIn.GetUInt();
            m_nSignUpResA = DataIn.GetUInt();
            m_nSignUpResB = DataIn.GetUInt();
            m_nSignUpResC = DataIn.GetUInt();
            m_strTitle = DataIn.GetPerfixString();
            m_nMaxFightingNum = DataIn.GetByte();
            m_nMaxLoadingTime = DataIn.GetInt();

            // A new TShowPraiseInfo is allocated on every decode and filled from the five trailing
            // ints, so the praise settings come from this message rather than an earlier one.
            m_TShowPraiseInfo = new TShowPraiseInfo();
            m_TShowPraiseInfo.m_nPraiseCD = DataIn.GetInt();
            m_TShowPraiseInfo.m_nMaxPraiseCount = DataIn.GetInt();
            m_TShowPraiseInfo.m_nPraiseScore = DataIn.GetInt();
            m_TShowPraiseInfo.m_nCallPraiseCD = DataIn.GetInt();
            m_TShowPraiseInfo.m_nMaxCallPraiseCount = DataIn.GetInt();

            return true;
        }

        /// <summary>
        /// Returns a new instance per call, so each incoming message decodes into its own fields.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_EnterRes();
        }
    }

    /// <summary>
    /// 报名
    /// </summary>
    public class GameMsg_C2S_TShow_SignUp : GameMsgBase
    {
        public GameMsg_C2S_TShow_SignUp()
            : base(GameMsgType.MSG_C2S_TShow_SignUp)
        {
        }

        /// <summary>
        /// The sign-up request has no payload; the message type given to the base constructor is
        /// the whole request, so nothing is written.
        /// </summary>
        public override bool doEncode( NetWriteBuffer DataOut )
        {
            return true;
        }
    }

    public class GameMsg_S2C_TShow_SignUpRes : GameMsgBase
    {
        public ETShowSignUpRes m_eResult;

        public GameMsg_S2C_TShow_SignUpRes()
            : base(GameMsgType.MSG_S2C_TShow_SignUpRes)
        {
        }

        public override bool doDecode( NetReadBuffer DataIn )
        {
            // One byte, cast to ETShowSignUpRes, is the entire reply.
            m_eResult = (ETShowSignUpRes)DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_SignUpRes();
        }
    }

    public class GameMsg_S2C_TShow_SignedUp : GameMsgBase
    {
        public GameMsg_S2C_TShow_SignedUp()
            : base(GameMsgType.MSG_S2C_TShow_SignedUp)
        {
        }

        /// <summary>
        /// Carries no body; receiving this message type is itself the notification, so decoding
        /// reads nothing and succeeds.
        /// </summary>
        public override bool doDecode( NetReadBuffer DataIn )
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_SignedUp();
        }
    }

    public class GameMsg_S2C_TShow_SignUpReminder : GameMsgBase
    {
        public string m_strReminder;

        public GameMsg_S2C_TShow_SignUpReminder()
            : base(GameMsgType.MSG_S2C_TShow_SignUpReminder)
        {
        }

        public override bool doDecode( NetReadBuffer DataIn )
        {
            // The reminder text is the only field in this message.
            m_strReminder = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_SignUpReminder();
        }
    }

    /// <summary>
    /// 服务器返回的系统服饰
    /// </summary>
    public class TShowClothGroup
    {
        /// <summary>
        /// Left null when the server sends zero clothes, so readers must check for null before
        /// iterating.
        /// </summary>
        public List<ClothGroupItemInfo> m_listClothes;      // 装备列表

        /// <summary>
        /// Bonus in ten-thousandths, as CalcedScore scales the cloth score by (10000 +
        /// m_nPercentScore) / 10000; a value of 500 adds five percent and -1000 removes ten
        /// percent.
        /// </summary>
        public short m_nPercentScore;

        /// <summary>
        /// Maps an effect type to an effect ID; it stays null when the count is zero, and only the
        /// first ID seen for a repeated type is kept.
        /// </summary>
        public Dictionary<uint, uint> m_effectTypeToID;

        public TShowClothGroup()
        {
        }

        /// <summary>
        /// Decodes three consecutive blocks from the shared buffer: the counted cloth list, the
        /// short percent score, then the counted effect pairs.
        /// </summary>
        public void doDecode( NetReadBuffer DataIn )
        {
            ushort nNum = DataIn.GetUShort();
            if ( 0 < nNum )
            {
                m_listClothes = new List<ClothGroupItemInfo>();
                for ( int i = 0; i < nNum; i++ )
                {
                    ClothGroupItemInfo pClothInfo = new ClothGroupItemInfo();
                    // Each ClothGroupItemInfo consumes its own bytes, so the next iteration starts
                    // exactly where it ended.
                    pClothInfo.DoDecode( DataIn );
                    m_listClothes.Add( pClothInfo );
                }
            }

            m_nPercentScore = DataIn.GetShort();

            nNum = DataIn.GetUShort();
            if ( 0 < nNum )
            {
                m_effectTypeToID = new Dictionary<uint, uint>();
                for ( int i = 0; i < nNum; i++ )
                {
                    // Both uints are read before the duplicate check, which keeps the buffer
                    // aligned even when a pair is skipped.
                    uint nEffectType = DataIn.GetUInt();
                    uint nEffectID = DataIn.GetUInt();

                    // A repeated type is logged and dropped instead of being passed to
                    // Dictionary.Add, which throws on a repeated key; with pairs (3,10) then
                    // (3,11) the map keeps 3 to 10.
                    if ( m_effectTypeToID.ContainsKey( nEffectType ) )
                    {
                        Debug.Log( "Msg_CatWalk TShowClothGroup, Same Key " + nEffectType );
                        continue;
                    }
                    m_effectTypeToID.Add( nEffectType, nEffectID );
                }
            }
        }
    }

    public class CatWalkBattleGroupInfo
    {
        /// <summary>
        /// The class has no decoder, so these four fields stay at their defaults until a caller
        /// sets them.
        /// </summary>
        public uint m_nID;                          // 舞团ID
        public string m_strName;                    // 舞团名字
        public ushort m_nBadge;                     // 舞团徽标
        public byte m_nCurRoundScore;               // 本轮获胜次数

        public CatWalkBattleGroupInfo()
        {
        }
    }

    public class TShowPraiseInfo
    {
        /// <summary>
        /// Set by GameMsg_S2C_TShow_EnterRes.doDecode from five consecutive ints, in the order this
        /// property and the four below are declared.
        /// </summary>
        public int m_nPraiseCD { get; set; }

        public int m_nMaxPraiseCount { get; set; }

        public int m_nPraiseScore { get; set; }

        public int m_nCallPraiseCD { get; set; }

        public int m_nMaxCallPraiseCount { get; set; }
    }


    public class GameMsg_S2C_TShow_NotifyFightEndResult : GameMsgBase
    {
        public GameMsg_S2C_TShow_NotifyFightEndResult()
            : base(GameMsgType.MSG_S2C_TShow_NotifyFightEnd)
        {
        }

        /// <summary>
        /// The fight-end notice has no body; decoding reads nothing and succeeds.
        /// </summary>
        public override bool doDecode( NetReadBuffer DataIn )
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_NotifyFightEndResult();
        }
    }

    public class GameMsg_C2S_TShow_GetStageInfo : GameMsgBase
    {
        public GameMsg_C2S_TShow_GetStageInfo()
          : base(GameMsgType.MSG_C2S_TShow_GetStageInfo)
        {
        }

        /// <summary>
        /// Requests stage info with no parameters, so nothing is written.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_TShow_GetStageInfoRes : GameMsgBase
    {
        public byte m_nPeriod;            // 赛段id
        public ETShowStage m_eStage;      // 当前阶段
        public uint m_nNextStageTime;             // 下个阶段的UTC时间
        public uint m_nNow;                       // 当前的UTC时间

        public GameMsg_S2C_TShow_GetStageInfoRes()
            : base(GameMsgType.MSG_S2C_TShow_GetStageInfoRes)
        {
        }

        /// <summary>
        /// Reads a subset of the enter reply's fields (period, stage, next-stage time, current
        /// time) in the same relative order, without the sign-up or praise data.
        /// </summary>
        public override bool doDecode( NetReadBuffer DataIn )
        {
            m_nPeriod = DataIn.GetByte();
            m_eStage = (ETShowStage)DataIn.GetByte();
            m_nNextStageTime = DataIn.GetUInt();
            m_nNow = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_GetStageInfoRes();
        }
    }

    public class GameMsg_C2S_TShow_GetFightingTime : GameMsgBase
    {
        public GameMsg_C2S_TShow_GetFightingTime()
            : base(GameMsgType.MSG_C2S_TShow_GetFightingTime)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_TShow_GetFightingTime : GameMsgBase
    {
        /// <summary>
        /// A single uint; no other field follows it in this message.
        /// </summary>
        public uint m_nTime;              // 服务器的UTC时间

        public GameMsg_S2C_TShow_GetFightingTime()
            : base(GameMsgType.MSG_S2C_TShow_GetFightingTimeRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nTime = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_GetFightingTime();
        }
    }

    /// <summary>
    /// 通知玩家领取奖励
    /// </summary>
    public class GameMsg_S2C_TShow_NotifyReward : GameMsgBase
    {
        public GameMsg_S2C_TShow_NotifyReward()
            : base(GameMsgType.MSG_S2C_TShow_NotifyReward)
        {
        }

        /// <summary>
        /// The reward notice carries no body, so nothing is read.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_NotifyReward();
        }
    }

    public class NewAmuseRoomWholeInfo
    {
        public uint m_nRoomID;                                            // 房间ID
        public string m_strRoomName;                                      // 房间名称
        /// <summary>
        /// Read whether or not m_bHasPwd is set; the decoder does not link the two fields.
        /// </summary>
        public string m_strRoomPwd;                                       // 房间密码
        public bool m_bHasPwd;
        public bool m_bHost;
        public byte m_nRoomScene;
        public byte m_nRoomCapacity;                                      // 房间容量
        public byte m_nRoomType;                                          // 房间类型
        /// <summary>
        /// Null when the room reports zero players.
        /// </summary>
        public List<AmusementPlayer> m_listPlayers;                       // 房间玩家列表
        /// <summary>
        /// Keyed by the first byte of each pair and valued by the second; null when the count is
        /// zero.
        /// </summary>
        public Dictionary<byte, byte> m_listDevices;                      // 健身器材
        /// <summary>
        /// Keyed by role ID, so each role may appear once per message, because Dictionary.Add
        /// throws on a repeated key.
        /// </summary>
        public Dictionary<uint, byte> m_mapUsingDevice;                   // 正在使用的地点
        public Dictionary<uint, byte> m_mapPosing;                      // 正在Pose的表情

        public NewAmuseRoomWholeInfo()
        {
        }

        /// <summary>
        /// Decodes the fixed room fields, then four counted blocks in order: players, changed
        /// devices, roles using devices, and roles posing. Each block's count is a ushort, and a
        /// zero count leaves its collection null.
        /// </summary>
        public void doDecode( NetReadBuffer DataIn )
        {
            m_nRoomID = DataIn.GetUInt();
            m_strRoomName = DataIn.GetPerfixString();
            m_strRoomPwd = DataIn.GetPerfixString();
            m_bHasPwd = DataIn.GetBool();
            m_bHost = DataIn.GetBool();
            m_nRoomScene = DataIn.GetByte();
            m_nRoomCapacity = DataIn.GetByte();
            m_nRoomType = DataIn.GetByte();

            ushort nNum = DataIn.GetUShort();
            if ( 0 < nNum )
            {
                m_listPlayers = new List<AmusementPlayer>();
                for ( int i = 0; i < nNum; i++ )
                {
                    AmusementPlayer pPlayer = new AmusementPlayer();
                    // AmusementPlayer.DoDecode consumes one player's bytes from the shared buffer,
                    // so the count must match the encoded players or every later block is misread.
                    pPlayer.DoDecode( DataIn );
                    m_listPlayers.Add( pPlayer );
                }
            }

            // 有变化的器材
            nNum = DataIn.GetUShort();
            if ( 0 < nNum )
            {
                m_listDevices = new Dictionary<byte, byte>();
                for ( int i = 0; i < nNum; i++ )
                {
                    // C# evaluates arguments left to right, so the first GetByte supplies the key
                    // and the second the value.
                    m_listDevices.Add( DataIn.GetByte(), DataIn.GetByte() );
                }
            }

            // 正在使用的器材
            nNum = DataIn.GetUShort();
            if ( 0 < nNum )
            {
                m_mapUsingDevice = new Dictionary<uint, byte>();
                for ( int i = 0; i < nNum; i++ )
                {
                    // Each entry is a uint role ID followed by a one-byte location.
                    uint nRoleID = DataIn.GetUInt();
                    byte nLocation = DataIn.GetByte();
                    m_mapUsingDevice.Add( nRoleID, nLocation );
                }
            }

            //pose列表
            nNum = DataIn.GetUShort();
            if ( 0 < nNum )
            {
                m_mapPosing = new Dictionary<uint, byte>();
                for ( int i = 0; i < nNum; i++ )
                {
                    // Each pose entry has the same layout as a device-use entry: a uint role ID,
                    // then a one-byte ID.
                    uint nRoleID = DataIn.GetUInt();
                    byte nID = DataIn.GetByte();
                    m_mapPosing.Add( nRoleID, nID );
                }
            }


        }

    }

    public class NewAmuseRoomBriefInfo
    {
        public uint m_nRoomID;                          // 房间ID
        public string m_strRoomName;                    // 房间名称
        public bool m_bHasPwd;
        public byte m_nRoomScene;
        public byte m_nRoomCapacity;                    // 房间容量
        /// <summary>
        /// On a fresh object, slots beyond the number of sexes sent stay zero.
        /// </summary>
        public byte[] m_PlayerSex = new byte[ 8 ];

        public NewAmuseRoomBriefInfo()
        {
        }

        /// <summary>
        /// Reads ID, name, password flag, scene and capacity, then a counted run of one-byte sexes.
        /// </summary>
        public virtual void doDecode( NetReadBuffer DataIn )
        {
            m_nRoomID = DataIn.GetUInt();
            m_strRoomName = DataIn.GetPerfixString();
            m_bHasPwd = DataIn.GetBool();
            m_nRoomScene = DataIn.GetByte();
            m_nRoomCapacity = DataIn.GetByte();
            ushort nNum = DataIn.GetUShort();
            if ( 0 < nNum )
            {
                // Every byte in the run is read to keep the buffer positioned, but only indexes
                // below m_PlayerSex.Length are stored; with a count of 10 and a length of 8, bytes
                // 8 and 9 are read and discarded.
                for ( int i = 0; i < nNum; ++i )
                {
                    byte nSex = DataIn.GetByte();
                    if ( i < m_PlayerSex.Length )
                    {
                        m_PlayerSex[ i ] = nSex;
                    }
                }
            }
        }
    }

    // 请求进入TShow后台
    public class GameMsg_C2S_TShow_EnterBackroom : GameMsgBase
    {
        public GameMsg_C2S_TShow_EnterBackroom()
          : base( GameMsgType.MSG_C2S_TShow_EnterBackroom )
        {
        }

        /// <summary>
        /// Entering the backroom needs no parameters, so the body is empty.
        /// </summary>
        public override bool doEncode( NetWriteBuffer DataOut )
        {
            return true;
        }
    }

    // 进入TShow后台失败
    public class GameMsg_S2C_TShow_EnterBackroomFail : GameMsgBase
    {
        public ETShowEnterBackroomFail m_eResult;

        public GameMsg_S2C_TShow_EnterBackroomFail()
            : base( GameMsgType.MSG_S2C_TShow_EnterBackroomFail )
        {
        }

        public override bool doDecode( NetReadBuffer DataIn )
        {
            // One byte cast to ETShowEnterBackroomFail is the whole failure reply.
            m_eResult = ( ETShowEnterBackroomFail )DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_EnterBackroomFail();
        }
    }

    /// <summary>
    /// 进入房间成功
    /// </summary>
    public class GameMsg_S2C_GroupAmuse_EnterRoomSuc : GameMsgBase
    {
        public NewAmuseRoomWholeInfo m_wholeInfo;

        public GameMsg_S2C_GroupAmuse_EnterRoomSuc()
            : base( GameMsgType.MSG_S2C_GroupAmuse_CreateRoomSuc )
        {
        }

        public override bool doDecode( NetReadBuffer DataIn )
        {
            // The entire body is delegated to NewAmuseRoomWholeInfo, so this message's layout is
            // exactly that class's layout.
            m_wholeInfo = new NewAmuseRoomWholeInfo();
            m_wholeInfo.doDecode( DataIn );
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_EnterRoomSuc();
        }
    }

    public class GameMsg_S2C_GroupAmuse_EnterPlayer : GameMsgBase
    {
        public AmusementPlayer m_playerInfo;

        public GameMsg_S2C_GroupAmuse_EnterPlayer()
            : base( GameMsgType.MSG_S2C_GroupAmuse_EnterPlayer )
        {
        }

        public override bool doDecode( NetReadBuffer DataIn )
        {
            // A single AmusementPlayer record forms the whole body, in the same per-player layout
            // used inside the room info's player list.
            m_playerInfo = new AmusementPlayer();
            m_playerInfo.DoDecode( DataIn );
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_EnterPlayer();
        }
    }

    public class GameMsg_C2S_GroupAmuse_QuitRoom : GameMsgBase
    {
        /// <summary>
        /// Defaults to CatWalkBackStage, so a caller that leaves it unset sends that value.
        /// </summary>
        public RoomQuitTo m_nQuitTo = RoomQuitTo.CatWalkBackStage;

        public GameMsg_C2S_GroupAmuse_QuitRoom()
            : base( GameMsgType.MSG_C2S_GroupAmuse_QuitRoom )
        {
        }

        public override bool doEncode( NetWriteBuffer DataOut )
        {
            // The enum is cast to a byte, so only one byte of the value reaches the wire.
            DataOut.PutByte( (byte)m_nQuitTo );
            return true;
        }
    }

    public class GameMsg_S2C_GroupAmuse_QuitRoomSuc : GameMsgBase
    {
        public RoomQuitInfo m_QuitInfo;

        public GameMsg_S2C_GroupAmuse_QuitRoomSuc()
            : base( GameMsgType.MSG_S2C_GroupAmuse_QuitRoomSuc )
        {
        }

        public override bool doDecode( NetReadBuffer DataIn )
        {
            // Reads quit type and destination as bytes, then the kicked role ID as a uint, into a
            // fresh RoomQuitInfo.
            m_QuitInfo = new RoomQuitInfo();
            m_QuitInfo.m_nQuitType = DataIn.GetByte();
            m_QuitInfo.m_nQuitTo = DataIn.GetByte();
            m_QuitInfo.m_nRoleIDKicked = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_QuitRoomSuc();
        }
    }

    /// <summary>
    /// 离开房间失败
    /// </summary>
    public class GameMsg_S2C_GroupAmuse_QuitRoomFail : GameMsgBase
    {
        public string m_strError;

        public GameMsg_S2C_GroupAmuse_QuitRoomFail()
            : base( GameMsgType.MSG_S2C_GroupAmuse_QuitRoomFail )
        {
        }

        public override bool doDecode( NetReadBuffer DataIn )
        {
            // The failure reason is sent as text and is the only field.
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_QuitRoomFail();
        }
    }

    /// <summary>
    /// 玩家退出
    /// </summary>
    public class GameMsg_S2C_GroupAmuse_QuitPlayer : GameMsgBase
    {
        public byte m_nQuitType;            // 退出/被踢
        public uint m_nQuitRoleID;          // 退出roleID
        public uint m_nNewHostID;           // 新的房主的ID
        public string m_strRoomPwd;         // 新的密码 ，为""时将不会更新密码

        public GameMsg_S2C_GroupAmuse_QuitPlayer()
            : base( GameMsgType.MSG_S2C_GroupAmuse_QuitPlayer )
        {
        }

        public override bool doDecode( NetReadBuffer DataIn )
        {
            // Wire order is quit type, quitting role, new host, then the password string last.
            m_nQuitType = DataIn.GetByte();
            m_nQuitRoleID = DataIn.GetUInt();
            m_nNewHostID = DataIn.GetUInt();
            m_strRoomPwd = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_QuitPlayer();
        }
    }



    public class GameMsg_C2S_GroupAmuse_KickPlayer : GameMsgBase
    {
        /// <summary>
        /// Role ID of the player to remove; written as one uint and the only payload.
        /// </summary>
        public uint m_nPlayerID;

        public GameMsg_C2S_GroupAmuse_KickPlayer() : base( GameMsgType.MSG_C2S_GroupAmuse_KickPlayer )
        {
        }

        public override bool doEncode( NetWriteBuffer DataOut )
        {
            DataOut.PutUInt( m_nPlayerID );
            return true;
        }
    }

    public class GameMsg_S2C_GroupAmuse_KickPlayerFail : GameMsgBase
    {
        public string m_strError;

        public GameMsg_S2C_GroupAmuse_KickPlayerFail() : base( GameMsgType.MSG_S2C_GroupAmuse_KickPlayerFail )
        {
        }

        public override bool doDecode( NetReadBuffer DataIn )
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_KickPlayerFail();
        }
    }

    public class GameMsg_C2S_GroupAmuse_Posing : GameMsgBase
    {
        public byte m_nPoseId;                  // pose的ID

        public GameMsg_C2S_GroupAmuse_Posing()
            : base(GameMsgType.MSG_C2S_GroupAmuse_Posing)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The pose ID is sent as a single byte with nothing after it.
            DataOut.PutByte(m_nPoseId);
            return true;
        }
    }

    public class GameMsg_C2S_GroupAmuse_CancelPosing : GameMsgBase
    {
        public byte m_nPoseID;

        public GameMsg_C2S_GroupAmuse_CancelPosing()
            : base( GameMsgType.MSG_C2S_GroupAmuse_CancelPosing )
        {
        }

        public override bool doEncode( NetWriteBuffer DataOut )
        {
            // Cancelling writes the same single-byte layout as posing.
            DataOut.PutByte( m_nPoseID );
            return true;
        }
    }

    public class GameMsg_S2C_GroupAmuse_PosedSuc : GameMsgBase
    {
        public uint m_nRoleID;                          // 修改人
        public byte m_nPoseID;

        public GameMsg_S2C_GroupAmuse_PosedSuc()
            : base( GameMsgType.MSG_S2C_GroupAmuse_PosedSuc )
        {
        }

        public override bool doDecode( NetReadBuffer DataIn )
        {
            // The role ID comes first, so a client can tell whose pose changed before reading the
            // pose ID.
            m_nRoleID = DataIn.GetUInt();
            m_nPoseID = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_PosedSuc();
        }
    }

    public class GameMsg_S2C_GroupAmuse_PosedFail : GameMsgBase
    {
        public GroupAmusePosedFail m_nResult;

        public GameMsg_S2C_GroupAmuse_PosedFail()
            : base( GameMsgType.MSG_S2C_GroupAmuse_PosedFail )
        {
        }

        public override bool doDecode( NetReadBuffer DataIn )
        {
            // One byte cast to GroupAmusePosedFail is the whole failure reply.
            m_nResult = (GroupAmusePosedFail)DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_PosedFail();
        }
    }

    public class GameMsg_C2S_GroupAmuse_DoDevice : GameMsgBase
    {
        public byte m_nDeviceID;                                // 健身器材ID

        /// <summary>
        /// Written after the device ID; the DoDeviceSuc reply uses the same two fields, preceded by
        /// a role ID.
        /// </summary>
        public bool m_bLeave;

        public GameMsg_C2S_GroupAmuse_DoDevice()
            : base( GameMsgType.MSG_C2S_GroupAmuse_DoDevice )
        {
        }

        public override bool doEncode( NetWriteBuffer DataOut )
        {
            DataOut.PutByte( m_nDeviceID );
            DataOut.PutBool( m_bLeave );
            return true;
        }
    }

    public class GameMsg_S2C_GroupAmuse_DoDeviceSuc : GameMsgBase
    {
        public uint m_nRoleID;
        public byte m_nDeviceID;                                // 健身器材ID

        public bool m_bLeave;

        public GameMsg_S2C_GroupAmuse_DoDeviceSuc()
            : base( GameMsgType.MSG_S2C_GroupAmuse_DoDeviceSuc )
        {
        }

        public override bool doDecode( NetReadBuffer DataIn )
        {
            // Reads the role ID, then the device ID and the leave flag in the same order the
            // request writes them.
            m_nRoleID = DataIn.GetUInt();
            m_nDeviceID = DataIn.GetByte();
            m_bLeave = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_DoDeviceSuc();
        }
    }

    public class GameMsg_S2C_GroupAmuse_DoDeviceFail : GameMsgBase
    {
        public string m_strError;

        public GameMsg_S2C_GroupAmuse_DoDeviceFail()
            : base( GameMsgType.MSG_S2C_GroupAmuse_DoDeviceFail )
        {
        }

        public override bool doDecode( NetReadBuffer DataIn )
        {
            // The failure reason is sent as text and is the only field.
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_DoDeviceFail();
        }
    }

    // 请求获取对战T台后台列表
    public class GameMsg_C2S_TShowBackroom_GetList : GameMsgBase
    {
        public GameMsg_C2S_TShowBackroom_GetList()
          : base( GameMsgType.MSG_C2S_TShowBackroom_GetList )
        {
        }

        /// <summary>
        /// Asks for the backroom list with no parameters, so nothing is written.
        /// </summary>
        public override bool doEncode( NetWriteBuffer DataOut )
        {
            return true;
        }
    }

    public class CatWalkAmuseMemberGroupInfo
    {
        /// <summary>
        /// This class has no decoder, so both member references start null until set.
        /// </summary>
        public TShowMemberInfo m_MemberInfoLeft;
        public TShowMemberInfo m_MemberInfoRight;

        public CatWalkAmuseMemberGroupInfo()
        {
        }
    }

    public class TShowMemberInfo
    {
        public uint nRoleID;
        public string m_strRoleName;
        /// <summary>
        /// Not read by doDecode; GameMsg_S2C_TShowBackroom_GetListRes sets it for the leader, and
        /// every other member keeps the default zero.
        /// </summary>
        public byte m_DanceGroupPos;

        public TShowMemberInfo()
        {
        }
        /// <summary>
        /// Reads only the role ID and name; the next member's bytes start right after the name.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
        }
    }

    public class GameMsg_S2C_TShowBackroom_GetListRes : GameMsgBase
    {
        public uint m_nLeaderID;
        public List<TShowMemberInfo> m_listMember;

        public GameMsg_S2C_TShowBackroom_GetListRes()
            : base(GameMsgType.MSG_S2C_TShowBackroom_GetListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The leader ID is read before the member list so each member can be compared against
            // it as it is decoded.
            m_nLeaderID = DataIn.GetUInt();
            ushort nMemberNum = DataIn.GetUShort();
            if (0 < nMemberNum)
            {
                m_listMember = new List<TShowMemberInfo>();
                for (int i = 0; i < nMemberNum; i++)
                {
                    TShowMemberInfo pMemberInfo = new TShowMemberInfo();
                    pMemberInfo.doDecode(DataIn);
                    // A member whose ID equals the leader ID gets the teacher position; if no
                    // member matches, none is marked.
                    if (m_nLeaderID == pMemberInfo.nRoleID)
                    {
                        pMemberInfo.m_DanceGroupPos = (byte)EDanceGroupPos.DanceGroupPos_Teacher;
                    }
                    m_listMember.Add(pMemberInfo);
                }
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShowBackroom_GetListRes();
        }
    }

    #region 封顶榜

    public class GameMSG_C2S_TShow_GetTopList : GameMsgBase
    {
        public GameMSG_C2S_TShow_GetTopList()
            : base(GameMsgType.MSG_C2S_TShow_GetTopList)
        {
        }

        /// <summary>
        /// The top-list request carries no fields.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }


    public class TShowTopInfo
    {
        public uint m_nRoleID;          // 角色ID
        public string m_strName;        // 角色名字
        public bool m_isBoy;            // fase sex is not boy, is girl
        public short m_nAddition;       
        public TShowTopInfo()
        {

        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            // Any sex byte other than Male gives false, so every other value is treated as girl.
            m_isBoy = DataIn.GetByte() == (byte)Sex_Type.Male;
            // Read as a signed short after the name and sex byte.
            m_nAddition = DataIn.GetShort();
            return true;
        }
    }

    public class GameMSG_S2C_TShow_GetTopListRes : GameMsgBase
    {
        public byte m_nMyRank;                          // 我的排名 0 为未上榜
        public List <TShowTopInfo> m_listTopInfos;      // 封顶榜榜单

        public GameMSG_S2C_TShow_GetTopListRes()
            :base(GameMsgType.MSG_S2C_TShow_GetTopListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The rank byte comes before the list count and is read even when the list is empty.
            m_nMyRank = DataIn.GetByte();

            ushort nlistTopInfo = DataIn.GetUShort();
            if ( 0 < nlistTopInfo )
            {
                m_listTopInfos = new List<TShowTopInfo>();
                for (int i = 0; i < nlistTopInfo; i++)
                {
                    TShowTopInfo pInfo = new TShowTopInfo();
                    // TShowTopInfo.doDecode always returns true, and the result is not checked
                    // here.
                    pInfo.doDecode(DataIn);
                    m_listTopInfos.Add(pInfo);
                }
            }
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_TShow_GetTopListRes();
        }
    }
    #endregion

    public class GameMsg_C2S_TShow_GetPhotoInfo : GameMsgBase
    {
        public GameMsg_C2S_TShow_GetPhotoInfo()
            : base(GameMsgType.MSG_C2S_TShow_GetPhotoInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_TShow_GetPhotoInfoRes : GameMsgBase
    {
        public bool m_isWin;
        public List<CatWalkBattlePlayerInfo> m_listTopFightPlayers;                  // 舞者形象，和tshow服装列表

        public GameMsg_S2C_TShow_GetPhotoInfoRes()
            : base(GameMsgType.MSG_S2C_TShow_GetPhotoInfoRes)
        {
        }

        /// <summary>
        /// Decodes the player list first, then a parallel run of gene maps matched to players by
        /// index, so both blocks must be read in this order.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_isWin = DataIn.GetBool();

            ushort nCatWalkBattlePlayerInfo = DataIn.GetUShort();
            if (0 < nCatWalkBattlePlayerInfo)
            {
                m_listTopFightPlayers = new List<CatWalkBattlePlayerInfo>();
                for (int j = 0; j < nCatWalkBattlePlayerInfo; j++)
                {
                    CatWalkBattlePlayerInfo tempFantsyInfo = new CatWalkBattlePlayerInfo();
                    // Each player decodes its cloth group as well, so the gene block starts only
                    // after every player's clothes.
                    tempFantsyInfo.doDecode(DataIn);
                    m_listTopFightPlayers.Add(tempFantsyInfo);
                }
            }

            ushort nListTopPalyerGeneData = DataIn.GetUShort();
            if (0 < nListTopPalyerGeneData)
            {
                for (int j = 0; j < nListTopPalyerGeneData; j++)
                {
                    // A gene map with a zero count produces no dictionary, leaving that player's
                    // m_dicGeneData null.
                    ushort nGeneMap = DataIn.GetUShort();
                    if (0 < nGeneMap)
                    {
                        Dictionary<ushort, GeneData> dicGeneData = new Dictionary<ushort, GeneData>();
                        for (int i = 0; i < nGeneMap; i++)
                        {
                            ushort nOrgan = DataIn.GetUShort();
                            GeneData pGeneData = new GeneData();
                            pGeneData.doDecode(DataIn);
                            // Organ IDs must be unique within one map, because Dictionary.Add
                            // throws on a repeated key.
                            dicGeneData.Add(nOrgan, pGeneData);
                        }
                        // Maps are attached by index j; maps beyond the player count, or all of
                        // them when the player list is null, are still fully read so the buffer
                        // stays aligned, but are not stored.
                        if (m_listTopFightPlayers != null && j < m_listTopFightPlayers.Count)
                        {
                            m_listTopFightPlayers[j].m_dicGeneData = dicGeneData;
                        }
                    }
                }
            }
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_GetPhotoInfoRes();
        }
    }

    public class GameMsg_C2S_TShow_GetSavedCloth : GameMsgBase
    {
        public GameMsg_C2S_TShow_GetSavedCloth()
            : base(GameMsgType.MSG_C2S_TShow_GetSavedCloth)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Fetching the saved clothes needs no parameters.
            return true;
        }
    }

    public class GameMsg_S2C_TShow_GetSavedClothRes : GameMsgBase
    {

        public Dictionary<ItemCloth_Type, uint> m_ClothDic;

        public GameMsg_S2C_TShow_GetSavedClothRes()
            : base(GameMsgType.MSG_S2C_TShow_GetSavedClothRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Pos2Cloth decodes the cloth positions, and its resulting dictionary becomes this
            // message's cloth map.
            Pos2Cloth pPos2Map = new Pos2Cloth();
            pPos2Map.DoDecode(DataIn);
            m_ClothDic = pPos2Map.m_ClothDic;
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_GetSavedClothRes();
        }
    }

    //————————开始保存当期服装———
    public class GameMsg_C2S_TShow_SaveClothRes : GameMsgBase
    {
        /// <summary>
        /// Handed to Pos2Cloth for encoding, so its contents make up the whole payload.
        /// </summary>
        public Dictionary<ItemCloth_Type, uint> m_ClothGroup;
        public GameMsg_C2S_TShow_SaveClothRes()
            : base(GameMsgType.MSG_C2S_TShow_SaveCloth)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Encoding is delegated to Pos2Cloth, so this request's layout matches the map decoded
            // by the saved-cloth replies.
            Pos2Cloth pPos2Map = new Pos2Cloth();
            pPos2Map.m_ClothDic = m_ClothGroup;
            pPos2Map.DoEncode(DataOut);
            return true;
        }
    }

    public class GameMsg_S2C_TShow_SaveClothRes : GameMsgBase
    {
        public CatWalkSaveClothRes m_nRes;
        public Dictionary<ItemCloth_Type, uint> m_ClothDic;

        public GameMsg_S2C_TShow_SaveClothRes()
            : base(GameMsgType.MSG_S2C_TShow_SaveClothRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The result byte comes before the cloth map, so it must be read first.
            m_nRes = (CatWalkSaveClothRes)DataIn.GetByte();
            Pos2Cloth pPos2Map = new Pos2Cloth();
            pPos2Map.DoDecode(DataIn);
            m_ClothDic = pPos2Map.m_ClothDic;
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_SaveClothRes();
        }
    }

    public class CatWalkBattlePlayerInfo
    {
        public uint m_nRoleID;                          // 角色ID
        public bool m_isBoy;                            // 是否男孩
        public string m_strName;                        // 角色名字
        public TShowClothGroup m_ClothGroup;            // 0-12 中12个为 装备属性类型;
        public Dictionary<ushort, GeneData> m_dicGeneData;     // 当前角色的所有的器官基因信息
        public uint m_nCurScore;                        // 装备得分
        public uint m_nPraiseScore;                     // 点赞得分

        public CatWalkBattlePlayerInfo()
        {
        }

        /// <summary>
        /// Scales the cloth score by (10000 + percent) / 10000 with integer division, then adds the
        /// praise score. With a cloth score of 199, a percent of 500 and a praise score of 30: 199
        /// × 10500 = 2089500, divided by 10000 is 208 after truncation, plus 30 is 238. It reads
        /// m_ClothGroup, which doDecode creates.
        /// </summary>
        public uint CalcedScore
        {
            get { return (uint)(( int )m_nCurScore * (10000 + m_ClothGroup.m_nPercentScore)) / 10000 + m_nPraiseScore; }
        }

        /// <summary>
        /// Reads the role ID, a sex byte compared with Sex_Type.Male, and the name, then hands the
        /// buffer to a new TShowClothGroup. m_dicGeneData is not part of this layout and is set
        /// separately, as GameMsg_S2C_TShow_GetPhotoInfoRes does.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_isBoy = DataIn.GetByte() == (byte)Sex_Type.Male;
            m_strName = DataIn.GetPerfixString();

            m_ClothGroup = new TShowClothGroup();
            m_ClothGroup.doDecode(DataIn);
        }
    }

    public class GameMsg_S2C_TShow_NotifyEnterBackroom : GameMsgBase
    {
        public GameMsg_S2C_TShow_NotifyEnterBackroom()
            : base( GameMsgType.MSG_S2C_TShow_NotifyEnterBackroom )
        {
        }

        /// <summary>
        /// Has no body; receiving the message type is the whole notice.
        /// </summary>
        public override bool doDecode( NetReadBuffer DataIn )
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_NotifyEnterBackroom();
        }
    }

}
