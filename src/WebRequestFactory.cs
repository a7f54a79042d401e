/*
 * Retries WebRequest.Create up to attempts times and returns the first success, or null if none
 * succeeds.
 */
using System.Net;

internal sealed class WebRequestFactory
{
	public static WebRequest CreateWebRequest(string url, int attempts = 1)
	{
		WebRequest result = null;
		for (int attempt = 1; attempt <= attempts; attempt++)
		{
			try
			{
				result = WebRequest.Create(url);
			}
			catch
			{
				continue;
			}
			break;
		}
		return result;
	}
}
