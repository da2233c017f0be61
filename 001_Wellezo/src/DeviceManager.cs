/*
 * Records the distinct device identifiers that this player's data has been loaded on, and sorts
 * their count into one, two, three or more than three. Awake subscribes to the entity-load event
 * and registers for user blob save and restore. Each time that event fires, the current device id
 * is added to the list. The list is saved under the "devices" key and replaced on restore, so a
 * restore that runs after the event drops the device just added.
 */
using System.Collections.Generic;
using UnityEngine;
using Wellezo.Core.UserData;
using Wellezo.Core.Social.FacebookInternal.Mobile;
using FB = Facebook.Unity;

/// <summary>
/// This sIngleton class keeps track of how many devices a player has logged in on
/// </summary>
public class DeviceManager : MonoBehaviour, IUserBlobCallbacks2, IUserBlobCallbacksBase,IUserBlobCallbacksSimple
{
	public static DeviceManager Instance;
	List<string> devices = new List<string>();

	public void Awake()
	{
		//only the real Instance of this class allowed to toggle the Singleton.
		if (GetType() == typeof(DeviceManager))
		{
			Instance = this;
		}
		SVEntityChunkManager.LoadAddedEntitiesComplete += SVEntityChunkManager_LoadAddedEntitiesComplete;

		SVGameManager.Instance.RegisterComponentForUserBlob(this);
	}

	void OnDestroy()
	{
		Instance = null;
		SVEntityChunkManager.LoadAddedEntitiesComplete -= SVEntityChunkManager_LoadAddedEntitiesComplete;
	}

	void SVEntityChunkManager_LoadAddedEntitiesComplete()
	{
		string curDeviceId = SVSystemInfo.deviceUniqueIdentifier;
		// The Contains check keeps the list free of duplicates, so reloading on the same device
		// never raises the count.
		if(!devices.Contains(curDeviceId))
		{
			devices.Add(curDeviceId);
		}

	}

	public bool IsSingleDevice()
	{
		if(devices != null && devices.Count == 1)
		{
			return true;
		}
		return false;
	}

	public bool IsDoubleDevice()
	{
		if(devices != null && devices.Count == 2)
		{
			return true;
		}
		return false;
	}

	public bool IsTripleDevice()
	{
		if(devices != null && devices.Count == 3)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The checks are exact: three devices make IsTripleDevice true and this false, and four make
	/// this true.
	/// </summary>
	public bool IsMultiDevice()
	{
		if(devices != null && devices.Count > 3)
		{
			return true;
		}
		return false;
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		BlobSaveDictionary ret = new BlobSaveDictionary();

		BlobSaveList devicesBlob = new BlobSaveList();
		foreach(string deviceEntry in devices)
		{
			devicesBlob.Add(deviceEntry);
		}

		ret.Add("devices", devicesBlob);

		return ret;
	}

	public void RestoreFromBlobData(Dictionary<string, object> blobSave)
	{
		// A null blob keeps the current list unchanged.
		if (blobSave == null)
			return;

		// A null result from GetList becomes an empty list, so the count checks see zero devices.
		devices = blobSave.GetList<string>("devices") ?? new List<string>(0);
	}
}
