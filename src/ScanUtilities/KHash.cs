namespace TelveZa.ScanUtilities
{
    /// <summary>
    /// 32-bit FNV-1a hash over the first bytes of a buffer.
    /// </summary>
    static class KHash
    {
        const uint FnvOffsetBasis = 2166136261;
        const uint FnvPrime = 16777619;

        internal static uint CalculateHash(byte[] data, int length)
        {
            uint hash = FnvOffsetBasis;
            unchecked
            {
                for (int i = 0; i < length; i++)
                {
                    hash ^= data[i];
                    hash *= FnvPrime;
                }
            }
            return hash;
        }
    }
}
