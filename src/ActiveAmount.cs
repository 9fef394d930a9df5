/// <summary>
/// The seven activity amounts a player can reach; the value is the amount itself.
/// </summary>
public enum ActiveAmount
{
    Amount20 = 20,
    Amount40 = 40,
    Amount60 = 60,
    Amount80 = 80,
    Amount100 = 100,
    Amount120 = 120,
    Amount150 = 150
}
