/*
 * Groups DuplicateItemModel items by their NSHash key after removing items that
 * FileContentModelComparer treats as equal. Every method has the same shape: optionally sort, then
 * Distinct, then GroupBy. The sort key differs from the group key, so the sort orders the groups
 * by their first item and orders the items within each group. Distinct keeps the first item of
 * each equal set, so the sort also decides which copy remains. The queries are deferred and read
 * the input on each enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using DCAndroid.Data.Models;
using TelveZa.ContractImplementations;
using TelveZa.Contracts;

namespace TelveZa.Services
{
    internal class DuplicatesGroupingBySameNameSizeService : IDuplicatesGroupingService<string>
    {
        public IEnumerable<IGrouping<string, DuplicateItemModel>> GetGroups(
            IEnumerable<DuplicateItemModel> fileContentModels)
        {
            // Without sorting, groups appear in the order each NSHash value first occurs. Items
            // whose NSHash is null still form a group of their own.
            return fileContentModels.Distinct(new FileContentModelComparer()).GroupBy(x => x.NSHash);
        }

        public IEnumerable<IGrouping<string, DuplicateItemModel>> GetSortedGroupsByCreatedDateNewFirst(
            IEnumerable<DuplicateItemModel> fileContentModels)
        {
            // Newest first: each group lists its newest item first, and groups are ordered by the
            // stamp of their newest member.
            return fileContentModels
                .OrderByDescending(x => x.CreatedDateStamp)
                .Distinct(new FileContentModelComparer()).GroupBy(x => x.NSHash);
        }

        public IEnumerable<IGrouping<string, DuplicateItemModel>> GetSortedGroupsByCreatedDateOldFirst(
            IEnumerable<DuplicateItemModel> fileContentModels)
        {
            return fileContentModels
                .OrderBy(x => x.CreatedDateStamp)
                .Distinct(new FileContentModelComparer()).GroupBy(x => x.NSHash);
        }

        /// <summary>
        /// Example: x.png (NSHash h2), a.png (h1) and m.png (h2) sorted by Name give group h1
        /// [a.png] and then group h2 [m.png, x.png].
        /// </summary>
        public IEnumerable<IGrouping<string, DuplicateItemModel>> GetSortedGroupsByName(
            IEnumerable<DuplicateItemModel> fileContentModels)
        {
            return fileContentModels
                .OrderBy(x => x.Name)
                .Distinct(new FileContentModelComparer()).GroupBy(x => x.NSHash);
        }

        public IEnumerable<IGrouping<string, DuplicateItemModel>> GetSortedGroupsByNameDescending(
            IEnumerable<DuplicateItemModel> fileContentModels)
        {
            return fileContentModels
                .OrderByDescending(x => x.Name)
                .Distinct(new FileContentModelComparer()).GroupBy(x => x.NSHash);
        }

        /// <summary>
        /// Uses Name.Length, so Name must be non-null for every item. Ties in length keep their
        /// input order because OrderBy is stable.
        /// </summary>
        public IEnumerable<IGrouping<string, DuplicateItemModel>> GetSortedGroupsByNameLength(
            IEnumerable<DuplicateItemModel> fileContentModels)
        {
            return fileContentModels
                .OrderBy(x => x.Name.Length)
                .Distinct(new FileContentModelComparer()).GroupBy(x => x.NSHash);
        }

        public IEnumerable<IGrouping<string, DuplicateItemModel>> GetSortedGroupsByNameLengthDescending(
            IEnumerable<DuplicateItemModel> fileContentModels)
        {
            return fileContentModels
                .OrderByDescending(x => x.Name.Length)
                .Distinct(new FileContentModelComparer()).GroupBy(x => x.NSHash);
        }

        /// <summary>
        /// Orders by Path.Length rather than by path text, so each group starts with its
        /// shortest-path item.
        /// </summary>
        public IEnumerable<IGrouping<string, DuplicateItemModel>> GetSortedGroupsByPath(
            IEnumerable<DuplicateItemModel> fileContentModels)
        {
            return fileContentModels
                .OrderBy(x => x.Path.Length)
                .Distinct(new FileContentModelComparer()).GroupBy(x => x.NSHash);
        }

        public IEnumerable<IGrouping<string, DuplicateItemModel>> GetSortedGroupsByPathDescending(
            IEnumerable<DuplicateItemModel> fileContentModels)
        {
            return fileContentModels
                .OrderByDescending(x => x.Path.Length)
                .Distinct(new FileContentModelComparer()).GroupBy(x => x.NSHash);
        }

        public IEnumerable<IGrouping<string, DuplicateItemModel>> GetSortedGroupsBySize(
            IEnumerable<DuplicateItemModel> fileContentModels)
        {
            // Ascending Size: each group opens with its smallest item. Groups follow the size of
            // their smallest member.
            return fileContentModels
                .OrderBy(x => x.Size)
                .Distinct(new FileContentModelComparer()).GroupBy(x => x.NSHash);
        }

        public IEnumerable<IGrouping<string, DuplicateItemModel>> GetSortedGroupsBySizeDescending(
            IEnumerable<DuplicateItemModel> fileContentModels)
        {
            // Descending Size: among items the comparer merges, the largest is the one kept.
            return fileContentModels
                .OrderByDescending(x => x.Size)
                .Distinct(new FileContentModelComparer()).GroupBy(x => x.NSHash);
        }
    }
}
