/*
 * Sends a fixed event for package scan clicks, and forwards the scan's files summary as a single
 * Details property.
 */
using TelveZa.Contracts;
using Microsoft.AppCenter.Analytics;
using System.Collections.Generic;

namespace TelveZa.ContractImplementations
{
    class APKScanEvent : IClickEventTrack, IScanEventTrack
    {
        public APKScanEvent()
        {
        }

        public void SendScanSummary(Dictionary<string, string> scandata)
        {
            var eventname = "APK_File duplicates summary";
            var props = new Dictionary<string, string>();
           // The caller must supply a FilesInfo entry; a missing key throws instead of sending an
           // empty summary.
           props.Add("Details", scandata["FilesInfo"]);
            Analytics.TrackEvent(eventname,props);
            
        }

        public void SubmitEvent(string content = null)
        {
            Analytics.TrackEvent("APK scan clicked",null);
        }
    }
}
