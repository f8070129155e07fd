/*
 * Tracks video scan clicks only. It lacks the scan interface, so video summaries sent through the
 * dispatcher produce no event.
 */
using TelveZa.Contracts;
using Microsoft.AppCenter.Analytics;

namespace TelveZa.ContractImplementations
{
    class VideoScanEvent : IClickEventTrack
    {
        public VideoScanEvent()
        {
        }

        public void SubmitEvent(string content = null)
        {
            Analytics.TrackEvent("Video scan clicked");
        }
    }
}
