using UnityEngine;

namespace Wellezo.Core.Platform
{
	/// <summary>The device the game runs on, as the services identify it.</summary>
	public static class DeviceInfo
	{
		/// <summary>Set to force the device to count as a tablet (true) or not (false).</summary>
		public static bool? OverrideIsTablet { get; set; }

		/// <summary>The client the services know this device as: a PC outside the phone and tablet players.</summary>
		public static ClientId ClientId
		{
			get
			{
				switch (Application.platform)
				{
					case RuntimePlatform.Android: return OverrideIsTablet == true ? ClientId.AndroidTablet : ClientId.AndroidPhone;
					case RuntimePlatform.IPhonePlayer: return OverrideIsTablet == true ? ClientId.iPad : ClientId.iPhone;
					default: return ClientId.PC;
				}
			}
		}

		public static string OperatingSystem { get { return SystemInfo.operatingSystem; } }

		public static string DeviceModel { get { return SystemInfo.deviceModel; } }

		public static string DeviceUniqueIdentifier { get { return SystemInfo.deviceUniqueIdentifier; } }
	}
}
