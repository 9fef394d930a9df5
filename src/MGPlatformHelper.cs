/// <summary>
/// The MG channel: the SDK's login, logout and user centre as PlatformHelper does them.
/// </summary>
public class MGPlatformHelper : PlatformHelper
{
}
