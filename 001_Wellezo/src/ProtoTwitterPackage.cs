/*
 * Holds a Twitter package: a list of tweets, each with a message, URL and icon, plus a
 * requirements expression, a cogs string and an experiment variant number.
 */
using System.Collections.Concurrent;
using ProtoBuf;


[ProtoContract]
public class ProtoTwitterTweet
{
	/// <summary>
	/// Passed to the message's StringReferenceValidator as its second argument.
	/// </summary>
	private const int MaxTweetMessageLength = 94;

	[ProtoMember(1, IsRequired = false)]
	[StringReferenceValidator("Dialogs", MaxTweetMessageLength, true)]
	public string message;

	[ProtoMember(2, IsRequired = false)]
	public string url;

	[ProtoMember(3, IsRequired = false)]
	[IconReferenceValidator]
	public string icon;
}



[ProtoContract]
[ProtoDerivedFromData(235, typeof(ProtoData))]
public class ProtoTwitterPackage : ProtoData
{
	/// <summary>
	/// Starts tweets as an empty array, so an instance built here can be iterated without a null
	/// check.
	/// </summary>
	public ProtoTwitterPackage()
	{
		tweets = new ProtoTwitterTweet[0];
	}

	[ProtoMember(2, IsRequired = false)]
	public ProtoTwitterTweet[] tweets;


	[ProtoMember(6, IsRequired = false)]
	public ProtoExpression requirements;

    [ProtoMember(7, IsRequired = false)]
    public string cogs;

	[ProtoMember(8, IsRequired = false)]
	public int experimentVariant;
}
