/*
 * Records one fixed analytics event name when the about option is used, and ignores any content
 * passed in.
 */
using Microsoft.AppCenter.Analytics;
using TelveZa.Contracts;

namespace TelveZa.ContractImplementations
{
    class AboutEvent : IClickEventTrack
    {
        public AboutEvent()
        {
        }

        public void SubmitEvent(string content = null)
        {
            Analytics.TrackEvent("About option clicked",null);
        }
    }
}
