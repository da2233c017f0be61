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
