/*
 * Extends the cruise-ship entity with quest data: tasks with amounts, a duration, a buy-through
 * cost and a level unlock. Loading runs the base load first and keeps only tasks whose id resolves
 * in SVProtoDatabase. Kept tasks are added in the same order to three lists, and _taskDict maps
 * the same ids to their amounts. IsValid and IsClaimed both require the parent item to still hold
 * this instance, the cruise id to match CruiseShipManager's current cruise, and the entity to be
 * unexpired. Rewards turns the base reward amounts into ItemReward objects on first access.
 */
using System;
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.MarketV2Model;
using Wellezo;
using Wellezo.Game.SocialVillage;
using Game.Waterfall;
using Wellezo.Core.JsonSerializer;

namespace Legacy.Wellezo.Dravalin.MarketV2Entity
{
	public class MarketV2EntityCruiseShipQuest : MarketV2EntityCruiseShipBase 
	{
		#region consts
		public const string QUEST_TASKS_KEY = "tasks";
		#endregion consts

		#region fields
		/// <summary>
		/// -1 means the quest has no expiry; DoesQuestExpire tests for it, and a load without
		/// "questDuration" keeps the current value.
		/// </summary>
		int _questDuration = -1;
		int _questBuythroughCost;
		int _questLevelUnlock;
		
		/// <summary>
		/// This list, _questTaskIds and _questTasksAmount share one index per kept task.
		/// </summary>
		List<ProtoDynamicQuestTask> _questTasks = new List<ProtoDynamicQuestTask>(0);
		List<string> _questTaskIds = new List<string>(0);
		List<int> _questTasksAmount = new List<int>(0);
		Dictionary<string, object> _taskDict = new Dictionary<string, object>(0);
		List<ItemReward> _rewards;
		#endregion fields

		#region ctor
		public MarketV2EntityCruiseShipQuest(MarketDataModel parentItem): base (parentItem)
		{
		}
		public MarketV2EntityCruiseShipQuest() 
		{
		}
		#endregion ctor

