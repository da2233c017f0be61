using System.Collections.Generic;
using Wellezo.Core.Util;

namespace Wellezo.Payments.IAP.Impl
{
    /// <summary>
    /// The result from a backend service call made by IAP code.
    /// </summary>
    public class InAppPurchaseServiceResult : Result
    {
        /// <summary>
        /// Constructs a successful result with a response dictionary.
        /// </summary>
        /// <param name="response">The parsed Json response from the service call.</param>
        public InAppPurchaseServiceResult(Dictionary<string, object> response)
        {
            // On success, Response holds the parsed JSON as a key-to-object map.
            Response = response;
        }

        /// <summary>
        /// Constructs a failed result with the specified error information.
        /// </summary>
        /// <param name="error">Error information</param>
        public InAppPurchaseServiceResult(ErrorInfo error) : base(error)
        {
            // A failed result always has a null Response, so callers must check success before
            // reading it.
            Response = null;
        }

        /// <summary>
        /// The parsed Json response from the service call.
        /// </summary>
        public Dictionary<string, object> Response { get; private set; }
    }
}
