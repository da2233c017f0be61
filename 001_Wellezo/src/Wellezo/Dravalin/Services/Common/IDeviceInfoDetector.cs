/*
 * Obsolete device details contract. ClientId is written Core.Util.ClientId because Core.Platform,
 * imported here, declares its own ClientId.
 */
using System;
using Wellezo.Core.Platform;
using DeviceInfo = Wellezo.Core.Platform.DeviceInfo;

namespace Wellezo.Dravalin.Services.Common
{
    [Obsolete("Use Core.Platform.DeviceInfo class instead")]
    public interface IDeviceInfoDetector
    {
        Core.Util.ClientId ClientId { get; }

        String OperatingSystem { get; }
        String DeviceModel { get; }
        String DeviceUniqueIdentifier { get; }
    }
}
