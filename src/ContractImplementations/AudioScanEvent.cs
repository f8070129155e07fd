/*
 * Tracks audio scan clicks as a fixed event, and sends the scan summary's FilesInfo text again
 * under the Details property.
 */
using System.Collections.Generic;
using TelveZa.Contracts;
using Microsoft.AppCenter.Analytics;

namespace TelveZa.ContractImplementations
{
    class AudioScanEvent : IClickEventTrack, IScanEventTrack
    {
        public AudioScanEvent()
        {
        }

        public void SendScanSummary(Dictionary<string, string> scandata)
        {
            var eventname = "AudioFile duplicates summary";
            var props = new Dictionary<string, string>();
            // FilesInfo must be in the dictionary, because the indexer throws on a missing key.
            props.Add("Details", scandata["FilesInfo"]);
            Analytics.TrackEvent(eventname,props);
            
        }

        public void SubmitEvent(string content = null)
        {
            Analytics.TrackEvent("Audio scan clicked",null);
        }
    }
}
