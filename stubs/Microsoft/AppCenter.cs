// Stands in for the App Center service (Analytics and Crashes): each event is kept with its
// properties, in the order tracked, and printed; errors are printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static List<(string Name, IDictionary<string, string> Properties)> Events { get; } = new();

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            lock (Events) Events.Add((name, properties));
            Console.WriteLine("analytics: " + name + (properties == null ? "" : " {" + string.Join(", ", properties.Select(p => p.Key + ": " + p.Value)) + "}"));
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            Console.WriteLine("crashes: " + exception.GetType().Name + ": " + exception.Message);
        }
    }
}
