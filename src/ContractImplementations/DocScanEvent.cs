/*
 * Tracks document scan clicks and sends the document scan summary, copying the FilesInfo text into
 * a Details property.
 */
using System.Collections.Generic;
using TelveZa.Contracts;
using Microsoft.AppCenter.Analytics;

namespace TelveZa.ContractImplementations
{
    class DocScanEvent : IClickEventTrack, IScanEventTrack
    {
        public DocScanEvent()
        {
        }

       

        public void SendScanSummary(Dictionary<string, string> scandata)
        {
            var eventname = "DocumentFile duplicates summary";
            var props = new Dictionary<string, string>();
            // The summary dictionary must hold FilesInfo, because a missing key throws
            // KeyNotFoundException here.
            props.Add("Details", scandata["FilesInfo"]);
            Analytics.TrackEvent(eventname, props);
        }

        public void SubmitEvent(string content = null)
        {
            Analytics.TrackEvent("Documents scan clicked",null);
        }
    }
}
