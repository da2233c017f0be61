/*
 * Implements the wrapper contract by passing each call unchanged to the static Adjust SDK methods.
 * It also builds the scene object named "Adjust" that holds the SDK's Adjust component.
 */
namespace Wellezo.Metrics.UserAcquisition
{
    using com.adjust.sdk;
    using UnityEngine;

    public class AdjustWrapper : AdjustWrapperBase
    {
        internal const string AdjustObjectName = "Adjust";
        
        public AdjustWrapper() {}

        #region implemented abstract members of AdjustWrapperBase

        public override GameObject CreateAdjustGameObject()
        {
            var adjustObject = new GameObject(AdjustObjectName);
            // The returned object already carries the Adjust component, and the caller keeps the
            // reference.
            adjustObject.AddComponent<Adjust>();

            return adjustObject;
        }

        /// <summary>
        /// Leaves the given object unchanged, because no purchase component is attached.
        /// </summary>
        public override void AddPurchaseComponent(GameObject adjustObject) {}

        public override void Initialize(AdjustConfig adjustConfig)
        {
            // The whole config goes to the SDK's start call, and no field is checked or defaulted
            // here.
            Adjust.start(adjustConfig);
        }

        public override void AddSessionCallbackParameter(string key, string value)
        {
            Adjust.addSessionCallbackParameter(key, value);
        }

        public override void SetEnabled(bool enabled) 
        {
            Adjust.setEnabled(enabled);   
        }

        public override void TrackEvent(AdjustEvent adjustEvent)
        {
            Adjust.trackEvent(adjustEvent);
        }

        #endregion
    }
}
