/*
 * Brings in List, used to pass and return the friends a gift request targets.
 */
using System.Collections.Generic;

public interface GiftsPanel3XController
{
	void Init();
	void SetupRequestMode();
	bool SendSocialRequestType(string socialGiftId,List<Friend> friends,string title,string msg);
	List<Friend> GetFriendsToSend();
}
