/// <summary>A player the social graph recommends as a friend.</summary>
public class GraphRecommendedFriend
{
	public string PlayerId;
}
