/// <summary>
/// One possible draw of a treasure: the drawn id and its weight.
/// </summary>
public class TreasurePlan
{
    public int ID;
    public int Weight;
}
