/*
 * Holds one process-wide HttpClient for the license API that sends a JSON Accept header by
 * default. The client is created lazily by InitializeClient, and ApiClient stays null until that
 * call, so callers must initialize first.
 */
using System.Net.Http;
using System.Net.Http.Headers;

namespace pdfReducer.LicenseApi
{
    public static class ApiHelper
    {
        #region Fields

        private static readonly object lockObject = new object();
        private static bool isClientInitialized = false;
        private static HttpClient apiClient;

        #endregion

        #region Properties

        public static HttpClient ApiClient
        {
            get
            {
                return apiClient;
            }

            private set
            {
                apiClient = value;
            }
        }

        #endregion

        #region Methods

        public static void InitializeClient()
        {
            // Lock-free fast path taken once the client exists.
            if (isClientInitialized)
            {
                return;
            }

            lock (lockObject)
            {
                // Checked again inside the lock so that concurrent first callers create only one
                // client.
                if (isClientInitialized)
                {
                    return;
                }

                // The setter is private, so this method is the only place the shared client is
                // assigned.
                ApiClient = new HttpClient();
                ApiClient.DefaultRequestHeaders.Accept.Clear();
                ApiClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                isClientInitialized = true;
            }
        }

        #endregion
    }
}
