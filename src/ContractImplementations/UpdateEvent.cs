/*
 * Puts the caller's content into the event name; null content leaves the name ending at the dash.
 */
using TelveZa.Contracts;
using Microsoft.AppCenter.Analytics;

namespace TelveZa.ContractImplementations
{
    class UpdateEvent : IClickEventTrack
    {
        public UpdateEvent()
        {
        }

        public void SubmitEvent(string content = null)
        {
            Analytics.TrackEvent($"User tried to update from - {content}");
        }
    }
}
