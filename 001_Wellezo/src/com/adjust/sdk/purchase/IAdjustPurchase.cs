/*
 * Purchase verification contract: Init takes a config, the iOS call takes a receipt and
 * transaction ID with sceneName defaulting to "AdjustPurchase", and the Android call reports
 * through a callback.
 */
using System;

namespace com.adjust.sdk.purchase
{
    public interface IAdjustPurchase
    {
        void Init(ADJPConfig config);

        void VerifyPurchaseiOS(string receipt,
                               string transactionId,
                               string sceneName = "AdjustPurchase");

        void VerifyPurchaseAndroid(string itemSku,
                                   string itemToken,
                                   string developerPayload,
                                   Action<ADJPVerificationInfo> verificationInfoCallback);
    }
}
