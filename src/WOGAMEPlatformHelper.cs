/// <summary>
/// WOGAME adapter with a user center and no binding. Its Login skips the SDK and calls LoginGame
/// with empty strings.
/// </summary>
public class WOGAMEPlatformHelper : PlatformHelper
{
    public override bool NeedCenter
    {
        get { return true; }
    }

    public override bool NeedBind
    {
        get { return false; }
    }

    public override void Login()
    {
        StateAccount.instance.LoginGame(string.Empty, string.Empty, string.Empty);
    }
 
}
