/*
 * Abstract scene type whose subclasses must handle a player entering, given that player's wedding
 * room record and player object.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Scene;
using PrideLor.Client.Logic.Room;
using static PrideLor.Client.Data.StaticData;

public abstract class IWeddingOutScene : PrideLor.Client.Logic.IScenceType
{
	public abstract void NewPlayerEnter(PrideLor.Client.Network.Wedding.WeddingRoomPlayer playerData, PlayerBase player);
}
