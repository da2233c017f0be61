/*
 * Checks that the shipped game-data file is byte for byte what the serializer writes from its
 * source; GAME_DATA_WRITE set to 1 rewrites the file first.
 */
using System;
using System.IO;
using Xunit;

namespace Game.Tests
{
	public class GameDataTests
	{
		const string ShippedFile = "001_Wellezo/Data/GameData/ProtoDatabase.bytes";

		[Fact]
		public void ShippedGameDataIsItsSourceAsTheSerializerWritesIt()
		{
			byte[] written = ShippedGameData.Write(ShippedGameData.Source());
			string file = ShippedGameData.RepositoryFile(ShippedFile);
			if (Environment.GetEnvironmentVariable("GAME_DATA_WRITE") == "1")
			{
				File.WriteAllBytes(file, written);
			}
			Assert.Equal(written, File.ReadAllBytes(file));
		}
	}
}
