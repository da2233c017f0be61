using System.Collections.Generic;
using UnityEngine;

namespace Legacy.Wellezo.Dravalin
{
	/// <summary>
	/// The maker's SDK on the game's object: it runs the SDK's coroutines, holds its HTTP calls,
	/// and completes or fails the calls that the SDK's channels were handed by callback id.
	/// </summary>
	public class DRAVALINComponent : MonoBehaviour
	{
		public static DRAVALINComponent Singleton { get; private set; }

		private void Awake()
		{
			Singleton = this;
		}

		private void OnDestroy()
		{
			if (Singleton == this)
			{
				Singleton = null;
			}
		}

		public void CallbackComplete(string callbackId)
		{
			Answer(callbackId, "response", new Dictionary<string, object>());
		}

		public void CallbackError(string callbackId)
		{
			Answer(callbackId, "responseError", "error");
		}

		private static void Answer(string callbackId, string field, object value)
		{
			WellezoCallbackHelper.HandleCallbacks(MarshalUtils.EncodeToJson(new Dictionary<string, object> { { field, value }, { "callbackKey", callbackId } }));
		}
	}
}
