// Stand-in for the Adjust attribution SDK (com.adjust.sdk), a mobile SDK that no registry serves:
// it sends nothing anywhere, but keeps what the game gives it (the config it started with, the
// session parameters, whether it is enabled, the events tracked) so a test can read them.
using System.Collections.Generic;
using UnityEngine;

namespace com.adjust.sdk
{
	public class AdjustConfig
	{
		public AdjustConfig(string appToken) { AppToken = appToken; }

		public string AppToken { get; private set; }
	}

	public class AdjustEvent
	{
		public AdjustEvent(string eventToken) { EventToken = eventToken; }

		public string EventToken { get; private set; }
	}

	public class Adjust : MonoBehaviour
	{
		public static AdjustConfig StartedWith { get; private set; }
		public static bool Enabled { get; private set; } = true;
		public static readonly Dictionary<string, string> SessionParameters = new Dictionary<string, string>();
		public static readonly List<AdjustEvent> TrackedEvents = new List<AdjustEvent>();

		public static void start(AdjustConfig config) { StartedWith = config; }

		public static void addSessionCallbackParameter(string key, string value) { SessionParameters[key] = value; }

		public static void setEnabled(bool enabled) { Enabled = enabled; }

		/// <summary>Keeps the event while the SDK is started and enabled, as the SDK only sends then.</summary>
		public static void trackEvent(AdjustEvent adjustEvent)
		{
			if (StartedWith != null && Enabled) TrackedEvents.Add(adjustEvent);
		}
	}
}

namespace com.adjust.sdk.purchase
{
	public class ADJPConfig
	{
		public ADJPConfig(string appToken) { AppToken = appToken; }

		public string AppToken { get; private set; }
	}

	public class ADJPVerificationInfo
	{
		public string Message { get; set; }
	}
}
