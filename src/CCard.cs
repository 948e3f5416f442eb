/// <summary>
/// A card of the dealt deck; _index is its place in the deal.
/// </summary>
public class CCard
{
    private static readonly string[] _suits = { "S", "H", "D", "C" };
    private static readonly string[] _numbers = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };

    public int _index { get; private set; }
    // 0 to 51: suit * 13 + number.
    public int _cardId { get; private set; }

    public CCard(int index, int cardId)
    {
        _index = index;
        _cardId = cardId;
    }

    public override string ToString()
    {
        return _numbers[_cardId % 13] + _suits[_cardId / 13];
    }
}
