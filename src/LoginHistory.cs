/// <summary>
/// The last account and icon that logged in, kept in a save file.
/// </summary>
public class LoginHistory
{
    /// <summary>
    /// Public, so LitJson reads and writes them; the save file holds only these two values.
    /// </summary>
    public string Account;
    public string Icon;

    private static LoginHistory instance;

    public static LoginHistory Instance()
    {
        if (instance == null)
        {
            // Read once, on the first call; false keeps a missing file quiet, and a blank history
            // stands in until a setter saves it.
            instance = GameSaveLoadMng.loadStringFromFile<LoginHistory>("LoginHistory", false);
            if (instance == null)
            {
                instance = new LoginHistory();
            }
        }
        return instance;
    }

    public string GetInfo()
    {
        return Account;
    }

    public string GetIcon()
    {
        return Icon;
    }

    public void SetInfo(string account)
    {
        Account = account;
        // Each setter saves both fields, so the other one keeps its stored value.
        Save();
    }

    public void SetIconInfo(string icon)
    {
        Icon = icon;
        Save();
    }

    private void Save()
    {
        GameSaveLoadMng.saveStringToFile(LitJson.JsonMapper.ToJson(this), "LoginHistory");
    }
}
