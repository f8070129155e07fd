using System.Collections.Generic;
using System.Linq;
using DCAndroid.Data.Models;

namespace TelveZa.Contracts
{
    /// <summary>
    /// Group files based on md5 or sha256 etc.
    /// Get sorted result based on Name, so on.
    /// </summary>
    internal interface IDuplicatesGroupingService<T>
    {
        /// <summary>
        /// Group all of duplicate files based on hash.
        /// </summary>
        /// <returns><see cref="IEnumerable{IGrouping{T, DuplicateItemModel}}"/></returns>
        IEnumerable<IGrouping<T, DuplicateItemModel>> GetGroups(IEnumerable<DuplicateItemModel> DuplicateItemModels);

        /// <summary>
        /// Return result of grouped duplicate items sorted ascending by the content name.
        /// </summary>
        IEnumerable<IGrouping<T, DuplicateItemModel>> GetSortedGroupsByName(IEnumerable<DuplicateItemModel> DuplicateItemModels);

        /// <summary>
        /// Return result of grouped duplicate items sorted descending by the content name.
        /// </summary>
        IEnumerable<IGrouping<T, DuplicateItemModel>> GetSortedGroupsByNameDescending(IEnumerable<DuplicateItemModel> DuplicateItemModels);

        /// <summary>
        /// Return result of grouped duplicate items sorted ascending by the content name length.
        /// </summary>
        IEnumerable<IGrouping<T, DuplicateItemModel>> GetSortedGroupsByNameLength(IEnumerable<DuplicateItemModel> DuplicateItemModels);

        /// <summary>
        /// Return result of grouped duplicate items sorted descending by the content name length.
        /// </summary>
        IEnumerable<IGrouping<T, DuplicateItemModel>> GetSortedGroupsByNameLengthDescending(IEnumerable<DuplicateItemModel> DuplicateItemModels);

        /// <summary>
        /// Return result of grouped duplicate items sorted ascending by the content size.
        /// </summary>
        IEnumerable<IGrouping<T, DuplicateItemModel>> GetSortedGroupsBySize(IEnumerable<DuplicateItemModel> DuplicateItemModels);

        /// <summary>
        /// Return result of grouped duplicate items sorted descending by the content size.
        /// </summary>
        IEnumerable<IGrouping<T, DuplicateItemModel>> GetSortedGroupsBySizeDescending(IEnumerable<DuplicateItemModel> DuplicateItemModels);

        /// <summary>
        /// Return result of grouped duplicate items sorted ascending by the content path.
        /// </summary>
        IEnumerable<IGrouping<T, DuplicateItemModel>> GetSortedGroupsByPath(IEnumerable<DuplicateItemModel> DuplicateItemModels);

        /// <summary>
        /// Return result of grouped duplicate items sorted descending by the content path.
        /// </summary>
        IEnumerable<IGrouping<T, DuplicateItemModel>> GetSortedGroupsByPathDescending(IEnumerable<DuplicateItemModel> DuplicateItemModels);

        /// <summary>
        /// Return result of grouped duplicate items sorted ascending by the content created date.
        /// Older first.
        /// </summary>
        IEnumerable<IGrouping<T, DuplicateItemModel>> GetSortedGroupsByCreatedDateOldFirst(IEnumerable<DuplicateItemModel> DuplicateItemModels);

        /// <summary>
        /// Return result of grouped duplicate items sorted descending by the content created date.
        /// Newer first.
        /// </summary>
        IEnumerable<IGrouping<T, DuplicateItemModel>> GetSortedGroupsByCreatedDateNewFirst(IEnumerable<DuplicateItemModel> DuplicateItemModels);
    }
}
