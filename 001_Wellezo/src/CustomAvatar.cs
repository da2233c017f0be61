using System;

/// <summary>
/// One avatar of the game data, as the avatar picker shows it: its picture, its price and where the
/// player stands with it. AvatarManager keeps the states.
/// </summary>
public class CustomAvatar
{
	/// <summary>BOUGHT: on sale, still to be bought; UNLOCKED: the player's to equip; SELECTED: equipped.</summary>
	public enum AVATARSTATE
	{
		BOUGHT,
		UNLOCKED,
		SELECTED,
	}

	private readonly ProtoAvatar _data;
	private AVATARSTATE _state;

	public CustomAvatar(ProtoAvatar data)
	{
		_data = data;
	}

	/// <summary>Raised when the state changes.</summary>
	public event Action StateChanged;

	public string id
	{
		get { return _data.id; }
	}

	public string Icon
	{
		get { return _data.icon; }
	}

	/// <summary>The currency the avatar is bought with, or null when it is free.</summary>
	public ProtoInventoryItem CurrencyItem
	{
		get { return string.IsNullOrEmpty(_data.currency) ? null : SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(_data.currency); }
	}

	public int Amount
	{
		get { return _data.amount; }
	}

	/// <summary>Whether the game data offers the avatar to the player now.</summary>
	public bool IsAvailable
	{
		get { return _data.unlockExpression.EvaluateOrDefault(true, new ProtoExpressionAutoEvalContext(_data)); }
	}

	public AVATARSTATE State
	{
		get { return _state; }
		set
		{
			if (_state != value)
			{
				_state = value;
				StateChanged?.Invoke();
			}
		}
	}
}