		#region methods
		public override bool IsValid()
		{
			// Checked in order: parent holds this instance, item ACTIVE, cruise matches current
			// cruise, not expired. Any failure yields false.
			if (_parentItem.State == null ||
				_parentItem.GetEntity<MarketV2EntityCruiseShipQuest>() != this)
			{
				return false;
			}
			
			if (_parentItem.State != MarketV2ItemState.ACTIVE)
			{
				return false;
			}
			
			if (CruiseShipManager.Instance == null ||
				CruiseShipManager.Instance.MyContext == null ||
				CruiseShipManager.Instance.MyContext.CurrentCruise == null ||
				_cruiseId != CruiseShipManager.Instance.MyContext.CurrentCruise.Id)
			{
				return false;
			}

			if (IsExpired())
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Claimed means the item is CLOSED or CANCELLED while still belonging to the current
		/// cruise and not expired; an ACTIVE item is never claimed.
		/// </summary>
		public override bool IsClaimed()
		{
			if (_parentItem == null)
			{
				return false;
			}

			if (_parentItem.State == null ||
				_parentItem.GetEntity<MarketV2EntityCruiseShipQuest>() != this)
			{
				return false;
			}

			if (CruiseShipManager.Instance == null ||
				CruiseShipManager.Instance.MyContext == null ||
				CruiseShipManager.Instance.MyContext.CurrentCruise == null ||
				_cruiseId != CruiseShipManager.Instance.MyContext.CurrentCruise.Id)
			{
				return false;
			}

			if (IsExpired())
			{
				return false;
			}

			return _parentItem.State == MarketV2ItemState.CLOSED || _parentItem.State == MarketV2ItemState.CANCELLED;
		}
		#endregion
		#region properties
		public List<string> QuestTaskIds
		{
			get { return _questTaskIds; }
		}

		public List<ProtoDynamicQuestTask> QuestTasks
		{
			get
			{
				return _questTasks;
			}
		}

		public List<int> QuestTasksAmount
		{
			get
			{
				return _questTasksAmount;
			}
		}
		
		public List<string> QuestTaskIcons
		{
			get
			{
				// Rebuilt on every get, one genericIcon per kept task, in task order.
				List<string> iconsDict = new List<string>(0);
				for (int i = 0; i < _questTasks.Count; i++)
				{
					iconsDict.Add(_questTasks[i].genericIcon);
				}
				return iconsDict;
			}
		}

		public List<string> QuestTasksLocalized
		{
			get
			{
				List<string> tasksDict = new List<string>(0);
				for (int i = 0; i < _questTasks.Count; i++)
				{
					// Each description is localized with the "_Visitor_UI" suffix.
					tasksDict.Add(DynamicQuestHelpers.GetLocalizedDescriptionForTask(_questTasks[i], "_Visitor_UI"));
				}
				return tasksDict;
			}
		}
		
		public bool DoesQuestExpire
		{
			get
			{
				return _questDuration != -1;
			}
		}
		public int QuestDuration
		{
			get
			{
				return _questDuration;
			}
		}

		public int QuestBuythroughCost
		{
			get
			{
				return _questBuythroughCost;
			}
		}

		public int QuestLevelUnlock
		{
			get
			{
				return _questLevelUnlock;
			}
		}

		public Dictionary<string, object> QuestTasksDic
		{
			get
			{
				return _taskDict;
			}
		}
		
		public long QuestExpireTime
		{
			get
			{
				// BuyTime plus duration: BuyTime 5000 and duration 3600 give 8600. With the
				// no-expiry value -1 this yields BuyTime - 1, so check DoesQuestExpire first.
				return (long)this._parentItem.BuyTime + (long)this._questDuration;
			}
		}

		public List<ItemReward> Rewards
		{
			get
			{
				// Built once and cached. A later load replaces _rewardDict but leaves _rewards as
				// it is, and the lava_rock exclusion reflects CanShowLavaRock at the time of the
				// first read.
				if (_rewards == null && 
				    _rewardDict != null)
				{
					_rewards = new List<ItemReward>(0);
					foreach (var item in _rewardDict)
					{
						if (item.Key == "lava_rock" && !WaterfallManager.Instance.CanShowLavaRock)
						{
							continue;
						}
						
						var amount = Convert.ToInt32(item.Value);
						_rewards.Add(new ItemReward(item.Key, amount, 0));
					}
				}

				return _rewards;
			}
		}
		#endregion properties
		#region Overrides
		protected override bool LoadEntityFromDict (Dictionary <string, object> dict)
		{
			// A base failure, including a null dictionary, stops here before any quest field is
			// touched.
			bool baseResult = base.LoadEntityFromDict(dict);
			if (!baseResult)
			{
				return false;
			}

			try {
				// Collections are replaced rather than appended to, so a reload does not duplicate
				// tasks.
				_taskDict = new Dictionary<string, object> ();
				_questTaskIds = new List<string>(0);
				_questTasks = new List<ProtoDynamicQuestTask>(0);
				_questTasksAmount = new List<int>(0);

				if (dict.ContainsKey (QUEST_TASKS_KEY))
				{
					var tasks = dict[QUEST_TASKS_KEY];
					if (tasks != null && tasks is Dictionary<string, object>)
					{	
						var taskDict = tasks as Dictionary <string, object>;
						foreach (var item in taskDict)
						{
							string taskId = item.Key;
							ProtoDynamicQuestTask taskData = SVProtoDatabase.GetDataByTypeAndId<ProtoDynamicQuestTask>(taskId);

							// Unknown task ids are dropped silently, so QuestTasks can be shorter
							// than the incoming task dictionary.
							if (taskData != null)
							{
								_questTaskIds.Add(taskId);
								_questTasks.Add (taskData);
								_questTasksAmount.Add (Convert.ToInt32(item.Value));
								_taskDict [item.Key] = Convert.ToInt32 (item.Value);
							}
						}
					}
					else
					{
						CruiseShipManager.Error ("Quests array was not in readable format");
					}

				}
				
				// The current field is the default, so a missing key keeps the old value; on a
				// fresh entity that is -1, 0 and 0.
				_questDuration = dict.GetOrDefault<int>("questDuration", _questDuration);
				_questBuythroughCost = dict.GetOrDefault<int>("questBuythroughCost", _questBuythroughCost);
				_questLevelUnlock = dict.GetOrDefault<int>("questLevelUnlock", _questLevelUnlock);
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}

		protected override void SaveEntityToDict (Dictionary <string, object> dict)
		{	
			// Base keys go in first; Add throws on a duplicate key, so none of these keys may
			// already be in the dictionary.
			base.SaveEntityToDict(dict);
			dict.Add (QUEST_TASKS_KEY, _taskDict);
			dict.Add ("questDuration", _questDuration);
			dict.Add ("questBuythroughCost", _questBuythroughCost);
			dict.Add ("questLevelUnlock", _questLevelUnlock);
		}
		#endregion
	}
}
