/*
 * Declares two asynchronous true-or-false queries about one-time and subscription license
 * purchases.
 */
using System.Threading.Tasks;

namespace TelveZa.Contracts
{
    internal interface ILicenseCheckService
    {
        Task<bool> IsOneTimeLicensePurchased();
        Task<bool> IsSubscriptionLicensePurchased();
    }
}
