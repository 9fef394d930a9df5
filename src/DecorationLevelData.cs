/// <summary>
/// A decoration's values at one level.
/// </summary>
public class DecorationLevelData
{
    /// <summary>
    /// Price of the next level.
    /// </summary>
    public int price;
    public int needFragment;
    public int attributeID1;
    public int attributeID2;
    public float attributeAddtion1;
    public float attributeAddtion2;
}
