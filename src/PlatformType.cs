/// <summary>
/// The channel the game is built for; PlatformFactory picks the platform helper by it.
/// </summary>
public enum PlatformType
{
    None,
    zy,
    eg,
    wg,
    mg,
    baidu,
    tencent,
    mm,
    mgd,
    wogame,
    yj,
    ShouGui,
}
