/// <summary>
/// Kinds of coin; GetCoin takes one but counts every kind alike.
/// </summary>
public enum CoinType
{
    GreenSmallCoin
}
