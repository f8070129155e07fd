/*
 * Records one fixed analytics event for the news button, with no properties, and ignores the
 * content argument.
 */
using TelveZa.Contracts;
using Microsoft.AppCenter.Analytics;

namespace TelveZa.ContractImplementations
{
    class NewsReadEvent : IClickEventTrack
    {
        public NewsReadEvent()
        {
        }

        public void SubmitEvent(string content = null)
        {
            Analytics.TrackEvent("New Button clicked",null);
        }
    }
}
