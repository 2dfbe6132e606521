/// <summary>
/// The amusement park's devices, one a scene item (a SceneItem's DeviceID is its byte).
/// </summary>
public enum AmusementDevice : byte
{
    QianShuiTing,
    XiaoHuoChe,
    MuMa,
    QiuQian,
    XuanZhuanYi,
    DaBaiChui,
    TuiQiuQian,
}
