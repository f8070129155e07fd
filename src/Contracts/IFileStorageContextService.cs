using System.Collections.Generic;
using System.Threading.Tasks;
using DCAndroid.Data.Models;

namespace TelveZa.Contracts
{
    /// <summary>
    /// Interface to handle GD database access.
    /// </summary>
    internal interface IFileStorageContextService
    {
        /// <summary>
        /// This method is used to add the given fileContentModels 
        /// into the sqlite database (GD).
        /// </summary>
        bool AddFiles(IEnumerable<DuplicateItemModel> fileContentModels);

        /// <summary>
        /// Load all the data from GD database.
        /// </summary>
        Task<List<DuplicateItemModel>> GetFileContentModels();

        /// <summary>
        /// To update the db, this need to call whenever tha app is initilized.
        /// </summary>
        void MigrateDB();

        /// <summary>
        /// Clean cached data of duplicates from GD (duplicate DB).
        /// </summary>
        bool CleanFileContents();

        /// <summary>
        /// Remove the given file from GD (duplicate DB).
        /// </summary>
        bool RemoveFileContents(string filePath);

        /// <summary>
        /// Remove the bulk records from GD database.
        /// </summary>
        bool RemoveFileContentsBulk(IEnumerable<DuplicateItemModel> fileContentModels);
    }
}
