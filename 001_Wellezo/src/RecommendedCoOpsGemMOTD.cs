/*
 * Extends the recommended co-ops MOTD with a gem reward. Start asks AllianceManager for
 * recommended alliances and initializes from the first one returned. The join button closes the
 * dialog, pays out the fixed drops of a loot table and joins the recommended alliance. A player
 * already in an alliance first picks between the current and the recommended one.
 */
using System.Linq;
using Legacy.Wellezo.Dravalin.GuildsModelV2;
using UnityEngine;
using Legacy.Wellezo.Dravalin.GuildsV2;
using Result = Legacy.Wellezo.Dravalin.GuildsV2.Result;
using System.Collections.Generic;

public class RecommendedCoOpsGemMOTD : RecommendedCoOpsMOTD
{
	public static string lootTableId = "MOTD_RecommendedCoOpsGem_Reward";

	public RecommendedCoOpsGemMOTD() : base ()
	{
	}

	public void grantMOTDReward()
	{
		// Missing tables or an empty drop list grant nothing.
		ProtoLootTable lootTable = SVProtoDatabase.GetDataByTypeAndId<ProtoLootTable>(RecommendedCoOpsGemMOTD.lootTableId);
		ProtoFixedLootInfo[] fixedLoot = null;
		if (lootTable != null)
		{
			fixedLoot = lootTable.fixedDrops;
		}
		if (fixedLoot != null)
		{
			Vector3 startPosition = UnityEngine.Vector3.one;
			foreach (ProtoFixedLootInfo p in fixedLoot)
			{
				UIHelper.DooberReward(p.item, p.amount, startPosition, 0, true, false, false, false, false, false, 0.5f, null);
				// Every drop animates as a reward, but only the hard currency is also reported to
				// economy and count tracking.
				if(p.item == GameProtoDatabase.GetHardCostCurrencyName())
				{
					StatManager.Instance.TrackEconomy(p.amount, GameProtoDatabase.GetHardCostCurrencyName(), "inflow", "game_grant", "recommendedMOTD","", "");
					StatManager.Instance.TrackCount("game_actions", GameProtoDatabase.GetHardCostCurrencyName(), "recommendedMOTD", p.amount);
				}
			}
		}
	}


	public override void Start()
	{
		if(!IsInitialized)
		{
			// Initialization and property notification happen only when the request succeeds with
			// at least one alliance; otherwise IsInitialized stays false.
			AllianceManager.RecommendedAlliances(5, delegate(bool result, List<AllianceInfo> alliances)
			{
				if (result && alliances.Count > 0)
				{
					_recommendedAlliance = alliances.First();
					Initialize();
					NotifyAllPropertiesChanged();
				}
			}, true);
			// The seen counter is raised on every Start while uninitialized, whether or not the
			// request above succeeds.
			int flag = InventoryHelper.GetFlag(AllianceManager.TimesSeenRecommendedCoopGemMOTD);
			InventoryHelper.SetFlag(AllianceManager.TimesSeenRecommendedCoopGemMOTD, InventoryHelper.GetFlag(AllianceManager.TimesSeenRecommendedCoopGemMOTD)+1);			
		}
	}

	public void OnJoinGemClubButton()
	{
		CloseMainDialog();
		// The reward is granted before any join attempt, so it is paid even if the join later
		// fails.
		grantMOTDReward();
		if (!IsPlayerAlliance)
		{
			if (AllianceManager.CurrentAlliance != null)
			{
				GameObject chooserDialog = SVUIManager.Instance.OpenDialogByName("AllianceV2ChooseCoop");
				AllianceV2ChooseCoop chooser = chooserDialog.GetComponent<AllianceV2ChooseCoop>();
				if (chooser == null)
				{
					return;
				}
				// Picking the current alliance only closes the chooser; picking the recommended
				// one leaves and joins it.
				chooser.Setup(new[] { AllianceManager.CurrentAlliance, this._recommendedAlliance}, returnCoop =>
				                                                   {
					SVUIManager.Instance.CloseDialog(chooserDialog, false);
					if (returnCoop.AllianceInfo == AllianceManager.CurrentAlliance)
						return;
					LeaveAndJoinNewAlliance(_recommendedAlliance);
				});
			}
			else
			{
				JoinAlliance(_recommendedAlliance);
			}
		}
		StatManager.Instance.TrackCount("hud_clicks", "motd", "motd_recommendedcoopsgem", "join", _recommendedAlliance.Id, 1);
	}

	public void JoinAlliance(AllianceInfo alliance)
	{
		AllianceManager.JoinAlliance(alliance, delegate(CallbackArgs<GuildMembersDataModel> result)
		                             {
			// Network failures end the callback without any retry or message.
			if (result.Result == Result.NetworkFail)
			{
				return;
			}
			switch (result.ResponseCodeAsEnum)
			{
			// A request to a closed guild is only pending, so no refresh follows.
			case ResultCode.REQUEST_JOIN_CLOSED_GUILD_SUCCEEDED:
				return;
			case ResultCode.REQUEST_JOIN_OPEN_GUILD_SUCCEEDED:
			case ResultCode.REQUEST_JOIN_INVITE_ACCEPTED:
			case ResultCode.SUCCESS:
				// On an actual join the next poll is forced, and after the refresh a coroutine on
				// the UI manager moves to chat.
				AllianceManager.forcePollRequest = true;
				AllianceManager.Refresh(res =>
				                        {
					SVUIManager.Instance.StartCoroutine(AllianceManager.DelayedGotoChat());
				});
				break;
			}
		});
	}
}
