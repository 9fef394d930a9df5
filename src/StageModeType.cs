/// <summary>
/// The mode of the stage the player enters.
/// </summary>
public enum StageModeType
{
    None,
    Finite
}
