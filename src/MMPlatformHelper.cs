public class MMPlatformHelper : PlatformHelper
{
    public override bool NeedCenter
    {
        get { return true; }
    }

    public override void LoginFinish(string session)
    {
        StateAccount.instance.LoginGame(string.Empty, string.Empty, session);
    }

    public override bool NeedBind
    {
        get { return false; }
    }
    
}
