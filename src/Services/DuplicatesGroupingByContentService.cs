/*
 * Groups duplicate-file records by Hash and returns only the groups with at least two records.
 * Every method builds the same deferred LINQ pipeline: an optional ordering, then Distinct with
 * FileContentModelComparer, then GroupBy on Hash, then a filter on group size. The methods differ
 * only in the ordering key and its direction. That ordering sets the order of the groups and of
 * the records inside each group.
 */
using DCAndroid.Data.Models;
using TelveZa.ContractImplementations;
using TelveZa.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace TelveZa.Services
{
    internal class DuplicatesGroupingByContentService : IDuplicatesGroupingService<long>
    {
        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetGroups(IEnumerable<DuplicateItemModel> DuplicateItemModels)
        {
            // Skip(1).Any() keeps a group once a second element is found, without counting the
            // whole group. For example, A and B with hash 5 and C with hash 7 yield only the group
            // 5 holding [A, B]. Nothing runs until the result is enumerated, and each enumeration
            // repeats the whole pipeline.
            return DuplicateItemModels.Distinct(new FileContentModelComparer()).GroupBy(x => x.Hash).Where(x => x.Skip(1).Any());
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsByCreatedDateNewFirst(IEnumerable<DuplicateItemModel> DuplicateItemModels)
        {
            // Ordering comes before Distinct because Distinct keeps the first of any records the
            // comparer treats as equal. Here the newest such record survives. GroupBy then emits
            // groups in order of each hash's first record and keeps that order inside each group.
            return DuplicateItemModels.OrderByDescending(x => x.CreatedDateStamp).Distinct(new FileContentModelComparer())
                                      .GroupBy(x => x.Hash)
                                      .Where(x => x.Skip(1).Any());
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsByCreatedDateOldFirst(IEnumerable<DuplicateItemModel> DuplicateItemModels)
        {
            // The mirror of the newest-first ordering, so among comparer-equal records the oldest
            // is kept.
            return DuplicateItemModels.OrderBy(x => x.CreatedDateStamp).Distinct(new FileContentModelComparer())
                                      .GroupBy(x => x.Hash)
                                      .Where(x => x.Skip(1).Any());
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsByName(IEnumerable<DuplicateItemModel> DuplicateItemModels)
        {
            return DuplicateItemModels.OrderBy(x => x.Name).Distinct(new FileContentModelComparer())
                                      .GroupBy(x => x.Hash)
                                      .Where(x => x.Skip(1).Any());
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsByNameDescending(IEnumerable<DuplicateItemModel> DuplicateItemModels)
        {
            return DuplicateItemModels.OrderByDescending(x => x.Name).Distinct(new FileContentModelComparer())
                                      .GroupBy(x => x.Hash)
                                      .Where(x => x.Skip(1).Any());
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsByNameLength(IEnumerable<DuplicateItemModel> DuplicateItemModels)
        {
            // The key is Name.Length, so Name must be non-null for every record. Names of equal
            // length keep their input order, because OrderBy is a stable sort.
            return DuplicateItemModels.OrderBy(x => x.Name.Length).Distinct(new FileContentModelComparer())
                                      .GroupBy(x => x.Hash)
                                      .Where(x => x.Skip(1).Any());
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsByNameLengthDescending(IEnumerable<DuplicateItemModel> DuplicateItemModels)
        {
            return DuplicateItemModels.OrderByDescending(x => x.Name.Length).Distinct(new FileContentModelComparer())
                                      .GroupBy(x => x.Hash)
                                      .Where(x => x.Skip(1).Any());
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsByPath(IEnumerable<DuplicateItemModel> DuplicateItemModels)
        {
            // The key is the length of Path, not its text. For example, "/a/bb" (5) sorts before
            // "/a/b/c" (6), and paths of equal length keep their input order.
            return DuplicateItemModels.OrderBy(x => x.Path.Length).Distinct(new FileContentModelComparer())
                                      .GroupBy(x => x.Hash)
                                      .Where(x => x.Skip(1).Any());
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsByPathDescending(IEnumerable<DuplicateItemModel> DuplicateItemModels)
        {
            return DuplicateItemModels.OrderByDescending(x => x.Path.Length).Distinct(new FileContentModelComparer())
                                      .GroupBy(x => x.Hash)
                                      .Where(x => x.Skip(1).Any());
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsBySize(IEnumerable<DuplicateItemModel> DuplicateItemModels)
        {
            // Smallest Size comes first, so the groups appear in order of the smallest member's
            // size.
            return DuplicateItemModels.OrderBy(x => x.Size).Distinct(new FileContentModelComparer())
                                      .GroupBy(x => x.Hash)
                                      .Where(x => x.Skip(1).Any());
        }

        public IEnumerable<IGrouping<long, DuplicateItemModel>> GetSortedGroupsBySizeDescending(IEnumerable<DuplicateItemModel> DuplicateItemModels)
        {
            return DuplicateItemModels.OrderByDescending(x => x.Size).Distinct(new FileContentModelComparer())
                                      .GroupBy(x => x.Hash)
                                      .Where(x => x.Skip(1).Any());
        }
    }
}
