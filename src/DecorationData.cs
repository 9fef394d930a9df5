/// <summary>
/// A decoration (GameInfo.decorationConfig, keyed by its id).
/// </summary>
public class DecorationData
{
    public int id;
    public int quality;
    public int fragmentNum;
    public int maxLvEffectID;
    public int maxLvAddtion;
    public string desciption1;
    public string desciption2;
    public string fullMaxDescription;
    public string effectCondition;
    public bool isAwesome;
}
