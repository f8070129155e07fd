/*
 * Entity Framework Core context over a SQLite file, models.db3, in the app's data directory; each
 * construction initialises the SQLite provider and creates the database and its tables if they are
 * absent.
 */
using DCAndroid.Data.Models;
using Microsoft.EntityFrameworkCore;
using SQLitePCL;
using System.IO;
using Xamarin.Essentials;

namespace TelveZa.DataLayer
{
    internal class StorageContext : DbContext
    {
        public DbSet<DuplicateItemModel> DuplicateItemModels { get; set; }

        public StorageContext()
        {
            // Sets up the native SQLite library, which must happen before the EnsureCreated call
            // opens the database.
            Batteries_V2.Init();
            Database.EnsureCreated();
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            var path = Path.Combine(FileSystem.AppDataDirectory, "models.db3");
            optionsBuilder.UseSqlite($"Filename={path}");
        }
    }
}
