using PrideLor.Client.Common;
using PrideLor.Client.Network.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Scene;
using PrideLor.Client.Data.Common;
using PrideLor.Client.Logic.Common;
using PrideLor.Client.Data.Map;
using PrideLor.Client.Data.Scene;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Data.StaticData;
using PrideLor.Client.Stage;

/// <summary>
/// Wedding scene type that reacts when a new wedding room player enters the scene.
/// </summary>
public abstract class IWeddingOutScene : PrideLor.Client.Logic.IScenceType
{
	public abstract void NewPlayerEnter(PrideLor.Client.Network.Wedding.WeddingRoomPlayer playerData, PlayerBase player);
}
