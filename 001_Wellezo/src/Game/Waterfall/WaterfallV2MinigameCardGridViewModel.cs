using System.Collections.Generic;
using System.Linq;

namespace Game.Waterfall
{
	/// <summary>The main screen's minigame cards: the waterfall's minigames the player can play now.</summary>
	public class WaterfallV2MinigameCardGridViewModel : ViewModelBase
	{
		/// <summary>The minigames unlocked at the player's level whose requirements hold.</summary>
		public List<ProtoWaterfallMiniGame> ActiveMinigames
		{
			get
			{
				ProtoWaterfall data = WaterfallManager.Instance == null ? null : WaterfallManager.Instance.WaterfallData;
				if (data == null || data.miniGameData == null)
				{
					return new List<ProtoWaterfallMiniGame>();
				}
				return data.miniGameData.Values.Where(m => SVLevelManager.Instance.Level >= m.lvlUnlock && m.requirements.EvaluateOrDefault(true)).ToList();
			}
		}

		public int activeMinigameCount
		{
			get { return ActiveMinigames.Count; }
		}
	}
}
