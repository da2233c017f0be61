/*
 * Implements IDeviceInfoDetector by passing each property read to the matching static member of
 * Core.Platform.DeviceInfo. It keeps no state, so values reflect that class at the time of each
 * read. The Obsolete attribute makes the compiler warn on use.
 */
using System;
using Wellezo.Core.Util;

namespace Wellezo.Dravalin.Services.Common
{
    [Obsolete("Use Core.Platform.DeviceInfo class instead")]
    public class UnityDeviceInfoDetector : IDeviceInfoDetector
    {
        public static bool? OverrideIsTablet
        {
            get { return Core.Platform.DeviceInfo.OverrideIsTablet; }
        }
        
        public ClientId ClientId
        {
            // The cast turns the platform's client id value into this namespace's ClientId type.
            get { return (ClientId)Core.Platform.DeviceInfo.ClientId; }
        }

        public string OperatingSystem
        {
            get { return Core.Platform.DeviceInfo.OperatingSystem; }
        }

        public string DeviceModel
        {
            get { return Core.Platform.DeviceInfo.DeviceModel; }
        }

        public string DeviceUniqueIdentifier
        {
            get { return Core.Platform.DeviceInfo.DeviceUniqueIdentifier; }
        }
    }
}
