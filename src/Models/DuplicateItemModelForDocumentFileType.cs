/*
 * One result row: the DocumentFile, its path, whether it heads a duplicate group, and whether it
 * is selected.
 */
using Android.Support.V4.Provider;
using Android.Support.V7.Widget;
using TelveZa.DataLayer;
using TelveZa.ViewHolders;

namespace TelveZa.Models
{
    public class DuplicateItemModelForDocumentFileType
    {
        public DocumentFile File { get; set; }
        public bool IsMainFile { get; set; }
        public bool CheckedState { get; set; }
        public string OriginalFilePath { get; set; }
    }
}
