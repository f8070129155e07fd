/*
 * Buckets DuplicateItemModel items by Size as candidate duplicate groups. Each method first drops
 * items that FileContentModelComparer treats as equal, then groups by size. The sort variants
 * apply an ordering before that. LINQ Distinct keeps the first occurrence, and GroupBy keeps
 * source order for groups and their elements. So the ordering decides which equal item survives
 * and the order both within and across groups. Results are deferred and are re-evaluated on each
 * enumeration.
 */
using System.Collections.Generic;
using DCAndroid.Data.Models;
using TelveZa.Contracts;
using TelveZa.ContractImplementations;
using System.Linq;

namespace TelveZa.Services
{
    class DuplicatesGroupingBySameSizeService : IDuplicatesGroupingService<long>
    {
        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetGroups(IEnumerable<DuplicateItemModel> fileContentModels)
        {
            // Unordered variant: groups and their items follow the order of the input sequence.
            return fileContentModels.Distinct(new FileContentModelComparer()).GroupBy(x => x.Size);
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsByCreatedDateNewFirst(IEnumerable<DuplicateItemModel> fileContentModels)
        {
            // Sorting before Distinct makes the newest of any comparer-equal items the one that is
            // kept.
            return fileContentModels.OrderByDescending(x => x.CreatedDateStamp).Distinct(new FileContentModelComparer()).GroupBy(x => x.Size);
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsByCreatedDateOldFirst(IEnumerable<DuplicateItemModel> fileContentModels)
        {
            return fileContentModels.OrderBy(x => x.CreatedDateStamp).Distinct(new FileContentModelComparer()).GroupBy(x => x.Size);
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsByName(IEnumerable<DuplicateItemModel> fileContentModels)
        {
            return fileContentModels.OrderBy(x => x.Name).Distinct(new FileContentModelComparer()).GroupBy(x => x.Size);
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsByNameDescending(IEnumerable<DuplicateItemModel> fileContentModels)
        {
            return fileContentModels.OrderByDescending(x => x.Name).Distinct(new FileContentModelComparer()).GroupBy(x => x.Size);
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsByNameLength(IEnumerable<DuplicateItemModel> fileContentModels)
        {
            // Orders by character count: names of length 5 and 12 put the 5-character item first
            // in its size group.
            return fileContentModels.OrderBy(x => x.Name.Length).Distinct(new FileContentModelComparer()).GroupBy(x => x.Size);
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsByNameLengthDescending(IEnumerable<DuplicateItemModel> fileContentModels)
        {
            return fileContentModels.OrderByDescending(x => x.Name.Length).Distinct(new FileContentModelComparer()).GroupBy(x => x.Size);
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsByPath(IEnumerable<DuplicateItemModel> fileContentModels)
        {
            // Orders by path length, not path text: paths of length 12 and 30 put the 12 first.
            return fileContentModels.OrderBy(x => x.Path.Length).Distinct(new FileContentModelComparer()).GroupBy(x => x.Size);
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsByPathDescending(IEnumerable<DuplicateItemModel> fileContentModels)
        {
            return fileContentModels.OrderByDescending(x => x.Path.Length).Distinct(new FileContentModelComparer()).GroupBy(x => x.Size);
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsBySize(IEnumerable<DuplicateItemModel> fileContentModels)
        {
            // Here the sort key equals the grouping key, so groups come out in ascending size
            // order, for example 10, 20, 50.
            return fileContentModels.OrderBy(x => x.Size).Distinct(new FileContentModelComparer()).GroupBy(x => x.Size);
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsBySizeDescending(IEnumerable<DuplicateItemModel> fileContentModels)
        {
            // Descending size sort yields the largest-size groups first.
            return fileContentModels.OrderByDescending(x => x.Size).Distinct(new FileContentModelComparer()).GroupBy(x => x.Size);
        }
    }
}
