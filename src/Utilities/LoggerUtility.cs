using Serilog;

namespace TelveZa.Utilities
{
    static class LoggerUtility
    {
        /// <summary>
        /// Sends the Serilog log to the given file. The file is opened on the first event written.
        /// </summary>
        internal static void ConfigureLogger(string logFilePath)
        {
            Log.CloseAndFlush();
            Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Debug()
                .WriteTo.File(logFilePath, rollOnFileSizeLimit: true)
                .CreateLogger();
        }

        internal static void CloseLogger()
        {
            Log.CloseAndFlush();
        }
    }
}
