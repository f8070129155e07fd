/*
 * Fetches a published version code from a JSON document over HTTP and compares it with the
 * built-in version to decide whether the installed app is current. Any failure along the way
 * counts as up to date.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TelveZa.Utilities
{
    class WebServicesUtility
    {
        const string AppKey = "dc-android-latest";
        const string RequestUri = "https://lanmetec.com/custom_scripts/App_Versions_Info.json";

        private static async Task<string> GetAppVersionInfo()
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    HttpResponseMessage httpResponseMessage = await client.GetAsync(Plugin.Settings.CrossSettings.Current.GetValueOrDefault("VersionInfoUri", RequestUri));

                    if (httpResponseMessage.IsSuccessStatusCode)
                    {
                        var jsonResponseString = await httpResponseMessage.Content.ReadAsStringAsync();

                        JObject rootObj = JObject.Parse(jsonResponseString);
                        // Interpolation turns a missing key into an empty string, not null, and
                        // the caller's parse then rejects it.
                        var val = $"{rootObj[AppKey]}";

                        return val;
                    }
                    else
                    {
                        return default;
                    }
                }
            }
            catch (Exception ex)
            {
                // Network and parse errors are reported to crash analytics and return null.
                Crashes.TrackError(ex);
                return default;
            }
        }

        internal static async Task<bool> IsUpdatedVersionInstalled()
        {
            var appcode = await GetAppVersionInfo();

            if (appcode is null)
            {
                return true;
            }
            else
            {
                if (!int.TryParse(appcode, out var versioncode))
                {
                    return true;
                }

                // Returns false only when the remote code is greater; remote 344 against 343 means
                // an update exists, while an equal or lower code counts as installed.
                return DataStore.CurrentAppVersion < versioncode ? false : true;
            }

        }


    }
}
