/*
 * Tracks the settings option as one fixed analytics event. It only handles clicks, so scan
 * summaries skip it.
 */
using Microsoft.AppCenter.Analytics;
using TelveZa.Contracts;

namespace TelveZa.ContractImplementations
{
    class SettingsEvent : IClickEventTrack
    {
        public SettingsEvent() 
        {
        }

        public void SubmitEvent(string content = null)
        {
            Analytics.TrackEvent("Settings option clicked",null);
        }
    }
}
