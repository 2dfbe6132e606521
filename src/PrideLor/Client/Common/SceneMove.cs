namespace PrideLor.Client.Common
{
	/// <summary>
	/// None 0 through AmusementCommon 11; Max 12 is one past the last.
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
        TShowBar,
        AmusementCommon,
        Max
	}
}
