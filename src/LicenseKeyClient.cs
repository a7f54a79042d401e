/*
 * Calls a remote licensing service over HTTP GET to activate, look up, register and deregister
 * permanent licenses, and to request or extend trials. Each public method builds a query from
 * machine and product details, adds its own parameters, and passes it with a relative path to
 * RequestJsonAsync. RequestJsonAsync sends the request through ApiHelper's shared client and
 * deserializes the JSON body. CreateRequest and BuildUri join the base URL, path and escaped query
 * string, and attach an ApiKey header. A failed response becomes a localized license exception
 * when its body holds a recognized error code, and a generic exception otherwise.
 */
using Newtonsoft.Json;
using pdfReducer.Common.Exceptions;
using pdfReducer.LicenseApi;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

internal static class LicenseKeyClient
{
    private static readonly string BaseUrl;
    /// <summary>
    /// Runs once before the class is first used. It fixes the base URL from the "LicenseServerUrl"
    /// app setting, with a fallback, and initializes ApiHelper's client before any request is sent.
    /// </summary>
    static LicenseKeyClient()
    {
        BaseUrl = ConfigurationManager.AppSettings["LicenseServerUrl"] ?? "https://licensing.vendor.example/api/pdfreducerlicensing/licensekey/";
        ApiHelper.InitializeClient();
    }

    /* Permanent Licenses */

    public static Task<string> ActivatePermanentLicense(string activationKey)
    {
        Dictionary<string, string> dictionary = CreateBaseQuery();
        dictionary.Add("activationKey", activationKey);
        return RequestJsonAsync<string>("permanent", dictionary);
    }

    public static Task<ActivationInfo> GetActivationInfoAsync(string licenseKey)
    {
        Dictionary<string, string> dictionary = CreateBaseQuery();
        dictionary.Add("licenseKey", licenseKey);
        return RequestJsonAsync<ActivationInfo>("permanent/activationinfo", dictionary);
    }

    /// <summary>
    /// Blocks the caller until the lookup finishes. The request chain uses ConfigureAwait(false),
    /// so its continuations do not need the caller's synchronization context.
    /// </summary>
    public static ActivationInfo GetActivationInfo(string licenseKey)
    {
        return GetActivationInfoAsync(licenseKey).GetAwaiter().GetResult();
    }

    public static Task<bool> RegisterLicenseAsync(string licenseKey)
    {
        Dictionary<string, string> dictionary = CreateBaseQuery();
        dictionary.Add("licenseKey", licenseKey);
        return RequestJsonAsync<bool>("register", dictionary);
    }

    public static Task<bool> DeregisterLicenseAsync(string licenseKey)
    {
        Dictionary<string, string> dictionary = CreateBaseQuery();
        dictionary.Add("licenseKey", licenseKey);
        return RequestJsonAsync<bool>("deregister", dictionary);
    }

    /* Trial Licenses */

    public static Task<string> RequestTrialAsync(string name, string email)
    {
        Dictionary<string, string> dictionary = CreateBaseQuery();
        dictionary.Add("name", name);
        dictionary.Add("email", email);
        return RequestJsonAsync<string>("trial", dictionary);
    }

    public static Task<bool> ExtendTrialAsync(string licenseKey, string existingLicenseKey)
    {
        Dictionary<string, string> dictionary = CreateBaseQuery();
        dictionary.Add("licenseKey", licenseKey);
        dictionary.Add("existingLicenseKey", existingLicenseKey);
        return RequestJsonAsync<bool>("trialextension", dictionary);
    }

    /// <summary>
    /// Every request carries these four values. A new dictionary is built per call, so the keys
    /// each method adds stay with that request. Adding a key that is already present would throw.
    /// </summary>
    private static Dictionary<string, string> CreateBaseQuery()
    {
        return new Dictionary<string, string>
        {
            { "ProductTitle", AppInfo.GetProductTitle() },
            { "Version", AppVersion.GetFullVersion() },
            { "ComputerName", Environment.MachineName },
            { "MacAddress", HardwareInfo.ResolveMacAddress() }
        };
    }

