/*
 * Checks that the devices a player booted on are remembered across restarts. Between boots the
 * engine loop is reset, but the save folder set up by EngineTest stays the same, so stored device
 * data survives. Booting again on a known device must not raise the count.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class DeviceManagerTests : EngineTest
	{
		[Fact]
		public void TheDevicesThePlayerUsedAreCountedAcrossRestarts()
		{
			string firstDevice = SystemInfo.deviceUniqueIdentifier;
			try
			{
				Boot();
				Assert.True(DeviceManager.Instance.IsSingleDevice());
				EngineLoop.Quit();

				EngineLoop.Reset();
				SystemInfo.deviceUniqueIdentifier = "tablet";
				Boot();
				Assert.True(DeviceManager.Instance.IsDoubleDevice());
				EngineLoop.Quit();

				EngineLoop.Reset();
				Boot();
				Assert.True(DeviceManager.Instance.IsDoubleDevice());
			}
			finally
			{
				// The device identifier is static, so it is restored for later tests.
				SystemInfo.deviceUniqueIdentifier = firstDevice;
			}
		}
	}
}
