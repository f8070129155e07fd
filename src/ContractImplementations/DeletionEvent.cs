/*
 * Reports a deletion summary as an analytics event. It implements only the scan interface, so
 * click dispatch ignores it.
 */
using System.Collections.Generic;
using TelveZa.Contracts;
using Microsoft.AppCenter.Analytics;


namespace TelveZa.ContractImplementations
{
    class DeletionEvent : IScanEventTrack
    {
        public DeletionEvent()
        {
        }

        public void SendScanSummary(Dictionary<string, string> scandata)
        {
            var eventname = "Duplicates deletion summary";
            var props = new Dictionary<string, string>();
            // Reads the Info key, not FilesInfo, so callers must fill in that key.
            props.Add("Details", scandata["Info"]);
            Analytics.TrackEvent(eventname, props);

        }
    }
}
