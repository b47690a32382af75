/// <summary>
/// Moves files between a local folder and datastore URLs, handing each file's bytes to a new
/// HttpTransfer. DownloadFiles logs the file list and builds each URL through DatastoreUrlBuilder.
/// It then either streams each file into a single-entry zip or resumes a plain download with
/// retries. UploadFiles builds each URL from the session's service URL and escaped parts, then
/// sends either the file itself or the entries of its zip companion. In both methods, ApiException,
/// which the transfers raise on cancellation, passes through unchanged. Any other failure is
/// wrapped in an exception carrying an error code.
/// </summary>
public sealed class FileTransfer {
    public FileTransfer() {
    }

    public static void DownloadFiles(string[] remoteFiles, string localFolder, string datacenterPath, bool compress, bool secondaryMode) {
        string url = string.Empty;
        string fileList = string.Empty;
        foreach (string remoteFile in remoteFiles) {
            // The separator goes only between items, so one file gives just its name and an empty
            // array gives an empty list.
            if (!string.IsNullOrEmpty(fileList)) {
                fileList += StringTable.Get(-514702014);
            }
            fileList += remoteFile;
        }
        ReportLog.LogMessage((secondaryMode ? StringTable.Get(-514701990) : StringTable.Get(-514702000)) + StringTable.Get(-514702184) + remoteFiles.Length + StringTable.Get(-514702184) + fileList);
        try {
            foreach (string remoteFile in remoteFiles) {
                url = DatastoreUrlBuilder.BuildDatastoreUrl(remoteFile, datacenterPath);
                string fileName = remoteFile.Substring(remoteFile.LastIndexOf(StringTable.Get(-514701849)) + 1);
                HttpTransfer transfer = new HttpTransfer();
                if (compress) {
                    // The zip path is the local name plus the same suffix UploadFiles appends when
                    // zipped, so a compressed download can later be uploaded from that file.
                    transfer.DownloadToZip(url, localFolder + StringTable.Get(-514702192) + fileName + StringTable.Get(-514701978));
                } else {
                    bool done = false;
                    int attempts = 0;
                    // ResumeDownload keeps whole 64 KiB blocks of any partial file, so each retry
                    // continues where the last one stopped. It either returns true or throws, so
                    // one clean call ends the loop.
                    do {
                        try {
                            done = transfer.ResumeDownload(url, localFolder + StringTable.Get(-514702192) + fileName);
                        } catch (ApiException) {
                            throw;
                        } catch (System.Exception ex) {
                            ReportLog.LogMessage(ex.Message);
                            System.Threading.Thread.Sleep(5000);
                            attempts++;
                            // attempts counts failures for this file only, with a 5 s sleep after
                            // each one. The 21st failure is rethrown to the outer handler, which
                            // wraps it.
                            if (attempts > 20) {
                                throw;
                            }
                        }
                    } while (!done);
                }
            }
        } catch (ApiException) {
            throw;
        } catch (System.Exception ex) {
            // url still holds the file that failed, so the message names it. The code tells the
            // modes apart: 7 for secondary mode, 6 otherwise.
            int errorCode = secondaryMode ? 7 : 6;
            throw new OperationException(errorCode, StringTable.Get(-514701955) + url + StringTable.Get(-514701681) + ex.Message + StringTable.Get(-514701691));
        }
        ReportLog.LogMessage(secondaryMode ? StringTable.Get(-514701667) : StringTable.Get(-514701677));
    }

    public static void UploadFiles(string[] localFiles, string datastoreName, string remoteFolder, string datacenterPath, bool zipped) {
        foreach (string localFile in localFiles) {
            string escapedDatastore = DatastoreUrlBuilder.EscapeComponent(datastoreName);
            string escapedFolder = DatastoreUrlBuilder.EscapeComponent(remoteFolder);
            // After escaping, one substring in the folder part, and likewise in the datacenter
            // part below, is replaced with the separator that joins the URL's segments.
            escapedFolder = escapedFolder.Replace(StringTable.Get(-514701655), StringTable.Get(-514701849));
            string escapedDatacenter = DatastoreUrlBuilder.EscapeComponent(datacenterPath);
            escapedDatacenter = escapedDatacenter.Replace(StringTable.Get(-514701655), StringTable.Get(-514701849));
            string escapedFileName = DatastoreUrlBuilder.EscapeComponent(System.IO.Path.GetFileName(localFile));
            // The URL is the session's service URL with one substring swapped, then folder and
            // file name as segments, then datacenter and datastore after fixed markers.
            string url = Program.Session.Service.ServiceUrl.Replace(StringTable.Get(-514701633), StringTable.Get(-514701643))
                + StringTable.Get(-514701849) + escapedFolder
                + StringTable.Get(-514701849) + escapedFileName
                + StringTable.Get(-514701626) + escapedDatacenter
                + StringTable.Get(-514701607) + escapedDatastore;
            try {
                HttpTransfer transfer = new HttpTransfer();
                if (zipped) {
                    // When zipped, the file read is localFile plus the zip suffix, and the
                    // decompressed content of its entries is what gets sent.
                    transfer.UploadZipEntries(localFile + StringTable.Get(-514701978), url);
                } else {
                    transfer.UploadFile(localFile, url);
                }
            } catch (ApiException) {
                throw;
            } catch (System.Exception ex) {
                // Any failure other than cancellation becomes FaultException code 12 with the
                // original message, and the remaining files are not attempted.
                throw new FaultException(12, ex.Message);
            }
        }
    }
}
