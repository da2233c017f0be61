/*
 * Adds an icon and a go-to button to the titled tooltip for an item. AddTooltip stores the item
 * id, its source group and that group's workshop id in static fields shared by all instances.
 * After a 0.5 second delay, GoToButtonAction reads them to open the market or the crafting screen,
 * or to pan to the building.
 */
using UnityEngine;
using Wellezo.Core.Util;
using Legacy.Wellezo.Dravalin.ZLocalization;
using System;

public class TitledTooltipRevamp : TitledTooltip 
{
	public UILabel buttonText;
	public UISprite icon;
	static string _itemId;
	static string _itemSource;
	static string _workshopId;

	public string ButtonText
	{
		get { return buttonText.text; }
		set 
		{
			buttonText.text = value;
			refreshSize();
		}
	}

	public bool Equals(GameObject target, string title, string text)
	{
		return base.Equals(target, text) && Title == title;
	}

	public static SVTooltip AddTooltip(GameObject target, GameObject prefab, string title, string text, string itemId)
	{
		// Stored before the checks below, so even an empty id replaces the previous one.
		_itemId = itemId;
		SVTooltip tooltip = TitledTooltip.AddTooltip (target, prefab, title, text);

		if(tooltip != null && itemId.IsNotNullOrEmpty())
		{
			var item = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(itemId);
			var workshop = SVProtoDatabase.GetWorkShopByGroupName(item.source1);

			_itemSource = item.source1;
			_workshopId = workshop != null ? workshop.id : null;
			(tooltip as TitledTooltipRevamp).icon.spriteName = workshop != null ? workshop.icon : item.icon; 
			(tooltip as TitledTooltipRevamp).ButtonText = ZLoc.T2("Dialogs", "Go_Craft_CTA");
		}
		return tooltip;
	}

	public void GoToButtonAction()
	{
		SVUIManager.Instance.CloseAllDialogs();

		SVUIManager.Instance.PerformActionWithDelay(0.5f, () =>
		{
			var eventAction = string.Empty;
			var buildings = SVEntitiesManager.GetWorldEntitiesByGroupName(_itemSource);

			// No placed building exists for the source group, so the market opens with the stored
			// workshop id, which may be null.
			if (buildings.Count == 0)
			{
				eventAction = "opening market";
				Market.OpenDialog(_workshopId);
			}
			else
			{
				foreach (var building in buildings)
				{
					var multiStageBuilding = building.GetComponent<MultiStageBuilding>();
					var workshopCollect = building.GetComponent<WorkshopCollect>();
					// Both branches break, so only the first building is examined. A building
					// without stages, or a complete, unlocked workshop, opens crafting; anything
					// else pans the camera to it.
					if (multiStageBuilding == null ||
						(multiStageBuilding.Complete &&
						 !multiStageBuilding.ExpansionLocked &&
						 workshopCollect != null &&
						 workshopCollect.QueryCurrentState != WorkshopCollectState.Locked))
					{
						eventAction = "opening workshop";
						GameActionUtils.GotoCrafting(_itemId);
						break;
					}
					else
					{
						eventAction = "pan to workshop";
						SVRtsCameraController.FocusCameraAt(building.transform.position, 0.0f, null, 1.0f, false);

						var lem = LandExpansionManager.Instance;
						var land = lem.GetLandExpansion(lem.GetId(building.transform.position));
						if (land != null && !lem.OnTapWorld(land))
						{
							var sv = building.GetComponent<SVTouchDelegate>();
							if (sv != null)
								EntityTouchController.Instance.HandleGestureOnObject(new SVTapEvent(), building);
						}
						break;
					}
				}
			}
			StatManager.Instance.TrackCount("game_actions", "easy_navigation", eventAction, _itemSource, _itemId, 1);
		});
	}
}
