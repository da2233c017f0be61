/*
 * Declares every Adjust operation the metrics code relies on as abstract, so callers depend only
 * on this type and a subclass decides how each call reaches the SDK.
 */
namespace Wellezo.Metrics.UserAcquisition
{
    using com.adjust.sdk;
    using UnityEngine;
    
    public abstract class AdjustWrapperBase
    {
        public abstract GameObject CreateAdjustGameObject();

        public abstract void AddPurchaseComponent(GameObject adjustObject);

        public abstract void Initialize(AdjustConfig adjustConfig);

        public abstract void AddSessionCallbackParameter(string key, string value);

        public abstract void SetEnabled(bool enabled);

        public abstract void TrackEvent(AdjustEvent adjustEvent);
    }
}
