using System;
using System.Collections.Generic;
using UnityEngine;

namespace FeatureTOS
{
	/// <summary>
	/// The terms of service dialog. Closing it accepts the current terms: the highest version the
	/// player accepted is kept in the player's save, and the dialog tells its listeners it closes.
	/// </summary>
	public class TOSDialog : MonoBehaviour
	{
		/// <summary>The version of the terms the game shows.</summary>
		public const int CurrentVersion = 1;

		/// <summary>The highest version of the terms the player accepted; zero when none.</summary>
		public static int highestAckedVersion;

		/// <summary>Raised with the dialog's object as it closes.</summary>
		public event Action<GameObject, bool> OnDialogClosing;

		/// <summary>On SVDialog.DialogClosing: a closing terms dialog accepts the terms.</summary>
		public static void OnDialogClose(SVDialog dialog)
		{
			TOSDialog tos = dialog.GetComponent<TOSDialog>();
			if (tos == null)
			{
				return;
			}
			SVDialog.DialogClosing -= OnDialogClose;
			highestAckedVersion = Math.Max(highestAckedVersion, CurrentVersion);
			SVGameManager.RequestSaveUserBlob();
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
