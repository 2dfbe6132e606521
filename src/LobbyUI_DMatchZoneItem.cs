using UnityEngine;

/// <summary>
/// 灯谜房间区域
/// </summary>
public class LobbyUI_DMatchZoneItem : MonoBehaviour {

	[SerializeField]
	private UILabel m_LabelZoneName; //区域名称
	private LobbyUI_DMatchApply m_MatchApply;
	private byte m_nCurZoneID;
	private string m_strCurZoneName = string.Empty;

	public byte ZoneID
	{
		get { return m_nCurZoneID; }
	}

	public string ZoneName
	{
		get { return m_strCurZoneName; }
	}

	// Use this for initialization
	void Start ()
	{
		GlobalFunc.SetFont(this.gameObject);
	}

	/// <summary>
	/// 设置区域编号
	/// </summary>
	/// <param name="zoneID"></param>
	public void SetZone(byte zoneID,string zoneName)
	{
		this.m_nCurZoneID = zoneID;
		this.m_strCurZoneName = zoneName;
		this.m_LabelZoneName.text = zoneName;
	}

	/// <summary>
	/// 设置区域组
	/// </summary>
	/// <param name="apply"></param>
	public void SetMatchApply(LobbyUI_DMatchApply apply)
	{
		this.m_MatchApply = apply;
	}

	/// <summary>
	/// 区域选择按钮
	/// </summary>
	private void OnChangeClickEvent()
	{
		if (this.m_MatchApply != null)
			this.m_MatchApply.ChooseZone(this.m_nCurZoneID, this.m_strCurZoneName);
	}
}
