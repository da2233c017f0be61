using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The avatars the game data defines and the player's own: an avatar that costs nothing is the
/// player's from the start, one with a price is bought with the currency its data names. The
/// player equips one of theirs; which avatars they bought and which one they equipped are kept in
/// the save. A new player has the default avatar equipped.
/// </summary>
public class AvatarManager : MonoBehaviour, IUserBlobCallbacks2
{
	public const string DefaultAvatarId = "Avatar_default";

	private readonly List<CustomAvatar> _avatars = new List<CustomAvatar>();
	private readonly HashSet<string> _bought = new HashSet<string>();
	private string _selectedId = DefaultAvatarId;

	public static AvatarManager Instance { get; private set; }

	/// <summary>The avatars the game data offers the player now, in the data's order.</summary>
	public List<string> GetAvailableAvatarIds
	{
		get { return _avatars.Where(a => a.IsAvailable).Select(a => a.id).ToList(); }
	}

	/// <summary>The equipped avatar.</summary>
	public string SelectedAvatarId
	{
		get { return _selectedId; }
	}

	/// <summary>The player as the profile views show them, with the equipped avatar.</summary>
	public Friend SelfAsFriend
	{
		get { return SocialManager.Instance != null ? SocialManager.Instance.PlayerAsFriend : null; }
	}

	public void Awake()
	{
		if (Instance == this)
		{
			return;
		}
		Instance = this;
		foreach (ProtoAvatar data in SVProtoDatabase.GetDataByType<ProtoAvatar>(true).Values)
		{
			_avatars.Add(new CustomAvatar(data));
		}
		SVGameManager.Instance.RegisterComponentForUserBlob(this);
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public CustomAvatar GetAvatarById(string id)
	{
		return _avatars.FirstOrDefault(a => a.id == id);
	}

	/// <summary>
	/// Buys an avatar on sale with its price and equips it; refused (with the offer of more
	/// premium currency) when the player can't pay.
	/// </summary>
	public void PurchaseAvatar(CustomAvatar avatar)
	{
		if (avatar == null || avatar.State != CustomAvatar.AVATARSTATE.BOUGHT)
		{
			return;
		}
		InventoryHelper.BuyItemFlow(avatar.id, 1, avatar.CurrencyItem.id, avatar.Amount, InventoryHelper.Currency, delegate
		{
			_bought.Add(avatar.id);
			SetAvatar(avatar);
		}, "avatar_purchase", true);
	}

	/// <summary>Equips one of the player's avatars; one still on sale is not equipped.</summary>
	public void SetAvatar(CustomAvatar avatar)
	{
		if (avatar == null || !IsOwned(avatar))
		{
			return;
		}
		_selectedId = avatar.id;
		RefreshStates();
		SVGameManager.RequestSaveUserBlob();
		SocialManager.Instance?.PublishPlayer();
	}

	private bool IsOwned(CustomAvatar avatar)
	{
		return avatar.CurrencyItem == null || avatar.Amount <= 0 || _bought.Contains(avatar.id);
	}

	private void RefreshStates()
	{
		foreach (CustomAvatar avatar in _avatars)
		{
			avatar.State = avatar.id == _selectedId ? CustomAvatar.AVATARSTATE.SELECTED
				: IsOwned(avatar) ? CustomAvatar.AVATARSTATE.UNLOCKED : CustomAvatar.AVATARSTATE.BOUGHT;
		}
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		data.Add("bought", string.Join(",", _bought));
		data.Add("selected", _selectedId);
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> data)
	{
		_bought.Clear();
		_bought.UnionWith(data.GetOrDefault("bought", string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
		_selectedId = data.GetOrDefault("selected", DefaultAvatarId);
		RefreshStates();
	}
}
