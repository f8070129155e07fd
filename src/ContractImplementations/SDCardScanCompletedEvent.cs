/*
 * Reports the completed SD card result as an analytics event, copying the caller's Info entry into
 * a Details property.
 */
using System.Collections.Generic;
using TelveZa.Contracts;
using Microsoft.AppCenter.Analytics;

namespace TelveZa.ContractImplementations
{
    class SDCardScanCompletedEvent : IScanEventTrack
    {
        public SDCardScanCompletedEvent()
        {
        }

        public void SendScanSummary(Dictionary<string, string> scandata)
        {
            var eventname = "SD Card Duplicates deletion summary";
            var props = new Dictionary<string, string>();
            // Uses the Info key, as the deletion summary does; a dictionary with only FilesInfo
            // would throw.
            props.Add("Details", scandata["Info"]);
            Analytics.TrackEvent(eventname, props);
        }
    }
}
