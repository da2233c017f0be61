/*
 * Holds one alliance member's cruise ship orders and quests by player id. It sums their happiness
 * and looks up the member's info and completed-order count from AllianceManager.
 */
using Legacy.Wellezo.Dravalin.MarketV2Entity;
using System.Collections.Generic;

public class CruiseShipActiveMemberModel
{
	public readonly string Id;

	public List<MarketV2EntityCruiseShipOrder> Orders = new List<MarketV2EntityCruiseShipOrder>();
	public List<MarketV2EntityCruiseShipQuest> Quests = new List<MarketV2EntityCruiseShipQuest>();

	public CruiseShipActiveMemberModel(string id)
	{
		Id = id;
	}

	public AllianceMemberInfo Member
	{
		get 
		{
			if (AllianceManager.CurrentAlliance != null)
			{
				return AllianceManager.CurrentAlliance.GetMemberByPid(Id);
			}
			return null;
		}
	}

	public int CurrentHappiness
	{
		get
		{
			int count = 0;

			// Adds up HappinessAmount across both lists, so two empty lists give 0.
			foreach (var o in Orders)
			{
				count += o.HappinessAmount;
			}

			foreach (var q in Quests)
			{
				count += q.HappinessAmount;
			}

			return count;
		}
	}

	public int OrdersCompleted
	{
		get
		{
			// The local player's count comes from AllianceManager's own tally, not from the
			// alliance member entry.
			if (Id == SVGameManager.PlayerIDString)
			{
				return AllianceManager.CruiseOrdersCompleted;
			}
			else if (Member != null)
			{
				return Member.Orders;
			}
			return 0;
		}
	}
}
