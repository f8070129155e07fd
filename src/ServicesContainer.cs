/*
 * Process-wide single instances: the file storage service, the billing service, and a settable
 * cancellation token source that the scanning code reads its token from. A replaced source does
 * not affect tokens already taken.
 */
using System.Threading;
using TelveZa.ContractImplementations;
using TelveZa.Contracts;

namespace TelveZa
{
    static class ServicesContainer
    {
        internal static IFileStorageContextService FileStorageContextService { get; } = new DBContextService();

        internal static IGoogleBillingService GoogleBillingService { get; } = new GoogleBillingService();

        internal static CancellationTokenSource GlobalCancellationTokenSource { get; set; } = new CancellationTokenSource();
    }
}
