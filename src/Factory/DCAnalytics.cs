/*
 * Maps an event type to an analytics event object and sends either a click or a scan summary
 * through it. A new object is created for each call and then cast to the interface needed. If the
 * type is unmapped, or its object lacks that interface, the call does nothing and reports nothing.
 */
using System;
using TelveZa.Contracts;
using TelveZa.ContractImplementations;
using TelveZa.DataLayer;
namespace TelveZa.Factory
{
    sealed class DCAnalytics
    {
        /// <summary>
        /// Returns a new object typed as Object, so one switch serves both interfaces. Unmapped
        /// values return null.
        /// </summary>
        private static Object GetEventType(CommonPageData.EventType eventType)
        {
            switch (eventType)
            {
                case CommonPageData.EventType.ImageScanClicked:
                    return new ImageScanEvent();
                case CommonPageData.EventType.AudioScanClicked:
                    return new AudioScanEvent();
                case CommonPageData.EventType.VideoScanClicked:
                    return new VideoScanEvent();
                case CommonPageData.EventType.DocsScanClicked:
                    return new DocScanEvent();
                case CommonPageData.EventType.APKScanClicked:
                    return new APKScanEvent();
                case CommonPageData.EventType.SettingsScanClicked:
                    return new SettingsEvent();
                case CommonPageData.EventType.AboutScanClicked:
                    return new AboutEvent();
                case CommonPageData.EventType.UpdateClicked:
                    return new UpdateEvent();
                case CommonPageData.EventType.DeleteClicked:
                    return new DeletionEvent();
                case CommonPageData.EventType.PJAdvertClicked:
                    return new PJAdvertEvent();
                case CommonPageData.EventType.DCAdvertClicked:
                    return new DCAdvertEvent();
                case CommonPageData.EventType.NewsClicked:
                    return new NewsReadEvent();
                case CommonPageData.EventType.SDCardScanCompleted:
                    return new SDCardScanCompletedEvent();
                default:
                    return null;
            }

        }

        /// <summary>
        /// For example, DeleteClicked yields a deletion event, which only tracks scan summaries, so
        /// no click is sent.
        /// </summary>
        internal static void SendClickEvent(CommonPageData.EventType eventType, string content = null)
        {
            (GetEventType(eventType) as IClickEventTrack)?.SubmitEvent(content);
        }

        /// <summary>
        /// The dictionary is passed on unchanged and each implementation reads its own key from it.
        /// VideoScanClicked sends nothing here, because its object only tracks clicks.
        /// </summary>
        internal static void SendScanSummary(CommonPageData.EventType eventType, System.Collections.Generic.Dictionary<string, string> scan_data)
        {
            (GetEventType(eventType) as IScanEventTrack)?.SendScanSummary(scan_data);
        }
    }

}
