/*
 * Declares one method that submits an event, with optional text content.
 */
namespace TelveZa.Contracts
{
    internal interface IClickEventTrack
    {
        void SubmitEvent(string? content = null);
    }
}
