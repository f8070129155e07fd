/*
 * Exposes the shared Plugin.Settings store, read again from CrossSettings on each access.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace TelveZa.Helpers
{
	public class DCSettings
	{
		 internal static ISettings? AppSettings => CrossSettings.Current;
	}
}
