using FeatureTOS;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TutorialTests : EngineTest
	{
		[Fact]
		public void TheTermsQuestWaitsForTheTermsDialogOnceAndRemovesTheTutorialsObject()
		{
			Boot();
			var hut = new GameObject("__STP::Hut");
			FTUEManager.objectThatSpawned = hut.name;
			SVQuestManager.Instance.StartQuest(SVQuestManager.Instance.GetQuest("quest_tos"), false);
			EngineLoop.RunFrames(3);

			var dialog = SVUIManager.Instance.GetOpenDialogByType<TOSFirstTimeDialog>();
			Assert.NotNull(dialog);
			Assert.True(FTUEManager.IsFTUEActive());
			Assert.True(hut != null);

			dialog.GetComponent<SVDialog>().CloseDialog();
			EngineLoop.RunFrames(3);
			Assert.True(SVQuestManager.isQuestCompleted("quest_tos"));
			Assert.False(FTUEManager.IsFTUEActive());
			Assert.True(hut == null);
			Assert.Equal("Hut", FTUEManager.objectThatSpawned);

			EngineLoop.Reset();
			TOSDialog.highestAckedVersion = 0;
			Boot();
			SVQuestManager.Instance.ResetQuest("quest_tos");
			SVQuestManager.Instance.StartQuest(SVQuestManager.Instance.GetQuest("quest_tos"), false);
			EngineLoop.RunFrames(3);
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<TOSFirstTimeDialog>());
			Assert.True(SVQuestManager.isQuestCompleted("quest_tos"));
		}
	}
}
