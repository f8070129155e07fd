/*
 * Handles image scans for analytics: a fixed click event, and a summary event whose Details
 * property carries the FilesInfo text.
 */
using TelveZa.Contracts;
using Microsoft.AppCenter.Analytics;
using System.Collections.Generic;

namespace TelveZa.ContractImplementations
{
    class ImageScanEvent : IClickEventTrack, IScanEventTrack
    {
        public ImageScanEvent()
        {
        }

        public void SendScanSummary(Dictionary<string, string> scandata)
        {
            var eventname = "ImageFile duplicates summary";
            var props = new Dictionary<string, string>();
            // A null dictionary or a missing FilesInfo key throws before anything is sent.
            props.Add("Details", scandata["FilesInfo"]);
            Analytics.TrackEvent(eventname,props);

        }

        public void SubmitEvent(string content = null)
        {
            Analytics.TrackEvent("Image scan clicked", null);
        }
    }
}
