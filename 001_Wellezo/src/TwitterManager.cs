using System;
using System.Collections.Generic;
using System.Linq;
using TwitterStandIn;
using UnityEngine;

/// <summary>
/// The player's Twitter connection. Twitter is unlocked while a Twitter package of the game data
/// meets its requirements. Connecting signs in through Twitter and keeps the access token in the
/// save, so the connection lasts until the player logs out, which deletes the token.
/// </summary>
public class TwitterManager : MonoBehaviour, IUserBlobCallbacks2
{
	public const string ConnectCounter = "twitter_connect";

	private string _accessToken;

	public static TwitterManager Instance { get; private set; }

	public void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		SVGameManager.Instance.RegisterComponentForUserBlob(this);
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public bool IsTwitterUnlocked()
	{
		return SVProtoDatabase.GetDataByType<ProtoTwitterPackage>(false).Values.Any(package => package.requirements.EvaluateOrDefault(true));
	}

	public bool HasCachedAccessToken()
	{
		return !string.IsNullOrEmpty(_accessToken);
	}

	public void DeleteCachedAccessToken()
	{
		_accessToken = null;
		SVGameManager.RequestSaveUserBlob();
	}

	/// <summary>
	/// Signs in through Twitter and keeps the token; the callback hears whether it worked, and
	/// tracking hears it with where the player connected from.
	/// </summary>
	public void ConnectToTwitter(Action<bool> callback, string source)
	{
		Action<bool> done = delegate(bool success)
		{
			StatManager.Instance.TrackCount(ConnectCounter, source, success ? "success" : "failure");
			callback?.Invoke(success);
		};
		TwitterSignIn.LogIn(delegate(TwitterSession session)
		{
			_accessToken = session.AccessToken;
			SVGameManager.RequestSaveUserBlob();
			done(true);
		}, error => done(false));
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		data.Add("accessToken", _accessToken ?? string.Empty);
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> data)
	{
		object token;
		_accessToken = data.TryGetValue("accessToken", out token) ? token as string : null;
	}
}
