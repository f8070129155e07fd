/*
 * Finds duplicate files in three stages that must run in order. CheckForSameSize groups files of
 * equal length, CheckForSameContent hashes only those grouped files and regroups them by hash, and
 * AggregateResults flattens the hash groups into DupeFilesList. Each stage keys its grouping by
 * the first file seen for a given length or hash, and the later stages read the earlier ones'
 * dictionaries. None of the dictionaries or the result list is cleared, so running the stages
 * again on the same instance adds to earlier results.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using TelveZa.Models;
using TelveZa.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Runtime;
using Android.Support.V4.Provider;

namespace TelveZa.ScanUtilities
{
    public class SelectedFolderFilesScanner : Activity
    {
        /// <summary>
        /// Maps a length to the first file seen with that length; later files of the same length
        /// are grouped under that first file in DicList.
        /// </summary>
        Dictionary<long, DocumentFile> FilesData = new Dictionary<long, DocumentFile>();
        /// <summary>
        /// Maps a hash to the first file seen with it; one store serves every size group.
        /// </summary>
        Dictionary<ulong, DocumentFile> FileHashStore = new Dictionary<ulong, DocumentFile>();
        /// <summary>
        /// DicList maps the first file of a length to the later files of that length; HDicList has
        /// the same shape for equal hashes.
        /// </summary>
        Dictionary<DocumentFile, List<DocumentFile>> DicList;
        Dictionary<DocumentFile, List<DocumentFile>> HDicList;

        public List<DuplicateItemModelForDocumentFileType> DupeFilesList { get; set; }

        public SelectedFolderFilesScanner()
        {
            DicList = new Dictionary<DocumentFile, List<DocumentFile>>();
            HDicList = new Dictionary<DocumentFile, List<DocumentFile>>();
            DupeFilesList = new List<DuplicateItemModelForDocumentFileType>();
        }

        public async Task CheckForSameSize(List<DocumentFile> fls)
        {
            foreach (DocumentFile fl in fls)
            {
                var len = fl.Length();
                // Files under 8192 bytes are never grouped, so they never reach hashing or the
                // results.
                if (len >= 8192)
                {
                    // Example: A, B, C, D sized 10000, 10000, 9000, 10000 give FilesData {10000:
                    // A, 9000: C} and DicList {A: [B, D]}; C has no partner and is dropped.
                    if (FilesData.ContainsKey(len) == true)
                    {
                        var my = FilesData[len];
                        if (DicList.ContainsKey(my) == true)
                        {
                            DicList[my].Add(fl);
                        }
                        else
                        {
                            var mylist = new List<DocumentFile>();
                            mylist.Add(fl);
                            DicList.Add(my, mylist);
                        }
                    }
                    else
                    {
                        FilesData.Add(len, fl);
                    }
                }
            }
        }

        public async Task CheckForSameContent()
        {
            // Each group's first file is hashed before its members, all against the one
            // FileHashStore.
            foreach (var myobj in DicList.ToList())
            {
                var hash = await FileCheck.GetXhashForDocumentFileType(FileUtility.GetOriginalPath(myobj.Key));
                // Continuing the example, if A and D share a hash but B differs, A and B enter
                // FileHashStore and D is added to HDicList under A; B, with no match, never
                // reaches the results.
                if (FileHashStore.ContainsKey(hash) == true)
                {
                    var my = FileHashStore[hash];
                    if (HDicList.ContainsKey(my) == true)
                    {
                        HDicList[my].Add(myobj.Key);
                    }
                    else
                    {
                        var mylist = new List<DocumentFile>();
                        mylist.Add(myobj.Key);
                        HDicList.Add(my, mylist);
                    }
                }
                else
                {
                    FileHashStore.Add(hash, myobj.Key);
                }

                foreach (var myv in myobj.Value)
                {
                    var hash1 = await FileCheck.GetXhashForDocumentFileType(FileUtility.GetOriginalPath(myv));
                    if (FileHashStore.ContainsKey(hash1) == true)
                    {
                        var my = FileHashStore[hash1];
                        if (HDicList.ContainsKey(my) == true)
                        {
                            HDicList[my].Add(myv);
                        }
                        else
                        {
                            var mylist = new List<DocumentFile>();
                            mylist.Add(myv);
                            HDicList.Add(my, mylist);
                        }
                    }
                    else
                    {
                        FileHashStore.Add(hash1, myv);
                    }
                }
            }
        }

        public async Task AggregateResults()
        {
            foreach (var myobj in HDicList)
            {
                var mylen = myobj.Key;

                // The group's first file becomes an unchecked main entry, followed at once by its
                // matches as checked duplicate entries, so by default only the copies are
                // selected.
                DupeFilesList.Add(new DuplicateItemModelForDocumentFileType
                {
                    File = mylen,
                    CheckedState = false,
                    IsMainFile = true,
                    OriginalFilePath = FileUtility.GetOriginalPath(mylen)
                });

                foreach (var myval in myobj.Value)
                {
                    DupeFilesList.Add(new DuplicateItemModelForDocumentFileType
                    {
                        File = myval,
                        CheckedState = true,
                        IsMainFile = false,
                        OriginalFilePath = FileUtility.GetOriginalPath(myval)
                    });
                }
            }
        }
    }
}
