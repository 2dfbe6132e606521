namespace PrideLor.Client.Common
{
	/// <summary>
	/// None 0 through Yard 9; Max 10 is one past the last.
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
        Yard,
        Max
	}
}
