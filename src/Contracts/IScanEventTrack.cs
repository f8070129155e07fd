using System.Collections.Generic;

namespace TelveZa.Contracts
{
    /// <summary>
    /// This interface is created for send the event log into original place.
    /// </summary>
    internal interface IScanEventTrack
    {
        /// <summary>
        /// This method will send the scan summary infos to the provider.
        /// </summary>
        /// <param name="scandata">This is the scan sumamry</param>
        void SendScanSummary(Dictionary<string, string> scandata);
    }
}
