/*
 * Byte-sized member ranks, JuniorMem 0 through Leader 4.
 */
namespace PrideLor.Client.Common
{
	public enum PositionLev : byte
	{
		JuniorMem,
		SeniorMem,
		Operater,
		ViceLeader,
		Leader
	};
}
