/*
 * Byte-sized grades from D 1 up to SS 6, with None 0 and Max 7.
 */
namespace PrideLor.Client.Common
{
	public enum RoomDanceGrade : byte
	{
		None,
		D,
		C,
		B,
		A,
		S,
		SS,
		Max
	};
}
