/*
 * Carries a tips string and a countdown time as extra parameters; both are auto-properties that
 * start as null and zero.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.MediaPlayer;

namespace PrideLor.Client.Logic
{
	/// <summary>
	/// 附加参数
	/// </summary>
	public class ThemeRoomSwitchParam
	{
		public ThemeRoomSwitchParam()
		{
		}
		
		public string Tips
		{
			get;
			set;
		}
		
		public int CountdownTime
		{
			get;
			set;
		}
	}
}
