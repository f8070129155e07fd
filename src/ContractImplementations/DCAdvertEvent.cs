/*
 * Sends one fixed analytics event when this advert is clicked. The content argument is not used.
 */
using TelveZa.Contracts;
using Microsoft.AppCenter.Analytics;


namespace TelveZa.ContractImplementations
{
    class DCAdvertEvent : IClickEventTrack
    {
        public DCAdvertEvent()
        {
        }

        public void SubmitEvent(string content = null)
        {
            Analytics.TrackEvent("Duplicates Cleaner advert clicked",null);
        }
    }
}
