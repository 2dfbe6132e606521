namespace PrideLor.Client.Common
{
	/// <summary>
	/// None 0 through Fairyland 8; Max 9 is one past the last.
	/// </summary>
	public enum SceneMove
	{
		None,
		WeddingOut,
		Amusement,
		CeremonyOut,
		BigMama,
		TShowBackroom,
		CommonRoom,
        MagicClamp,
        Fairyland,
        Max
	}
}
