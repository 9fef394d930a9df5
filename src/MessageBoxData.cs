/// <summary>
/// What a message box shows: its text, and one button (Single) or two.
/// </summary>
public class MessageBoxData
{
    public string body;
    public bool Single;

    public MessageBoxData()
    {
    }

    public MessageBoxData(string body, bool single)
    {
        this.body = body;
        Single = single;
    }
}
