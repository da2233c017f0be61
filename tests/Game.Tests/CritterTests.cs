/*
 * Boots the game, feeds a meadow habitat six times and checks which critters each feed yields, the
 * level rising after the fourth feed and the bunnies landing in the currency inventory. It then
 * builds a collection card from the owl's model and a drop cell from that card, and checks the
 * icons they show.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CritterTests : EngineTest
	{
		[Fact]
		public void Critters()
		{
			Boot();
			var habitat = new CritterHabitat(SVProtoDatabase.GetDataByTypeAndId<ProtoCritterHabitat>("habitat_meadow"));
			Assert.Equal(1, habitat.Level);
			Assert.Equal(new[] { "critter_bunny", "critter_bunny", "critter_fox", "critter_bunny" }, new[] { habitat.Feed(), habitat.Feed(), habitat.Feed(), habitat.Feed() });
			Assert.Equal(2, habitat.Level);
			Assert.Equal(new[] { "critter_fox", "critter_owl" }, new[] { habitat.Feed(), habitat.Feed() });
			// Three of the six feeds above returned a bunny, so each bunny fed is counted once in
			// the inventory.
			Assert.Equal(3, InventoryHelper.Currency.GetCount("critter_bunny"));

			var card = new GameObject("CritterCard").AddComponent<CritterCollectionCard>();
			card.Initialize(null, new CritterCollectionCellModel(SVProtoDatabase.GetDataByTypeAndId<ProtoCritter>("critter_owl"), habitat, true));
			Assert.Equal("icon_owl", card.icon);
			Assert.Equal(1, card.collected);
			Assert.Equal(new[] { "icon_owl", "icon_bunny", "icon_fox" }, card.dropIcons);
			var drop = new GameObject("Drop").AddComponent<CritterDropCell>();
			drop.Initialize(card, card.dropIcons[1]);
			Assert.Equal("icon_bunny", drop.Icon);
			Assert.Same(card, drop.dialog);
		}
	}
}
