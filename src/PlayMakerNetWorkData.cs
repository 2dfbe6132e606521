/*
 * A network payload component that holds the scene location, room ID, receiver type, a specific
 * receiver ID and an FSM event description. DoEncode serializes them in that order.
 */
using System;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Loader;
using System.Xml.Serialization;
using UnityEngine;

public class PlayMakerNetWorkData : NetMonoBehaviour
{
    /// <summary>
    /// The numeric values matter because DoEncode sends the receiver type as a single byte.
    /// </summary>
    public enum ReceiverType
    {
        None = 0,
        All = 1,
        Lover = 2,
        SpecificConsignee = 3
    }
    ///接收类型
    public ReceiverType m_ReceiverType = ReceiverType.All;

    ///FSM数据
    public PlayMakerFSMInfo m_PlayMakerData = new PlayMakerFSMInfo(0,string.Empty);

    ///房间ID
    private SenceLocationType m_locationType = new SenceLocationType();
    private Int32 m_Room_ID;
    private UInt32 m_Specific_ID;

    public Int32 Room_id 
    {
        get { return m_Room_ID; } 
        set { m_Room_ID = value; }
    }

    public UInt32 Specific_id
    {
        get { return m_Specific_ID; }
        set { m_Specific_ID = value; }
    }

    public SenceLocationType LocationType
    {
        get { return m_locationType; }
        set { m_locationType = value; }
    }

    //打包数据
    public virtual void DoEncode(NetWriteBuffer DataOut)
    {
        // The location type and the receiver type are each cast to one byte, so values above 255
        // would be truncated.
        DataOut.PutByte((Byte)this.m_locationType);
        DataOut.PutInt(m_Room_ID);
        DataOut.PutByte((Byte)this.m_ReceiverType);
        DataOut.PutUInt(m_Specific_ID);
        m_PlayMakerData.DoEncode(DataOut);
    }
}
