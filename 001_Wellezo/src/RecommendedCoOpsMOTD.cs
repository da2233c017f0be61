using Legacy.Wellezo.Dravalin.GuildsV2;

/// <summary>
/// The message-of-the-day card that recommends a co-op to the player: it asks for the best
/// recommended club when it starts and shows it once one is found.
/// </summary>
public class RecommendedCoOpsMOTD : ViewModelBase, IMotdData
{
	protected AllianceInfo _recommendedAlliance;

	public ProtoMotd MotdData { get; set; }
	public MotdMainDialog MotdMainDialog { get; set; }

	/// <summary>Whether a recommended club was found and shown.</summary>
	public bool IsInitialized { get; private set; }

	public virtual void Start()
	{
		if (!IsInitialized)
		{
			AllianceManager.RecommendedAlliances(1, delegate (bool result, System.Collections.Generic.List<AllianceInfo> alliances)
			{
				if (result && alliances.Count > 0)
				{
					_recommendedAlliance = alliances[0];
					Initialize();
				}
			}, true);
		}
	}

	/// <summary>Shows the recommended club.</summary>
	public void Initialize()
	{
		IsInitialized = true;
		Initialize(null, _recommendedAlliance);
	}

	/// <summary>Whether the recommended club is the one the player is already in.</summary>
	public bool IsPlayerAlliance
	{
		get { return _recommendedAlliance != null && AllianceManager.CurrentAlliance != null && _recommendedAlliance.Id == AllianceManager.CurrentAlliance.Id; }
	}

	/// <summary>Closes the message-of-the-day dialog the card is shown in.</summary>
	public void CloseMainDialog()
	{
		if (MotdMainDialog != null)
		{
			SVUIManager.Instance.CloseDialog(MotdMainDialog.gameObject, false);
		}
	}

	/// <summary>Leaves the player's club, then joins the other one.</summary>
	public void LeaveAndJoinNewAlliance(AllianceInfo alliance)
	{
		AllianceManager.CurrentAlliance.Leave(delegate (CallbackArgs result)
		{
			if (result.Result == Result.Success)
			{
				AllianceManager.JoinAlliance(alliance, null);
			}
		});
	}
}
