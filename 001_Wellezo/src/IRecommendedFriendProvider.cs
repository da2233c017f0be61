/*
 * Defines a source of recommended friends that reports readiness separately from the list.
 */
using System.Collections.Generic;

public interface IRecommendedFriendProvider
{
    bool IsReadyToRecommendFriends();
    IEnumerable<GraphRecommendedFriend> GetRecommendedFriends();
}
