using UnityEngine;

namespace Game.Waterfall
{
	/// <summary>The waterfall mini-game: here only whether its lava rocks may be shown as rewards.</summary>
	public class WaterfallManager : MonoBehaviour
	{
		public static WaterfallManager Instance { get; private set; }

		private void Awake()
		{
			Instance = this;
		}

		/// <summary>Lava rocks are shown once the waterfall is unlocked for the player.</summary>
		public bool CanShowLavaRock
		{
			get
			{
				ProtoSetting setting = SVProtoDatabase.GetSetting("WaterfallUnlockExpression");
				return setting != null && setting.expressionValue != null && setting.expressionValue.EvaluateOrDefault(false);
			}
		}
	}
}
