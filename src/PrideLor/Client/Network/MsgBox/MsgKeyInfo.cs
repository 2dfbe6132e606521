/*
 * Holds the key fields of one message-box entry.
 */
using PrideLor.Client.Data;

namespace PrideLor.Client.Network.MsgBox
{
    public class MsgKeyInfo
    {
        public	uint	m_nID;
        public  byte	m_nType;
        public  byte	m_nGroupID;
	    public	uint 	m_nTimeTicks;
	    public	bool 	m_hasRead;

	    public MsgKeyInfo()
	    {
	    }

	    /// <summary>
	    /// Reads a uint ID, uint time, byte group, byte type and a bool read flag. This wire order
	    /// differs from the field declaration order, so follow the method when changing it.
	    /// </summary>
	    public bool doDecode(NetReadBuffer DataIn)
	    {
		    m_nID	    = DataIn.GetUInt();
            m_nTimeTicks = DataIn.GetUInt();
            m_nGroupID = DataIn.GetByte();
		    m_nType	    = DataIn.GetByte();
		    m_hasRead	= DataIn.GetBool();	
		    return true;
	    }

    };
}
