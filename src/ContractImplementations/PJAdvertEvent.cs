/*
 * Sends a fixed analytics event for this advert click; nothing from the caller's content is
 * included.
 */
using TelveZa.Contracts;
using Microsoft.AppCenter.Analytics;

namespace TelveZa.ContractImplementations
{
    class PJAdvertEvent : IClickEventTrack
    {
        public PJAdvertEvent()
        {
        }

        public void SubmitEvent(string content = null)
        {
            Analytics.TrackEvent("PDF Jack advert clicked",null);
        }
    }
}
