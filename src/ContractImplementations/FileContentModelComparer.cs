/*
 * Treats two DuplicateItemModel objects as equal when their Path strings match exactly, case
 * included, and hashes by Path so hashing agrees with equality; a null item or Path throws.
 */
using System.Collections.Generic;
using DCAndroid.Data.Models;

namespace TelveZa.ContractImplementations
{
    class FileContentModelComparer : IEqualityComparer<DuplicateItemModel>
    {
        public bool Equals(DuplicateItemModel x, DuplicateItemModel y)
        {
            return x.Path == y.Path;
        }

        public int GetHashCode(DuplicateItemModel obj)
        {
            return obj.Path.GetHashCode();
        }
    }
}
