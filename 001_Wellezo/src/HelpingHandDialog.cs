/*
 * Lets the player send helping hands through a club or alliance chat panel. Setup fills a grid
 * with one cell for each hero proto marked as lendable, shown in functional or info-only form.
 * Readiness comes from AllianceManager.EdictAvailableTimes, which holds one unix time per hand.
 * Update recounts the ready hands and shows the wait until the next one. Sending asks the panel to
 * send the hand, and on success puts one ready hand on cooldown, schedules notifications and
 * closes the dialog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.ZLocalization;

public class HelpingHandDialog : MonoBehaviour
{
	public UILabel							MoreLabel;
	public UILabel							DescriptionLabel;
	public GameObject						HelpingHandsGridObject;
	public GameObject							HelpingHandCellPrefab;

	public GameObject						InfoStateContainer;
	public GameObject						FunctionalStateContainer;
	
	/// <summary>
	/// Counts hands ready to send. It is set in Start, lowered by UseFarmHand and recounted
	/// whenever Update sees a different count.
	/// </summary>
	private int								_handsToSend;

	private	AllianceChatPanel 				alliancePanel;
	private BeachClubChatContents			clubPanel;
	private bool							_isPanelFunctional = true;
	
	public 	int								HandsToSend { get { return _handsToSend; } }
	
	/// <summary>
	/// The panel overloads only store their panel before calling the shared Setup. If both panels
	/// are set, SendFarmHand uses the club panel first.
	/// </summary>
	public void Setup(AllianceChatPanel panel, bool isFunctional)
	{
		alliancePanel = panel;
		Setup(isFunctional);
	}

	public void Setup(BeachClubChatContents panel, bool isFunctional)
	{
		clubPanel = panel;
		Setup(isFunctional);
	}
	
	public void Setup (bool isFunctional)
	{
		InfoStateContainer.SetActive(!isFunctional);
		FunctionalStateContainer.SetActive(isFunctional);
		_isPanelFunctional = isFunctional;

		Dictionary<string, ProtoHero> heroProtos = SVProtoDatabase.GetDataByType<ProtoHero>(true);	

		// setup hands
		
		List<ProtoHero> heroesThatCanLend = new List<ProtoHero>(0);
		if(heroProtos != null)
		{
			foreach (KeyValuePair<string, ProtoHero> nextHero in heroProtos)
			{
				if (nextHero.Value.canLend)
				{
					heroesThatCanLend.Add (nextHero.Value);
				}
			}
		}
		foreach(ProtoHero heroThatCanLend in heroesThatCanLend)
		{
			// Each cell receives this dialog and the functional flag. The grid is repositioned
			// only after every cell has been added.
			GameObject objCell = NGUITools.AddChild(HelpingHandsGridObject, HelpingHandCellPrefab);
			
			HelpingHandDonateCell cell = objCell.GetComponent<HelpingHandDonateCell>();
			
			if (cell != null)
			{
				cell.Setup(this, heroThatCanLend, isFunctional);
			}
		}
		
		UIGrid grid = HelpingHandsGridObject.GetComponent<UIGrid>();
			
		if (grid != null)
		{
			grid.Reposition();
		}
	}

	// Use this for initialization
	void Start ()
	{
		UpdateHandsToSend();
	}

	void UpdateHandsToSend()
	{
		_handsToSend = 0;
		for (int i = 0; i < AllianceManager.EdictAvailableTimes.Length; i++)
		{
			// Math.Max clamps times in the past to 0, so a hand counts as ready once its time has
			// been reached. For example, times 50 s ago, now and 120 s ahead give 2 ready hands.
			float timeLeft = Math.Max(0, SVTime.SecondsUntil(AllianceManager.EdictAvailableTimes[i]));
			
			if (timeLeft <= 0)
			{
				_handsToSend++;
			}
		}

		if (DescriptionLabel != null) {
			DescriptionLabel.text = ZLoc.T2("Dialogs", "Remaining") + " " + _handsToSend;
		}

	}
	
	void UpdateDialogLabels()
	{
		int handsAvailable = 0;
		float remainingTime = 0;
		for (int i = 0; i < AllianceManager.EdictAvailableTimes.Length; i++)
		{
			float timeLeft = Math.Max(0, SVTime.SecondsUntil(AllianceManager.EdictAvailableTimes[i]));
			
			if (timeLeft <= 0)
			{
				handsAvailable ++;
			}

			if(timeLeft > 0)
			{
				// Keeps the smallest positive wait. A value of 0 also means that no hand is on
				// cooldown, and in that case the label is hidden.
				if (timeLeft < remainingTime || remainingTime == 0)			
				{ 
				  	remainingTime = timeLeft;			
				}
			}
		}

		if (MoreLabel != null)
		{
			if (remainingTime == 0)
			{
				if (MoreLabel.gameObject.activeSelf)
				{
					MoreLabel.gameObject.SetActive(false);
				}
			}
			else
			{
				if (!MoreLabel.gameObject.activeSelf)
				{
					MoreLabel.gameObject.SetActive(true);
				}
				
				MoreLabel.text = ZLoc.T2("Dialogs", "MoreIn") + SVTime.SecondsAsFormattedString((int)remainingTime, 2, "dhms%");
			}
		}
		
		// Recounting only when the count changes keeps the description label in step as cooldowns
		// expire.
		if (handsAvailable != _handsToSend)
		{
			UpdateHandsToSend();
		}
	}
	
	void OnDestroy()
	{ 
	}
	
	void Close()
	{
		SVDialog dialog = GetComponent<SVDialog>();
		
		if (dialog != null)
		{
			dialog.CloseDialog(false, false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		UpdateDialogLabels();
	}
	
	long UseFarmHand()
	{
		float remainingTime = 0;

		for (int i = 0; i < AllianceManager.EdictAvailableTimes.Length; i++)
		{
			float timeLeft = Math.Max(0, SVTime.SecondsUntil(AllianceManager.EdictAvailableTimes[i]));

			// The first pass finds the longest wait among all hands.
			if (remainingTime < timeLeft)			
			{
				remainingTime = timeLeft;
			}
		}

		for (int i = 0; i < AllianceManager.EdictAvailableTimes.Length; i++)
		{
			float timeLeft = Math.Max(0, SVTime.SecondsUntil(AllianceManager.EdictAvailableTimes[i]));
			if (timeLeft <= 0) {

				//need to increment all hands by same amount
				long timeToSet = SVTime.CurrentUnix();
				
				timeToSet += (long)remainingTime;
				
				// The first ready hand is next available after the longest current wait plus the
				// cooldown. With waits of 0, 0 and 300 s and a 3600 s cooldown, hand 0 is set to
				// now + 3900 and 3900 is returned. Each call uses at most one hand.
				AllianceManager.EdictAvailableTimes[i] = timeToSet + AllianceManager.AllianceEdictCooldownSeconds;

				SVGameManager.RequestSaveUserBlob();
				
				_handsToSend --;

				LocalNotificationManager.Instance.AddBatchedNotification(LocalNotifBatch.NotifBatchId.edict_ready,
					(int)NotificationBundleController.NotifSubType.EdictLocal, 
					"notif_edict_ready_" + i, 
					"HelpingHand_" + i,
					(long)SVTime.SecondsUntil(AllianceManager.EdictAvailableTimes[i]));

				return (long)SVTime.SecondsUntil(AllianceManager.EdictAvailableTimes[i]);
			
			}
		}

		// Returned when no hand was ready.
		return 0;
	}
		

	public void SendFarmHand( string farmHand )
	{
		// With no ready hands, nothing is sent and a dialog shows the wait instead.
		if( _handsToSend == 0 )
		{
			ShowOutOfHands();
			return;
		}

			if(clubPanel != null)
			{
				clubPanel.SendHelpingHand(farmHand,
				                          delegate(string errorMessage)
				{
						// The reply can arrive after the dialog has been destroyed. Unity's null
						// comparison then skips the rest of the callback.
						if (this == null)
						{
							return;
						}
	                    // A null or empty error means success. On failure the dialog stays open
	                    // and no hand is used.
	                    if (string.IsNullOrEmpty(errorMessage))
	                    { 
							long resetTime = UseFarmHand();

							LocalNotificationManager.Instance.AddBatchedNotification(LocalNotifBatch.NotifBatchId.edict_ready,
								(int)NotificationBundleController.NotifSubType.EdictLocal, 
								"notif_edict_ready_" + farmHand, 
								farmHand, 
								resetTime);

		
	                        Close();   
	                    }
	             });
			} else if(alliancePanel != null)
			{
				alliancePanel.SendHelpingHand(farmHand,
				                              delegate(string errorMessage)
				                              {
						if (this == null)
						{
							return;
						}
					if (string.IsNullOrEmpty(errorMessage))
					{
							// UseFarmHand schedules its own notification keyed by hand index. This
							// second one is keyed by the hero's name and uses the returned wait.
							long resetTime = UseFarmHand();

							LocalNotificationManager.Instance.AddBatchedNotification(LocalNotifBatch.NotifBatchId.edict_ready,
								(int)NotificationBundleController.NotifSubType.EdictLocal, 
								"notif_edict_ready_" + farmHand, 
								farmHand, 
								resetTime);

			
						Close();	
					}
				});
			}
	}

	public void ShowOutOfHands()
	{
		float remainingTime = 0;
		for (int i = 0; i < AllianceManager.EdictAvailableTimes.Length; i++)
		{
			float timeLeft = Math.Max(0, SVTime.SecondsUntil(AllianceManager.EdictAvailableTimes[i]));
			
			if(timeLeft > 0)
			{
				// This is the same shortest-positive-wait search as in UpdateDialogLabels. If no
				// hand is on cooldown, the time shown is 0.
				if (timeLeft < remainingTime || remainingTime == 0)			
				{ 
					remainingTime = timeLeft;			
				}
			}
		}

		SVGenericDialog.Open(ZLoc.T2("Dialogs", "FarmHands_SendHandOutTitle"), 
							 ZLoc.T2("Dialogs", "FarmHands_SendHandOutBody")
							 + SVTime.SecondsAsFormattedString((int)remainingTime, 2, "dhms%"), 
							 ZLoc.T2("Dialogs", "Okay"), null, null);
	}
			
}
