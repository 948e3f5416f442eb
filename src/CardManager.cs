using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Deals the deck and turns up the cards of the stock.
/// </summary>
public class CardManager : SingletonMonoBehaviour<CardManager>
{
    // The first 28 cards of a deal lie in the seven tableau piles; the rest make the stock.
    private const int TABLEAU_CARD_COUNT = 28;

    public UILabel _stockLabel = null;
    public UILabel _appearLabel = null;

    private List<CCard> _stock = new List<CCard>();
    private List<CCard> _appearCards = new List<CCard>();

    private void Start()
    {
        ReStart();
    }

    /// <summary>
    /// Deals a new shuffled deck for the current game kind and sends it to the database.
    /// </summary>
    public void ReStart()
    {
        List<int> cardIds = new List<int>(52);
        for (int i = 0; i < 52; ++i)
            cardIds.Add(i);

        List<CCard> deck = new List<CCard>(52);
        for (int i = 0; i < 52; ++i)
        {
            int pick = UnityEngine.Random.Range(0, cardIds.Count);
            deck.Add(new CCard(i, cardIds[pick]));
            cardIds.RemoveAt(pick);
        }

        SingletonMonoBehaviour<StageManager>.Instance.InitStage();

        _stock = deck.GetRange(TABLEAU_CARD_COUNT, deck.Count - TABLEAU_CARD_COUNT);
        _appearCards.Clear();
        RefreshLabel();

        SingletonMonoBehaviour<FireBaseDatabaseManager>.Instance.SetDeckData(string.Join(",", deck));
    }

    /// <summary>
    /// Turns up the next card (ONE) or three (THREE); an empty stock takes the turned-up cards back
    /// in deal order.
    /// </summary>
    public void ResetAppearCard(bool value)
    {
        if (_stock.Count == 0)
        {
            _appearCards.Sort(new CompareAppearCardIndex());
            _stock.AddRange(_appearCards);
            _appearCards.Clear();
        }
        else
        {
            int count = Math.Min(DrawCount(), _stock.Count);
            _appearCards.AddRange(_stock.GetRange(0, count));
            _stock.RemoveRange(0, count);
        }
        RefreshLabel();
    }

    private int DrawCount()
    {
        return SingletonMonoBehaviour<StageManager>.Instance._gameKind == GAME_KIND.ONE ? 1 : 3;
    }

    // The stock shows how many cards it holds; the turned-up pile shows its top cards.
    private void RefreshLabel()
    {
        int shown = Math.Min(DrawCount(), _appearCards.Count);
        _stockLabel.text = _stock.Count.ToString();
        _appearLabel.text = string.Join(" ", _appearCards.GetRange(_appearCards.Count - shown, shown));
    }
}
