using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Draws cards from the game data's decks of cards by chance: each card's chance of the total of
/// the cards whose filter holds.
/// </summary>
public class DecksOfCardsManager : MonoBehaviour
{
	public static DecksOfCardsManager Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	private readonly Dictionary<string, int> _nextCard = new Dictionary<string, int>();

	/// <summary>
	/// The deck's next card in order, going round, or a card drawn by chance when random; peeking
	/// leaves the next card where it is. Null for a deck without cards.
	/// </summary>
	public ProtoRandomCard GetNextRoll(string deckId, bool random, bool peek)
	{
		if (random)
		{
			return GetCardByRandomChance(deckId);
		}
		List<ProtoRandomCard> cards = Cards(deckId);
		if (cards.Count == 0)
		{
			return null;
		}
		int next;
		_nextCard.TryGetValue(deckId, out next);
		if (!peek)
		{
			_nextCard[deckId] = next + 1;
		}
		return cards[next % cards.Count];
	}

	private static List<ProtoRandomCard> Cards(string deckId)
	{
		ProtoDeckOfCards deck = SVProtoDatabase.GetDataByTypeAndId<ProtoDeckOfCards>(deckId);
		return deck == null ? new List<ProtoRandomCard>() : deck.cards.Where(c => c.filterExpression.EvaluateOrDefault(true)).ToList();
	}

	/// <summary>A card drawn by the cards' chances, or null for a deck without cards.</summary>
	public ProtoRandomCard GetCardByRandomChance(string deckId)
	{
		List<ProtoRandomCard> cards = Cards(deckId);
		float roll = Random.Range(0f, cards.Sum(c => c.chance));
		foreach (ProtoRandomCard card in cards)
		{
			roll -= card.chance;
			if (roll < 0f)
			{
				return card;
			}
		}
		return cards.LastOrDefault(c => c.chance > 0f);
	}
}
