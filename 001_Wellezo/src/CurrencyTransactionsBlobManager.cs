/*
 * Records currency transactions as text entries, keeps them in a static list mirrored to a local
 * blob file, and appends them to a remote blob after each successful cloud sync. Start reloads the
 * list from local storage and starts a coroutine that writes it to disk at most once a second
 * after AddCurrencyTransaction flags a change. UploadBlob, hooked to the game manager's sync
 * event, sends the current entries and, only on success, removes that many from the front of the
 * list, so entries added during an upload are kept. Awake creates the blob reader that Start and
 * every disk write rely on.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Legacy.Wellezo.Dravalin.ZMiniJSON;
using UnityEngine;

public class CurrencyTransactionsBlobManager : MonoBehaviour
{
	private const string kLogGroup = "CurrencyTransactionsBlobManager";

	/// <summary>
	/// Static, so entries outlive any one instance; Start clears it before reloading from disk.
	/// </summary>
	private static List<string> currencyTransactionsBlobList = new List<string>(0);

	private static readonly string blobFileName = "currency_transaction";

	/// <summary>
	/// Blocks a second upload while one is pending; the success or error callback resets it.
	/// </summary>
	private bool uploading;

	private static SVBlobIO currencyTransactionsBlobIO;

	private SVGameManager gameManager;

	private static bool requestSaveBlob;
	static StringBuilder _stringBuilder = new StringBuilder();

	private static readonly string blobName = "currency_log";

	public void Awake()
	{
		currencyTransactionsBlobIO = new SVBlobIO(blobFileName, false);
	}

	public void Start()
	{
		gameManager = SVGameManager.Instance;
		if (gameManager != null)
		{
			gameManager.CloudSyncUploadedSuccessfully += UploadBlob;
		}
		currencyTransactionsBlobList.Clear();
		currencyTransactionsBlobIO.ReadContentsFromLocalStorageImmediate(true);
		if (currencyTransactionsBlobIO.Contents != null)
		{
			// The stored contents are a JSON array of strings, and each element is cast to string.
			List<object> list = (List<object>)Json.Deserialize(currencyTransactionsBlobIO.Contents);
			if (list != null)
			{
				foreach (object item in list)
				{
					currencyTransactionsBlobList.Add((string)item);
				}
			}
		}
		StartCoroutine(PeriodicSaveBlob());
	}

	private void OnDestroy()
	{
		if (gameManager != null)
		{
			gameManager.CloudSyncUploadedSuccessfully -= UploadBlob;
		}
	}

	private IEnumerator PeriodicSaveBlob()
	{
		// Checks once a second, so many transactions in that interval cost a single disk write.
		while (true)
		{
			if (requestSaveBlob)
			{
				WriteBlobToDisk();
				requestSaveBlob = false;
			}
			yield return new WaitForSeconds(1f);
		}
	}

	public static void AddCurrencyTransaction(string reason, string currency, int amount, string itemDescription = null)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("reason", reason);
		dictionary.Add("currency", currency);
		dictionary.Add("amount", WellezoConvert.ToStringInvariant(amount));
		dictionary.Add("created_time", WellezoConvert.ToStringInvariant(SVTime.CurrentUnix()));
		dictionary.Add("id", SVSystemInfo.deviceUniqueIdentifier);
		dictionary.Add("itemDescription", itemDescription);
		if (InventoryHelper.Currency != null)
		{
			// The running total is included only when the currency inventory exists.
			dictionary.Add("total", InventoryHelper.Currency.GetCount(currency).ToString());
		}
		StringBuilder stringBuilder = new StringBuilder();
		foreach (KeyValuePair<string, string> item in dictionary)
		{
			// Produces entries like "reason:shop;currency:coins;amount:5;..."; a null
			// itemDescription becomes "itemDescription:;".
			stringBuilder.Append(item.Key + ":" + item.Value + ";");
		}
		currencyTransactionsBlobList.Add(stringBuilder.ToString());
		requestSaveBlob = true;
	}

	private static void WriteBlobToDisk()
	{
		string contents = Json.Serialize(currencyTransactionsBlobList);
		currencyTransactionsBlobIO.Contents = contents;
		currencyTransactionsBlobIO.CompressedContents = null;
		currencyTransactionsBlobIO.WriteContentsToLocalStorageImmediate();
	}

	public void UploadBlob()
	{
		if (uploading)
		{
			return;
		}
		// Captured before sending, so entries added during the upload survive RemoveRange.
		int uploadCount = currencyTransactionsBlobList.Count;
		if (uploadCount <= 0)
		{
			return;
		}
		uploading = true;
		_stringBuilder.Length = 0;
		_stringBuilder.Capacity = 0;
		
		foreach (string currencyTransactionsBlob in currencyTransactionsBlobList)
		{
			// Each entry is JSON-quoted and followed by a comma, e.g. two entries give
			// "\"a\",\"b\",", with a trailing comma.
			_stringBuilder.Append(Json.Serialize(currencyTransactionsBlob) + ",");
		}
		string blob = (_stringBuilder).ToString();
		MobileStorageOpSuccessHandler successCallback = delegate
		{
			// Removes only the uploaded entries, then saves the shortened list.
			currencyTransactionsBlobList.RemoveRange(0, uploadCount);
			WriteBlobToDisk();
			uploading = false;
		};
		MobileStorageManager.Instance.SaveAppendBlob(blobName, blob, WellezoConvert.ToStringInvariant(SVGameManager.PlayerID), successCallback, SaveRequestsErrorCallback);
	}

	/// <summary>
	/// On failure the entries stay in the list and are sent again on the next sync event.
	/// </summary>
	private void SaveRequestsErrorCallback(string statusCode, string statusDetail)
	{
		uploading = false;
	}
}
