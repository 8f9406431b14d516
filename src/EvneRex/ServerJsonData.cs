/*
 * Holds one serializable record of purchase-check data: app, device and build identity, the
 * receipt and transaction id, error details and several product or device id lists. The validity,
 * error and consumption flags are strings, not booleans.
 */
using System.Collections.Generic;
using System;

namespace EvneRex
{
    [System.Serializable]
    public class ServerJsonData
    {
        public string gameId;
        public string platform;
        public string deviceId;
        public string buildVersion;
        public string packageName;
        public string receipt;
        public string transactionId;
        public string errorCode;
        public string errorMessage;

        public List<string> clientProductIds;
        public List<string> consumedProductIds;
        public List<string> receiptProductIds;
        public List<string> deviceIds;
        /// <summary>
        /// Callers test isValid, isError and isConsumed by comparing text, since none of them is a
        /// bool.
        /// </summary>
        public string isValid;
        public string isError;
        public string isConsumed;
        public string purchaseType;
    }
}
