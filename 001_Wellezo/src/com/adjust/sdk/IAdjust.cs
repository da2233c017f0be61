/*
 * Tracker contract covering lifecycle and enable switches, start from a config and event tracking;
 * getIdfa returns its ID, while getGoogleAdId delivers one through a callback.
 */
using System;

namespace com.adjust.sdk
{
	public interface IAdjust
	{
		bool isEnabled ();

		void onPause ();

		void onResume ();

		void setEnabled (bool enabled);

		void setOfflineMode (bool enabled);

		void start (AdjustConfig adjustConfig);

		void trackEvent (AdjustEvent adjustEvent);

		void setDeviceToken (string deviceToken);

		string 	getIdfa ();

		void setReferrer (string referrer);

		void getGoogleAdId (Action<string> onDeviceIdsRead);
	}
}
