/*
 * Photo wall messages exchanged with the server. Classes overriding doEncode write int or uint
 * fields into a NetWriteBuffer for sending, and classes overriding doDecode read a reply from a
 * NetReadBuffer and expose a static CreateMsg factory. Requests and replies pair up by theme:
 * opening or selecting a wall style, opening a frame, setting the wall's jurisdiction, uploading a
 * photo and reporting its outcome, and viewing a wall. The order of the Put and Get calls in each
 * method is the wire layout, so fields must be read in exactly the sequence the sender writes
 * them.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Json;

namespace PrideLor.Client.Network.Couple
{    
    public class GameMSG_C2S_OpenPhotoWallStyle : GameMsgBase
    {
        public Int32 m_nPhotoWallID = 0;///照片墙风格  
        public GameMSG_C2S_OpenPhotoWallStyle()
            : base(GameMsgType.MSG_C2S_OpenPhotoWallStyle)
        { }

        /// <summary>
        /// The body is the single wall ID.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nPhotoWallID);
            return true;
        }
    }

    public class GameMSG_S2C_OpenPhotoWallStyleResult : GameMsgBase
    {
        public Int32 m_nResult = 0;
        public Int32 m_nPhotoWallID = 0;
        public GameMSG_S2C_OpenPhotoWallStyleResult()
            : base(GameMsgType.MSG_S2C_OpenPhotoWallStyleResult)
        { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The wall ID comes before the result code here, while
            // GameMSG_S2C_OpenPhotoFrameResult reads its result first. Both values are ints, so
            // swapping these two lines would exchange them with no error.
            m_nPhotoWallID = DataIn.GetInt();
            m_nResult = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_OpenPhotoWallStyleResult();
        }
    }

    public class GameMSG_S2C_SelectPhotoWallStyle : GameMsgBase
    {
        public Int32 m_nPhotoWallID = 0;///照片墙风格
        public GameMSG_S2C_SelectPhotoWallStyle()
            : base(GameMsgType.MSG_S2C_SelectPhotoWallStyle)
        { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nPhotoWallID);
            return true;
        }
    }

    public class GameMSG_S2C_SelectPhotoWallStyleResult : GameMsgBase
    {
        public Int32 m_nResult = 0;
        public Int32 m_nPhotoWallID = 0;
        public GameMSG_S2C_SelectPhotoWallStyleResult()
            : base(GameMsgType.MSG_S2C_SelectPhotoWallStyleResult)
        { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Same layout as the open-style reply: wall ID, then result code.
            m_nPhotoWallID = DataIn.GetInt();
            m_nResult = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_SelectPhotoWallStyleResult();
        }
    }

    public class GameMSG_C2S_OpenPhotoFrame : GameMsgBase
    {
        public Int32 m_nPhotoWallID = 0;///照片墙风格
        public Int32 m_nPhotoFrameIndex = 0;///照片框的索引

        public GameMSG_C2S_OpenPhotoFrame()
            : base(GameMsgType.MSG_C2S_OpenPhotoFrame)
        { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Wall ID first, then frame index; the matching reply returns both after its result
            // code.
            DataOut.PutInt(m_nPhotoWallID);
            DataOut.PutInt(m_nPhotoFrameIndex);
            return true;
        }
    }

    public class GameMSG_S2C_OpenPhotoFrameResult : GameMsgBase
    {
        public Int32 m_nResult = 0;
        public Int32 m_nPhotoWallID = 0;
        public Int32 m_nPhotoFrameIndex = 0;///照片框的索引

        public GameMSG_S2C_OpenPhotoFrameResult()
            : base(GameMsgType.MSG_S2C_OpenPhotoFrameResult)
        { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The result code leads here, followed by the wall ID and the frame index.
            m_nResult = DataIn.GetInt();
            m_nPhotoWallID = DataIn.GetInt();
            m_nPhotoFrameIndex = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_OpenPhotoFrameResult();
        }
    }

    public class GameMSG_C2S_SetPhotoWallJurisdiction : GameMsgBase
    {
        public Int32 m_nJurisdiction = 0;///权限

        public GameMSG_C2S_SetPhotoWallJurisdiction()
            : base(GameMsgType.MSG_C2S_SetPhotoWallJurisdiction)
        { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The only body is the jurisdiction value.
            DataOut.PutInt(m_nJurisdiction); 
            return true;
        }
    }
    
    public class GameMSG_S2C_SetPhotoWallJurisdictionResult : GameMsgBase
    {
        public Int32 m_nJurisdiction = 0;///权限

        public GameMSG_S2C_SetPhotoWallJurisdictionResult()
            : base(GameMsgType.MSG_S2C_SetPhotoWallJurisdictionResult)
        { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The reply returns only the jurisdiction value, with no separate result code.
            m_nJurisdiction = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_SetPhotoWallJurisdictionResult();
        }
    }

    public class GameMSG_C2S_UploadPhoto : GameMsgBase
    {
        public Int32 m_nStyleID = 0;///照片墙风格
        public Int32 m_nPhotoFrameIndex = 0;///照片框的索引

        public GameMSG_C2S_UploadPhoto()
            : base(GameMsgType.MSG_C2S_UploadPhoto)
        { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Writes the style, then the frame index. GameMSG_C2S_InformUploadPhotoResult later
            // sends the same pair after its success flag.
            DataOut.PutInt(m_nStyleID);
            DataOut.PutInt(m_nPhotoFrameIndex);
            return true;
        }
    }
    
    public class GameMSG_S2C_UploadPhotoResult : GameMsgBase
    {
        public Int32 m_nTotalUploadCount = 0;
        public Int32 m_nLeftUploadCount = 0;
        public Int32 m_result = 0;
        public GameMSG_S2C_UploadPhotoResult()
            : base(GameMsgType.MSG_S2C_UploadPhotoResult)
        { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Both upload counts come before the result code, and the three ints must be read in
            // this order.
            m_nTotalUploadCount = DataIn.GetInt();
            m_nLeftUploadCount = DataIn.GetInt();
            m_result = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_UploadPhotoResult();
        }
    }

    public class GameMSG_S2C_SyncUploadPhoto : GameMsgBase
    {
        public bool m_result = false;
        public Int32 m_nStyleID = 0;
        public Int32 m_nFrameID = 0;
        public GameMSG_S2C_SyncUploadPhoto()
            : base(GameMsgType.MSG_S2C_SyncUploadPhoto)
        { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Starts with a bool flag rather than an int result code, then the style and frame
            // IDs.
            m_result = DataIn.GetBool();
            m_nStyleID = DataIn.GetInt();
            m_nFrameID = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_SyncUploadPhoto();
        }
    }
    
    public class GameMSG_C2S_ViewPhotoWall : GameMsgBase
    {
        public UInt32 m_nPairID = 0;
        public UInt32 m_nRoleID = 0;
        public GameMSG_C2S_ViewPhotoWall()
            : base(GameMsgType.MSG_C2S_ViewPhotoWall)
        { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The pair ID is written before the role ID, both as unsigned ints.
            DataOut.PutUInt(m_nPairID);
            DataOut.PutUInt(m_nRoleID);
            return true;
        }
    }
    
    public class GameMSG_S2C_ViewPhotoWallResult : GameMsgBase
    {
        public Int32 m_nResult = 0;
        public UInt32 m_nPairID = 0;
        public Int32 m_nStyleID = 0;
        public List<Int32> m_listFramesHasPhoto = null;//上传了照片的照片框        
        public List<Int32> m_listFramesHasOpen = null;//由于上一个照片框被消耗完，下一个照片框也打开了（初始化问题，只会在上传照片时候出现，当打开有照片的照片墙时不会，因为有照片的照片框之前必然是开启的。       

        public GameMSG_S2C_ViewPhotoWallResult()
            : base(GameMsgType.MSG_S2C_ViewPhotoWallResult)
        { }
        /// <summary>
        /// Reads the result, pair ID and style, then two lists, each sent as a ushort count
        /// followed by that many ints.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetInt();
            m_nPairID = DataIn.GetUInt();
            m_nStyleID = DataIn.GetInt();
          
            // Both lists are built fresh on each decode, so entries from an earlier decode of the
            // same instance are not carried over.
            m_listFramesHasPhoto = new List<int>();            
            // The count is an unsigned 16-bit value, so at most 65535 entries are read per list,
            // and a count of 0 leaves the list empty.
            ushort n = DataIn.GetUShort();
            Int32 nTemp = 0;
            for (int i = 0; i < n; i++) 
            {
                nTemp = DataIn.GetInt();               
                // A repeated frame index is logged and dropped, keeping only its first occurrence.
                // Its int was already read, so the buffer stays aligned for the next entry.
                // Example: a count of 3 with values 2, 5, 2 leaves the list as [2, 5].
                if (!m_listFramesHasPhoto.Contains(nTemp))
                {
                    m_listFramesHasPhoto.Add(nTemp);
                }
                else
                {
                    UnityEngine.Debug.LogError("GameMSG_C2S_ViewPhotoWallResult->DoDecode->m_listFramesHasPhoto->value is already exist; value = " + nTemp);
                   continue;   
                }
            }
            
            m_listFramesHasOpen = new List<int>();
            // The same variable n is reused for the second count, which is read only after the
            // first list has been fully consumed.
            n = DataIn.GetUShort();
            for (int i = 0; i < n; i++) 
            {
                nTemp = DataIn.GetInt();               
                if (!m_listFramesHasOpen.Contains(nTemp))
                {
                    m_listFramesHasOpen.Add(nTemp);
                }
                else
                {
                    UnityEngine.Debug.LogError("GameMSG_C2S_ViewPhotoWallResult->DoDecode->m_listFramesHasOpen->value is already exist; value = " + nTemp);
                   continue;   
                }                
            }            
            
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_ViewPhotoWallResult();
        }
    }

    public class GameMSG_C2S_InformUploadPhotoResult : GameMsgBase
    {
        public bool m_bSuccess = false;
        public Int32 m_nStyleID = 0;
        public Int32 m_nPhotoFrameIndex = 0;

        public GameMSG_C2S_InformUploadPhotoResult()
            : base(GameMsgType.MSG_C2S_InformUploadPhotoResult)
        { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The bool comes first, then the style and frame index, matching the order in
            // GameMSG_S2C_SyncUploadPhoto.
            DataOut.PutBool(m_bSuccess);
            DataOut.PutInt(m_nStyleID);
            DataOut.PutInt(m_nPhotoFrameIndex);
            return true;
        }
    }
}
