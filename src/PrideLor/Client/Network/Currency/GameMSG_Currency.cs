/*
 * Currency and recharge data passed between client and server. The server sends the allowed
 * currency types and whether the charging device is accepted; the client sends its device ID with
 * its currency list. A recharge record is parsed from a JSON string and encoded into an upload
 * message. CParserUploadRechargeInfo is filled by Parse and then written by
 * GameMsg_UploadChargeInfo.doEncode, which hands the whole body to it, so Parse must run before
 * the message is sent.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Network;

namespace PrideLor.Client.Network.Currency
{
	/// <summary>
	/// 允许的货币类型列表
	/// </summary>
	public class GameMsg_S2C_AllowCurrencyList : GameMsgBase
	{
		public List<byte> m_ListCurrency = new List<byte>();
		
		public GameMsg_S2C_AllowCurrencyList() : base(GameMsgType.MSG_S2C_AllowCurrencyList) {}
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
			// Entries are appended to the list created along with the object, and a count of 0
			// leaves it empty.
			ushort count = DataIn.GetUShort();
			for (int i = 0; i < count; ++i) {
				byte type = DataIn.GetByte();
				m_ListCurrency.Add(type);
			}
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_AllowCurrencyList();
		}
	}

	public class GameMsg_C2S_ClientDeviceInfo : GameMsgBase
	{		
		public string m_strDeviceId = string.Empty;//IMEI(IOS Identifier For Vendor)
		public List<byte>  m_ListCurrency = new List<byte>();
		
		public GameMsg_C2S_ClientDeviceInfo() : base(GameMsgType.MSG_C2S_ClientDeviceInfo) {}
	
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutString(m_strDeviceId);
			// The count goes out before the bytes so the reader knows how many follow. The cast
			// keeps only the low 16 bits, and the loop uses that same value, so the count and the
			// payload always agree.
			ushort nCount = (ushort)m_ListCurrency.Count;
			DataOut.PutUShort(nCount);
			for (int n = 0; n < nCount; ++n) {
				DataOut.PutByte(m_ListCurrency[n]);
			}
			return true;
		}
	}
	
	/// <summary>
	/// 设备是否合法
	/// </summary>
	public class GameMsg_S2C_ValidChargeDevice : GameMsgBase
	{		
		/// <summary>
		/// Stays true until a reply has been decoded.
		/// </summary>
		public bool m_RechargeBlacklist = true;
		
		public GameMsg_S2C_ValidChargeDevice() : base(GameMsgType.MSG_S2C_ValidChargeDevice) {}
		
		public override bool doDecode(NetReadBuffer DataIn)
		{			
			m_RechargeBlacklist = DataIn.GetBool();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ValidChargeDevice();
		}
	}
	/// <summary>
	/// 充值回调上传参数解析类
	/// </summary>
	public class CParserUploadRechargeInfo
	{
        public byte m_ChargeType = 0;//flag
        public byte m_nPhoneOS = 0;
        public string m_Puid = string.Empty;
        public uint m_RoleId = 0;//roleid
        public int m_Money = 0;//price
        public string m_OrderId = string.Empty;
		public CParserUploadRechargeInfo()
		{
			
		}
		/// <summary>
		/// A key missing from the object leaves its field unchanged. Text that does not parse to a
		/// JSON object is only logged and changes nothing.
		/// </summary>
		public void Parse(string str)
		{
            PrideLor.Client.Common.Json.JsonNode_Object json_obj = PrideLor.Client.Common.Json.Json.Parse(str) as PrideLor.Client.Common.Json.JsonNode_Object;
            if (json_obj != null)
            {                
                if (json_obj.ContainsKey("flag"))
                {
                    // When the text is not a valid byte, TryParse writes 0 into the field.
                    byte.TryParse((string)(json_obj["flag"] as PrideLor.Client.Common.Json.JsonNode_ValueString), out m_ChargeType);
                }
                if (json_obj.ContainsKey("puid"))
                {
                    m_Puid = (string)(json_obj["puid"] as PrideLor.Client.Common.Json.JsonNode_ValueString);
                }
                if (json_obj.ContainsKey("roleid"))
                {
                    uint.TryParse((string)(json_obj["roleid"] as PrideLor.Client.Common.Json.JsonNode_ValueString), out m_RoleId);
                }
                if (json_obj.ContainsKey("price"))
                {
                    float fTemp = 0f;
                    // The price text is read as a float, scaled by 100 and rounded to nearest by
                    // Convert.ToInt32. For example, "12.5" becomes 1250, and an unparsable price
                    // becomes 0.
                    float.TryParse((string)(json_obj["price"] as PrideLor.Client.Common.Json.JsonNode_ValueString), out fTemp);
                    m_Money = System.Convert.ToInt32(fTemp*100);
                }
                if (json_obj.ContainsKey("order"))
                {
                    m_OrderId = (string)(json_obj["order"] as PrideLor.Client.Common.Json.JsonNode_ValueString);
                }
            }
            else
            {
                UnityEngine.Debug.Log("CParserUploadRechargeInfo parse error,it's invalid json data!");
            }			
		}
		/// <summary>
		/// Parse never sets m_nPhoneOS, so it goes out as 0 unless a caller assigns it. The order
		/// written here is the wire layout.
		/// </summary>
		public void doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte(m_ChargeType);
            DataOut.PutByte(m_nPhoneOS);
            DataOut.PutString(m_Puid);
            DataOut.PutUInt(m_RoleId);			
			DataOut.PutInt(m_Money);
            DataOut.PutString(m_OrderId);
		}
	}
	public class GameMsg_UploadChargeInfo : GameMsgBase
	{		
		public CParserUploadRechargeInfo m_UploadRechargeInfo = new CParserUploadRechargeInfo();
		public GameMsg_UploadChargeInfo() : base(GameMsgType.MSG_C2S_UploadChargeInfo) {}
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The message body is exactly the parser's encoding, with nothing added before or
            // after it.
            m_UploadRechargeInfo.doEncode(DataOut);
            return true;
        }
    }
}
