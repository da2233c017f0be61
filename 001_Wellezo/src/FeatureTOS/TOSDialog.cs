using System;
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.ZLocalization;
using UnityEngine;

namespace FeatureTOS
{
	/// <summary>
	/// The terms of service dialog. Its accept button accepts the current terms: the highest version
	/// the player accepted is kept in the player's save, and the dialog closes; the back key is refused.
	/// The dialog tells its listeners it closes.
	/// </summary>
	public class TOSDialog : MonoBehaviour, IHardwareBackButtonHandler
	{
		/// <summary>The version of the terms the game shows.</summary>
		public const int CurrentVersion = 1;

		/// <summary>The highest version of the terms the player accepted; zero when none.</summary>
		public static int highestAckedVersion;

		/// <summary>Raised with the dialog's object as it closes.</summary>
		public event Action<GameObject, bool> OnDialogClosing;

		/// <summary>The accept button: the current terms are accepted and the dialog closes.</summary>
		public void OnAcceptClicked()
		{
			highestAckedVersion = Math.Max(highestAckedVersion, CurrentVersion);
			SVGameManager.RequestSaveUserBlob();
			GetComponent<SVDialog>().CloseDialog();
		}

		/// <summary>The terms are accepted only by the accept button: the back key is refused.</summary>
		public void OnHardwareBackButtonPressed(ref BackButtonFlags flags)
		{
			ToasterHelper.ShowInfoToaster(ZLoc.T2("Dialogs", "Toaster_BackButtonDisabled"));
			flags.BackButtonEnabled = false;
			flags.CloseDialogInEngine = false;
		}

		/// <summary>On SVDialog.DialogClosing: a closing terms dialog tells its listeners.</summary>
		public static void OnDialogClose(SVDialog dialog)
		{
			TOSDialog tos = dialog.GetComponent<TOSDialog>();
			if (tos == null)
			{
				return;
			}
			SVDialog.DialogClosing -= OnDialogClose;
			tos.OnDialogClosing?.Invoke(dialog.gameObject, false);
		}

		/// <summary>Keeps highestAckedVersion in the player's save.</summary>
		public class Acknowledgement : IUserBlobCallbacks2
		{
			public void Awake()
			{
			}

			public BlobSaveDictionary GetBlobDataToSave()
			{
				var data = new BlobSaveDictionary();
				data.Add("highestAckedVersion", highestAckedVersion);
				return data;
			}

			public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
			{
				object version;
				highestAckedVersion = membersAndValues.TryGetValue("highestAckedVersion", out version) ? Convert.ToInt32(version) : 0;
			}
		}
	}
}
