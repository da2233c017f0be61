/*
 * Message-of-the-day card for watch-to-earn. Its close and okay buttons dismiss the card, and okay
 * also pans the camera to the projector and then opens the reward wheel.
 */
using Wellezo;
using UnityEngine;


public class WatchToEarnMotdViewModel : ViewModelBase, IMotdData
{
	public WatchToEarnMotdViewModel()
	{
		
	}

	public ProtoMotd MotdData { get; set; }

	public MotdMainDialog MotdMainDialog { get; set; }

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
	}

	/// <summary>
	/// Initializes with no parent view model.
	/// </summary>
	public void Awake()
	{
		Initialize(null);
	}
	
	void OnCloseClick()
	{
		ClosePanel();
	}

	public void OnOkayClick()
	{
		ClosePanel();
		// Looks up the projector by object name; if it is not found, the panel still closes but no
		// wheel opens.
		var cinemaProjector = GameObject.Find("Movie_Projector_01");
		if (cinemaProjector != null)
		{
			GameActionUtils.PanCameraUninterrupted(cinemaProjector.transform.position, 50, () => 
			{
				// Opens only after the camera pan finishes.
				RewardWheelManager.Instance.OpenGameBoardWheelDialog();
			}, false, false);
		}
	}

	/// <summary>
	/// Prefers an SVDialog on this object, falls back to dismissing the card through
	/// MotdMainDialog, and only logs when both are missing.
	/// </summary>
	public void ClosePanel()
	{
		var d = this.GetComponent<SVDialog>();
		if (d == null)
		{
			if (MotdMainDialog == null)
			{
				SVDebugLog.SplunkLog("WatchToEarnMotdViewModel.OnCloseClick dialog=null && MotdMainDialog=null", string.Empty, string.Empty, false, SVDebugLog.SplunkSampleId.Default);
			}
			else
			{
				MotdMainDialog.DismissCardNow(this);	
			}
		}
		else
		{
			d.CloseDialog(false, false);
		}
	}
}
