/// <summary>
/// An item (GameInfo.ItemConfig): 1 is gold, 2 diamonds.
/// </summary>
public class ItemConfig
{
    public string Name;
    public string Image;
    public string ImageWithFrame;
}
