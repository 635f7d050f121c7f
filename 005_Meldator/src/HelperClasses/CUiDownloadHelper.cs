/*
 * Static wrappers that run remote file operations of CPrestoConv.Instance through
 * AsyncHelpers.RunInNewThread and pass each result to a callback supplied by the caller. Listing
 * turns each returned name into a CRemoteFile tied to the listed path. The single and batch
 * downloads fetch file content and write it to local disk, and saving hands the content to
 * UpdateIfsFileWithBackups. None of these methods returns a value, so outcomes reach the caller
 * only through the callback.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Meldator.HelperClasses
{
    class CUiDownloadHelper
    {
        /// <summary>
        /// Each name returned by ListIfsDirectory is paired with sRemotePath, so the callback
        /// receives one CRemoteFile per name, in the order the listing returned them.
        /// </summary>
        public static void GetRemoteFileList(string sRemotePath, Action<List<CRemoteFile>> Callback)
        {
           AsyncHelpers.RunInNewThread(
               () => CPrestoConv.Instance.ListIfsDirectory(sRemotePath),
               (List<string>Result) => 
               {
                   List<CRemoteFile> RemoteFiles = new List<CRemoteFile>();

                   foreach (string Item in Result)
                   {
                       RemoteFiles.Add(new CRemoteFile(sRemotePath, Item));
                   }

                   Callback(RemoteFiles);
               });
        }

        /// <summary>
        /// The fetched CPrestoIfsFile is handed to the callback as it is, with no conversion.
        /// </summary>
        public static void GetRemoteFile(string sRemoteFile, Action<CPrestoIfsFile> Callback)
        {
            AsyncHelpers.RunInNewThread(
                () => CPrestoConv.Instance.GetIfsFile(sRemoteFile),
                Callback);
        }

        public static void DownloadRemoteFile(string sRemoteFile, string sLocalFile, Action<string> Callback)
        {
            AsyncHelpers.RunInNewThread(
                () => 
                {
                    CPrestoIfsFile IfsFile = CPrestoConv.Instance.GetIfsFile(sRemoteFile);
                    if (IfsFile != null)
                    {
                        try
                        {
                            // WriteAllText overwrites any existing file at sLocalFile. IO and
                            // permission errors are swallowed, so the caller sees the null result
                            // below instead of an exception, and on success the callback receives
                            // sLocalFile.
                            System.IO.File.WriteAllText(sLocalFile, IfsFile.Content);
                            return sLocalFile;
                        }
                        catch (IOException)
                        {
                        }
                        catch (UnauthorizedAccessException)
                        {
                        }
                    }
                    // The callback gets null when the remote file could not be fetched or written.
                    return null;
                },
                Callback);
        }

        /// <summary>
        /// Downloads every entry of RemoteFiles into sLocalPath and calls back with the entries
        /// that failed, so an empty list means every file was written.
        /// </summary>
        public static void DownloadRemoteFileList(List<CRemoteFile> RemoteFiles, string sLocalPath, Action<List<CRemoteFile>> Callback)
        {
            AsyncHelpers.RunInNewThread(
               () =>
               {
                   List<CRemoteFile> FailedFiles = new List<CRemoteFile>();

                   for (int nPos = 0; nPos < RemoteFiles.Count; nPos++)
                   {
                       CPrestoIfsFile File = CPrestoConv.Instance.GetIfsFile(RemoteFiles[nPos].RemoteFilePath);

                       if (File != null)
                       {
                           // The local name comes from the fetched file's FileName, not from the
                           // CRemoteFile entry, so two remote files with the same FileName end up
                           // at the same local path and the later write replaces the earlier one.
                           string LocalFilePath = Path.Combine(sLocalPath, File.FileName);
                           
                           // A write failure that surfaces as IOException marks this entry as
                           // failed, and the loop goes on with the next file.
                           try
                           {
                               System.IO.File.WriteAllText(LocalFilePath, File.Content);
                           }
                           catch (IOException)
                           {
                               FailedFiles.Add(RemoteFiles[nPos]);
                           }
                       }
                       else
                       {
                           FailedFiles.Add(RemoteFiles[nPos]);
                       }
                   }
                   return FailedFiles;
               },
               Callback);
        }

        /// <summary>
        /// The callback receives the bool returned by UpdateIfsFileWithBackups; nBackupCount and
        /// sContent are passed through unchanged.
        /// </summary>
        public static void SaveRemoteFileWithBackups(string sRemoteFile, int nBackupCount, string sContent, Action<bool> Callback)
        {
            AsyncHelpers.RunInNewThread(
               () =>
               {
                   return CPrestoConv.Instance.UpdateIfsFileWithBackups(sRemoteFile, nBackupCount, sContent);
               }, 
               Callback);
        }
    }
}
