using System;

/// <summary>
/// A player as the social views show them: a friend from a network, a club mate, or the player
/// themselves. The fields are the player's public game data, as the game server gives it.
/// </summary>
public class Friend
{
	/// <summary>How many default pictures a player without a custom avatar is shown, one by id.</summary>
	public const int DefaultPictureCount = 4;

	public string PlayerID;
	public int Level;
	public string AnonymousName;
	public string FarmName;
	public string Picture;
	public bool isFriend;
	public string GuildId;
	public string GuildBanner;
	public string AvatarId;
	public bool ShowSpecialPurchaseIcon;

	/// <summary>Whether the player has chosen an avatar other than the default picture.</summary>
	public bool IsUsingCustomAvatar()
	{
		return !string.IsNullOrEmpty(AvatarId) && AvatarId != "Avatar_default";
	}

	/// <summary>The default picture a player is shown: one of the default icons, always the same for an id.</summary>
	public static string GetMappedDefaultPictureIcon(string playerId)
	{
		long id;
		long.TryParse(playerId, out id);
		return "avatar_default_" + (Math.Abs(id % DefaultPictureCount) + 1).ToString("00");
	}
}
