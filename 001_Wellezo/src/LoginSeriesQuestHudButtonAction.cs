/*
 * Opens the quest log from the login-series HUD button and records the click. When a birthday
 * quest is active, it first closes all dialogs and selects that quest.
 */
using Wellezo.Core.Util;
using UnityEngine;

public class LoginSeriesQuestHudButtonAction : SVButtonAction {
	private const string BIRTHDAYPREFIX = "QST_BIRTHDAY_2018_";

	protected override void PerformAction() {
		base.PerformAction();

		ProtoQuest frenzyQuest = this.findActiveFrenzyQuest();
		if(frenzyQuest != null) {
			SVUIManager.Instance.CloseAllDialogs();
			QuestLog.SetLastSelectedQuest(frenzyQuest);
			GameObject questlogDialog = SVUIManager.Instance.OpenDialogByName("QuestLog");
		}else {
			GameObject questlogDialog = SVUIManager.Instance.OpenDialogByName("QuestLog");
		}
		StatManager.Instance.TrackCount("hud_clicks", "hud", "quest_" + "loginseries", "view");
	}
	
	private ProtoQuest findActiveFrenzyQuest() {
		// Checks suffixes 1 to 6 in order, so the lowest-numbered active quest wins.
		for(int i = 1; i <= 6; i++) {
			var questId = BIRTHDAYPREFIX + i.ToString();
			var questObj = SVQuestManager.Instance.GetQuest(questId);
			if(questObj != null && SVQuestManager.isQuestActive(questId)) {
				return questObj;
			}
		}
		
		return null;
	}
}
