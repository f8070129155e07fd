/*
 * Declares a parameterless callback type that returns nothing, for subscribers to attach handlers.
 */
namespace TelveZa.DataLayer
{
    internal delegate void UpgradeDialogControl_OkButtClick();
}
