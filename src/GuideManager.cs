/// <summary>
/// The player guide's steps.
/// </summary>
public class GuideManager
{
    public enum GuideType
    {
        StartFiniteGame,
    }
}
