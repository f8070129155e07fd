/*
 * A plain data record for one scanned file, stored as a row of the duplicates table, and for one
 * list entry, with flags for main file, checked state and group separator; it has no behaviour.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Java.IO;

namespace DCAndroid.Data.Models
{
    public class DuplicateItemModel
    {
        public int ID { get; set; }
        [NotMapped]
        public File? File { get; set; }
        public string Path { get; set; }
        public string Name { get; set; }
        public long Hash { get; set; }
        public string NSHash { get; set; }
        public DateTime CreatedDateStamp { get; set; }
        public bool IsMainFile { get; set; }
        public bool CheckedState { get; set; }
        public long Size { get; set; }
        public bool IsGroupSeperatorItem { get; set; }

    }
}