    private async static Task<string> RequestStringAsync(string path, IDictionary<string, string> query = null)
    {
        using (HttpRequestMessage httpRequestMessage = CreateRequest(HttpMethod.Get, path, query))
        {
            using (HttpResponseMessage httpResponse = await ApiHelper.ApiClient.SendAsync(httpRequestMessage).ConfigureAwait(false))
            {
                // The body is read before the status check so a failed response can still be
                // parsed for error details.
                string @value = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!httpResponse.IsSuccessStatusCode)
                {
                    string message = "Request failed. ";
                    ErrorDetails[] errorDetailsArray = null;
                    // The body may not be a JSON array of ErrorDetails. A parse failure leaves the
                    // array null, which falls through to the generic exception.
                    try
                    {
                        errorDetailsArray = JsonConvert.DeserializeObject<ErrorDetails[]>(@value);
                    }
                    catch
                    {
                    }
                    
                    if (errorDetailsArray != null && errorDetailsArray.Length > 0)
                    {
                        // The first error code that maps to an exception with a non-empty message
                        // is thrown, and any later codes are ignored.
                        foreach (ErrorDetails ed in errorDetailsArray)
                        {
                            LicenseApiException licenseApiException = LicenseApiErrorHelper.GetLocalisedException(ed.ErrorCode);
                            if (licenseApiException != null && !string.IsNullOrEmpty(licenseApiException.Message))
                            {
                                throw licenseApiException;
                            }
                        }
                    }

                    // Reached when the body had no usable error code.
                    throw new Exception(message);
                }
                return @value;
            }
        }
    }

    private async static Task<T> RequestJsonAsync<T>(string path, IDictionary<string, string> query = null)
    {
        // The raw body is deserialized as T. For example, a body of "true" with T as bool gives
        // true.
        return JsonConvert.DeserializeObject<T>(await RequestStringAsync(path, query).ConfigureAwait(false));
    }
    private static HttpRequestMessage CreateRequest(HttpMethod method, string path, IDictionary<string, string> query = null)
    {
        HttpRequestMessage httpRequestMessage = new HttpRequestMessage(method, BuildUri(path, query));
        httpRequestMessage.Headers.Add("ApiKey", "YOUR_API_KEY");
        return httpRequestMessage;
    }

    private static string BuildUri(string path, IDictionary<string, string> query = null)
    {
        // The path is appended with no separator, so BaseUrl must end with '/' for "register" to
        // form a valid segment.
        string uri = BaseUrl + path;
        if (query == null)
        {
            return uri;
        }
        return AppendQueryString(uri, query);
    }

    private static string AppendQueryString(string uri, IEnumerable<KeyValuePair<string, string>> queryString)
    {
        if (uri == null)
        {
            throw new ArgumentNullException("uri");
        }
        if (queryString == null)
        {
            throw new ArgumentNullException("queryString");
        }
        // The fragment is split off so parameters go before '#'. For example, "a/b#x" with k="v 1"
        // becomes "a/b?k=v%201#x".
        int fragmentStart = uri.IndexOf('#');
        string uriWithoutFragment = uri;
        string fragment = "";
        if (fragmentStart != -1)
        {
            fragment = uri.Substring(fragmentStart);
            uriWithoutFragment = uri.Substring(0, fragmentStart);
        }
        bool hasQuery = uriWithoutFragment.IndexOf('?') != -1;
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(uriWithoutFragment);
        foreach (KeyValuePair<string, string> item in queryString)
        {
            // The first parameter uses '?' unless the URI already has a query. All later
            // parameters use '&'.
            stringBuilder.Append(hasQuery ? '&' : '?');
            stringBuilder.Append(Uri.EscapeDataString(item.Key));
            stringBuilder.Append('=');
            // A null value still writes the key, giving "key=" with an empty value.
            stringBuilder.Append(item.Value == null ? null : Uri.EscapeDataString(item.Value));
            hasQuery = true;
        }
        stringBuilder.Append(fragment);
        return stringBuilder.ToString();
    }
}
