using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The message-of-the-day dialog: it shows one card after another, each a copy of its ProtoMotd's
/// prefab whose IMotdData component is handed the data and this dialog. When the last card is
/// dismissed the dialog closes.
/// </summary>
public class MotdMainDialog : MonoBehaviour
{
	private readonly List<IMotdData> _cards = new List<IMotdData>();

	public IList<IMotdData> Cards { get { return _cards.ToArray(); } }

	/// <summary>
	/// Opens the card of the data, unless the player does not meet its level and requirements
	/// (ignored with ignoreRequirements); with queue, after the open dialogs have closed. Gives the
	/// dialog, or null when no card opened now.
	/// </summary>
	public static MotdMainDialog OpenCustomMotd(ProtoMotd motd, bool queue, bool ignoreRequirements, bool autoPopped)
	{
		if (motd == null || SVUIManager.Instance == null)
		{
			return null;
		}
		if (!ignoreRequirements && !motd.CheckRequirements())
		{
			return null;
		}
		MotdMainDialog opened = null;
		SVUIManager.Instance.QueueOrOpenDialog(SVUIManager.Instance.GetCustomDialogPrefab<MotdMainDialog>(), queue, (dialog, data) =>
		{
			if (dialog != null)
			{
				opened = dialog.GetComponent<MotdMainDialog>();
				opened.AddCard(motd);
			}
		});
		return opened;
	}

	/// <summary>Opens the first card of the type that the game data has, or gives null.</summary>
	public static MotdMainDialog OpenCustomMotd(MotdCardType cardType)
	{
		ProtoMotd motd = SVProtoDatabase.GetDataByType<ProtoMotd>(true).Values.FirstOrDefault(m => m.cardType == cardType);
		return OpenCustomMotd(motd, false, false, false);
	}

	private void AddCard(ProtoMotd motd)
	{
		GameObject card = NGUITools.AddChild(gameObject, SVAssetManager.Load<GameObject>(string.IsNullOrEmpty(motd.prefab) ? motd.id : motd.prefab));
		IMotdData data = card.GetComponents<MonoBehaviour>().OfType<IMotdData>().FirstOrDefault() ?? card.AddComponent<SimpleMOTD>();
		data.MotdData = motd;
		data.MotdMainDialog = this;
		_cards.Add(data);
	}

	/// <summary>Takes the card away at once; the dialog closes with its last card.</summary>
	public void DismissCardNow(IMotdData card)
	{
		if (!_cards.Remove(card))
		{
			return;
		}
		var component = card as Component;
		if (component != null)
		{
			component.gameObject.SetActive(false);
			Destroy(component.gameObject);
		}
		if (_cards.Count == 0 && SVUIManager.Instance != null)
		{
			SVUIManager.Instance.CloseDialog(gameObject);
		}
	}
}
