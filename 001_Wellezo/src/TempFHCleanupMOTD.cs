/*
 * Fills a message-of-the-day panel for a hero given to Setup, and closes it again on request.
 * Setup attaches the hero's idle visual, applies a per-hero scale from two parallel arrays, and
 * localizes the description with the hero's name token. ClosePanel closes this object's own
 * SVDialog when one exists, otherwise the owning MotdMainDialog.
 */
using UnityEngine;

//=========================================================================
public class TempFHCleanupMOTD : MonoBehaviour, IMotdData
{
	public SVLocLabel TitleLabel = null;
	public SVLocLabel DescriptionLabel = null;
	public GameObject Visual = null;

	ProtoMotd _motdData = null;
	string _itemId = null;

	/// <summary>
	/// scaleItemId and scaleValue are matched by index, so entry i of one pairs with entry i of the
	/// other.
	/// </summary>
	public string[] scaleItemId;
	public float[] scaleValue;

	//---------------------------------------------------------------------
	public ProtoMotd MotdData
	{
		get { return _motdData; }
		set { _motdData = value; }
	}

	//---------------------------------------------------------------------
	public MotdMainDialog MotdMainDialog { get; set; }

	//---------------------------------------------------------------------
	public void Setup(string expiredHeroId)
	{
		// Setup does nothing outside play mode or when given a null or empty id, leaving the panel
		// unchanged.
		if (!Application.isPlaying)
		{
			return;
		}

		if (string.IsNullOrEmpty(expiredHeroId))
		{
			return;
		}
		
		_itemId = expiredHeroId;

		if (Visual != null)
		{
			UIHelper.RemoveAllChildren(Visual);
			UIHelper.AttachVisual(Visual, _itemId, "ui_idle_01");

			if ((scaleItemId != null) && (scaleValue != null))
			{
				// The loop stops at the shorter array and at the first match. With ids ["a","b"]
				// and values [1.2], only "a" can ever be scaled.
				for (int i = 0; i < scaleItemId.Length && i < scaleValue.Length; i++)
				{
					if (scaleItemId[i] == _itemId)
					{
						Visual.transform.localScale = Vector3.one * scaleValue[i]; 
						break;
					}
				}
			}
		}

		ProtoHero protoHero = SVProtoDatabase.GetDataByTypeAndId<ProtoHero>(_itemId);
		// The description is localized only when the hero is found in the proto database and the
		// label is assigned.
		if (protoHero != null && DescriptionLabel != null)
		{
			var tokens = new System.Collections.Generic.Dictionary<string, object>()
			{
				{"heroName", protoHero.GetItemNameToken()}
			};
			DescriptionLabel.Localize(tokens);
		}
	}

	//---------------------------------------------------------------------
	private void OnCloseClick()
	{
		ClosePanel();
	}

	//---------------------------------------------------------------------
	public void ClosePanel()
	{
		var dlg = GetComponent<SVDialog>();
		// Without an SVDialog on this object, the panel is assumed to be hosted inside a
		// MotdMainDialog, so that dialog is closed; if neither exists, nothing happens.
		if (dlg == null)
		{
			if (this.MotdMainDialog != null)
			{
				SVUIManager.Instance.CloseDialog(this.MotdMainDialog.gameObject, false);
			}
		}
		else
		{
			SVUIManager.Instance.CloseDialog(gameObject, false);
		}
	}
}
