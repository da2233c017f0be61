using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class NetworkTests : EngineTest
	{
		[Fact]
		public void ACurrencyTransactionIsWrittenToItsFileAndUploadedToStorageAfterASave()
		{
			SVGameManager game = Boot();
			Assert.NotNull(game.GetComponent<CurrencyTransactionsBlobManager>());
			game.Server.Online = false;
			CurrencyTransactionsBlobManager.AddCurrencyTransaction("quest", "coins", 50, "quest_welcome");
			EngineLoop.RunFrames(35);

			var file = new SVBlobIO("currency_transaction", false);
			file.ReadContentsFromLocalStorageImmediate(true);
			Assert.StartsWith("[\"reason:quest;currency:coins;amount:50;", file.Contents);
			Assert.Contains("itemDescription:quest_welcome;total:250;", file.Contents);
			Assert.Null(game.Server.Storage.Get(SVGameManager.PlayerIDString, "currency_log"));

			SVGameManager.RequestSaveUserBlob();
			EngineLoop.RunFrames(3);
			Assert.Null(game.Server.Storage.Get(SVGameManager.PlayerIDString, "currency_log"));
			game.Server.Online = true;
			SVGameManager.RequestSaveUserBlob();
			EngineLoop.RunFrames(3);
			Assert.StartsWith("\"reason:quest;currency:coins;amount:50;", game.Server.Storage.Get(SVGameManager.PlayerIDString, "currency_log"));
			Assert.NotNull(game.Server.Storage.Get(SVGameManager.PlayerIDString, SVGameManager.UserBlobFileName));
			file.ReadContentsFromLocalStorageImmediate(true);
			Assert.Equal("[]", file.Contents);
		}
	}
}
