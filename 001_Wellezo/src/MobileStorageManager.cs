using System;
using System.Collections;
using System.Collections.Generic;
using GameServerStandIn;
using UnityEngine;

/// <summary>
/// The client of the maker's storage server, where the player's blobs are kept: it saves a blob
/// or appends to one, and calls the success handler when the server's answer comes, on the next
/// frame. Offline, the error handler gets "offline" instead.
/// </summary>
public class MobileStorageManager : MonoBehaviour
{
	public static MobileStorageManager Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void SaveBlob(string blobName, string contents, string zid, MobileStorageOpSuccessHandler success, MobileStorageOpErrorHandler error)
	{
		StartCoroutine(Send(storage => storage.Save(zid, blobName, contents), zid, success, error));
	}

	public void SaveAppendBlob(string blobName, string contents, string zid, MobileStorageOpSuccessHandler success, MobileStorageOpErrorHandler error)
	{
		StartCoroutine(Send(storage => storage.Append(zid, blobName, contents), zid, success, error));
	}

	private static IEnumerator Send(Action<Storage> operation, string zid, MobileStorageOpSuccessHandler success, MobileStorageOpErrorHandler error)
	{
		yield return null;
		if (!NetStatus.IsOnline() || SVGameManager.Instance == null)
		{
			error?.Invoke("offline", "The storage server cannot be reached");
			yield break;
		}
		operation(SVGameManager.Instance.Server.Storage);
		success?.Invoke(new List<string> { zid }, new Dictionary<string, object>());
	}
}
