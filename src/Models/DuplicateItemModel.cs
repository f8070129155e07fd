/*
 * A plain data record for one list entry, with flags for main file, checked state and group
 * separator; it has no behaviour.
 */
using Java.IO;

namespace TelveZa.Models
{
    public class DuplicateItemModel
    {
        public int ID { get; set; }
        public File? File { get; set; }
        public bool IsMainFile { get; set; }
        public bool CheckedState { get; set; }
        public long FileSize { get; set; }
        public bool IsGroupSeperatorItem { get; set; }

    }
}
