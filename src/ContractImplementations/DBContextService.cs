/*
 * Stores and removes duplicate-item records in the SQLite database behind StorageContext. Every
 * method creates its own StorageContext and disposes it before returning, so no change tracking
 * carries over between calls, and entities passed in were loaded by some other context. The write
 * methods catch any exception, log its message and return false; GetFileContentModels has no
 * catch, so its errors reach the caller.
 */
using DCAndroid.Data.Models;
using TelveZa.Contracts;
using TelveZa.DataLayer;
using Microsoft.EntityFrameworkCore;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TelveZa.ContractImplementations
{
    class DBContextService : IFileStorageContextService
    {
        public void MigrateDB()
        {
            try
            {
                using StorageContext context = new StorageContext();
                // Migrate applies any pending migrations; an error is only logged, so callers get
                // no signal that the migration failed.
                context.Database.Migrate();
            }
            catch (Exception exp)
            {
                Log.Error(exp.Message);
                Log.Information("Migration failed");
            }
        }

        public bool AddFiles(IEnumerable<DuplicateItemModel> fileContentModels)
        {
            try
            {
                using StorageContext db = new StorageContext();

                // The rows are only marked Added here; the single SaveChanges call below inserts
                // them all, and an empty sequence saves nothing and still returns true.
                db.DuplicateItemModels.AddRange(fileContentModels);

                db.SaveChanges();
                return true;
            }
            catch (Exception exp)
            {
                Log.Error(exp.Message);
            }

            return false;
        }

        public bool CleanFileContents()
        {
            try
            {
                using StorageContext db = new StorageContext();

                // ExecuteSqlRaw runs the delete at once, outside the change tracker, and removes
                // every row of the table; the SaveChanges that follows finds nothing tracked to
                // write.
                db.Database.ExecuteSqlRaw("DELETE FROM DuplicateItemModels");

                db.SaveChanges();
                return true;
            }
            catch (Exception exp)
            {
                Log.Error(exp.Message);
            }

            return false;
        }

        public async Task<List<DuplicateItemModel>> GetFileContentModels()
        {
            using StorageContext db = new StorageContext();

            // AsNoTracking returns detached entities, which stay usable after the context is
            // disposed at the end of this method.
            var fileContentModels = await db.DuplicateItemModels.AsNoTracking().ToListAsync();

            return fileContentModels;
        }

        public bool RemoveFileContents(string filePath)
        {
            try
            {
                using StorageContext db = new StorageContext();

                // The query runs only when RemoveRange enumerates it, and it loads the rows whose
                // Path equals filePath exactly; when nothing matches, nothing is deleted and the
                // method still returns true.
                var files = db.DuplicateItemModels.Where(x => x.Path == filePath);

                db.DuplicateItemModels.RemoveRange(files);

                db.SaveChanges();
                return true;
            }
            catch (Exception exp)
            {
                Log.Error(exp.Message);
            }

            return false;
        }

        public bool RemoveFileContentsBulk(IEnumerable<DuplicateItemModel> fileContentModels)
        {
            try
            {
                using StorageContext db = new StorageContext();

                // Attach starts tracking each given entity as Unchanged, and RemoveRange then
                // marks it Deleted; two items with the same key make Attach throw, which ends in
                // the catch and a false result.
                foreach(var file in fileContentModels)
                {
                    db.Attach(file);
                }

                db.DuplicateItemModels.RemoveRange(fileContentModels);

                db.SaveChanges();
                return true;
            }
            catch (Exception exp)
            {
                Log.Error(exp.Message);
            }

            return false;
        }
    }
}
