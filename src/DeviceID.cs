/// <summary>
/// The devices the amusement room screen treats apart: the merry-go-round (AmusementDevice.MuMa)
/// and the egg, which follows the devices AmusementDevice names.
/// </summary>
public enum DeviceID : byte
{
    MerryGoRound = AmusementDevice.MuMa,
    Egg = AmusementDevice.TuiQiuQian + 1,
}
