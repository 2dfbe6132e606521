/*
 * Option button that reports its inspector-set StarShowOptionType as a byte.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class StarShowMomentOptionItem : GlobOptionItemBase 
{
	#region inspector field
	[SerializeField]
	private StarShowOptionType m_Type;
	#endregion

	public override byte OptionType {
		get {
			return (byte)m_Type;
		}
	}
}
