/// <summary>
/// Performs authenticated HTTP transfers, each copying 64 KiB reads between a network stream and a
/// file or zip entry. A System.Threading.Timer calls OnTimerTick every two seconds to set
/// progressDue. Each copy loop reports progress through ReportLog only while that flag is set, then
/// clears it, and also reports once before and once after the loop. Each of the four transfer
/// methods checks CancellationState.Requested after every chunk and throws ApiException. Each also
/// compares its byte count with the expected length and throws a plain Exception on a mismatch. An
/// instance holds a single progress flag, and FileTransfer creates a fresh instance per file.
/// </summary>
public sealed class HttpTransfer {
    /// <summary>
    /// Set from the timer callback and read and cleared by the copying loop; it only throttles
    /// progress reports and carries no transfer data.
    /// </summary>
    private bool progressDue;
    /// <summary>
    /// Looked up once by reflection as a non-public instance method of WebHeaderCollection.
    /// SetRangeHeader invokes it to put a header straight into a request's header collection.
    /// </summary>
    private static System.Reflection.MethodInfo addHeaderMethod = typeof(System.Net.WebHeaderCollection).GetMethod(StringTable.Get(-514701592), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

    public HttpTransfer() {
        progressDue = false;
    }

    public static void SetRangeHeader(System.Net.HttpWebRequest request, long start) {
        if (request == null) {
            throw new System.ArgumentNullException(StringTable.Get(-514701583));
        }
        // Zero passes and only negative offsets are rejected, though ResumeDownload calls this
        // only when it already holds bytes.
        if (start < 0L) {
            throw new System.ArgumentOutOfRangeException(StringTable.Get(-514701820), StringTable.Get(-514701797));
        }
        string headerName = StringTable.Get(-514701746);
        // The value wraps the decimal offset in fixed text; for a start of 196608, that number
        // sits between the two fixed pieces.
        string headerValue = StringTable.Get(-514701758) + start.ToString() + StringTable.Get(-514701841);
        // The header is added to request.Headers, which go out when GetResponse sends the request.
        addHeaderMethod.Invoke(request.Headers, new object[] { headerName, headerValue });
    }

    private void OnTimerTick(object state) {
        progressDue = true;
    }

    public bool ResumeDownload(string url, string localPath) {
        long received = 0L;
        long total = 0L;
        if (System.IO.File.Exists(localPath)) {
            System.IO.FileInfo existing = new System.IO.FileInfo(localPath);
            System.IO.FileStream partial = existing.Open(System.IO.FileMode.Open);
            // Rounds the partial file down to whole 64 KiB blocks. For example, 200,000 bytes
            // keeps 196,608 (three blocks) and drops 3,392, so a possibly incomplete tail is
            // fetched again.
            long keptLength = existing.Length - existing.Length % 65536L;
            partial.SetLength(keptLength);
            partial.Close();
            received = keptLength;
        }
        System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
        request.Credentials = new System.Net.NetworkCredential(Program.Session.Service.UserName, Program.Session.Service.Password);
        // A null Proxy sends this request directly, bypassing any configured proxy.
        request.Proxy = null;
        request.KeepAlive = false;
        request.Method = StringTable.Get(-514701737);
        if (received > 0L) {
            // Only a resumed download gets the offset header; a fresh one requests the whole
            // resource.
            SetRangeHeader(request, received);
        }
        using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse()) {
            // A resumed request not answered with 206 Partial Content cannot be appended to the
            // kept bytes. It fails here, and the retry loop in FileTransfer tries again.
            if (received > 0L && response.StatusCode != System.Net.HttpStatusCode.PartialContent) {
                throw new System.Exception(StringTable.Get(-514701715));
            }
            // The response length covers only the remaining bytes, so the expected size adds the
            // kept prefix: 196,608 kept plus 100,000 remaining gives 296,608.
            total = response.ContentLength + received;
            using (System.IO.Stream input = response.GetResponseStream()) {
                // A stalled read fails after 10 s instead of hanging, which hands control back to
                // the caller's retry loop.
                input.ReadTimeout = 10000;
                byte[] buffer = new byte[65537];
                int read;
                // Append continues after the truncated prefix. Create starts over and truncates
                // any existing file.
                System.IO.FileMode mode = received > 0L ? System.IO.FileMode.Append : System.IO.FileMode.Create;
                ReportLog.ReportProgress(localPath, received, total);
                // FileShare.Read lets other readers open the file while it is being written.
                using (System.IO.FileStream output = new System.IO.FileStream(localPath, mode, System.IO.FileAccess.Write, System.IO.FileShare.Read)) {
                    // The timer exists only for this copy and first fires 2 s after start.
                    using (System.Threading.Timer timer = new System.Threading.Timer(OnTimerTick, null, 2000, 2000)) {
                        // The loop stops at end of stream or once the expected total is reached.
                        // Each read asks for at most 65,536 bytes.
                        do {
                            read = input.Read(buffer, 0, 65536);
                            output.Write(buffer, 0, read);
                            received += read;
                            if (progressDue) {
                                ReportLog.ReportProgress(localPath, received, total);
                                progressDue = false;
                            }
                            if (CancellationState.Requested) {
                                // The exception is thrown inside the using blocks, so timer, file
                                // and response are disposed. The partial file stays on disk for a
                                // later resume.
                                throw new ApiException();
                            }
                        } while (read > 0 && received < total);
                    }
                }
                // This last report shows the final count even when no tick fell after the previous
                // one.
                ReportLog.ReportProgress(localPath, received, total);
            }
        }
        // A short or overlong body fails here. The next attempt again keeps only whole blocks of
        // what was written.
        if (received != total) {
            throw new System.Exception(StringTable.Get(-514701430) + received.ToString() + StringTable.Get(-514701423) + total.ToString() + StringTable.Get(-514701378));
        }
        // Every path that does not throw returns true.
        return true;
    }

    public void DownloadToZip(string url, string zipPath) {
        System.Threading.Timer timer = new System.Threading.Timer(OnTimerTick, null, 2000, 2000);
        long received = 0L;
        // The only entry is named after the zip file minus its final extension.
        string entryName = System.IO.Path.GetFileNameWithoutExtension(zipPath);
        int crc = 0;
        using (System.IO.FileStream file = System.IO.File.Create(zipPath, 65536)) {
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            request.Credentials = new System.Net.NetworkCredential(Program.Session.Service.UserName, Program.Session.Service.Password);
            // An empty WebProxy has no address, so this request also goes direct.
            request.Proxy = new System.Net.WebProxy();
            request.KeepAlive = false;
            request.Method = StringTable.Get(-514701737);
            using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse()) {
                long total = response.ContentLength;
                using (System.IO.Stream input = response.GetResponseStream()) {
                    byte[] buffer = new byte[65537];
                    int read;
                    ReportLog.ReportProgress(zipPath, received, total);
                    using (Ionic.Zip.ZipOutputStream zip = new Ionic.Zip.ZipOutputStream(file)) {
                        zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestSpeed;
                        // Zip64 is forced so entry sizes and offsets beyond the 4 GiB limit of
                        // plain zip can be stored.
                        zip.EnableZip64 = Ionic.Zip.Zip64Option.Always;
                        // A negative threshold turns off parallel deflate, so compression runs on
                        // this thread.
                        zip.ParallelDeflateThreshold = -1L;
                        zip.PutNextEntry(entryName);
                        // Downloaded bytes pass through this wrapper into the entry, so its Crc is
                        // the CRC-32 of the uncompressed data.
                        Ionic.Crc.CrcCalculatorStream crcStream = new Ionic.Crc.CrcCalculatorStream(zip);
                        // With a length of zero or -1 (unknown), nothing is read. A zero-length
                        // body gives an empty entry and passes, while -1 fails the size check
                        // below.
                        if (total > 0L) {
                            do {
                                read = input.Read(buffer, 0, 65536);
                                crcStream.Write(buffer, 0, read);
                                received += read;
                                if (progressDue) {
                                    ReportLog.ReportProgress(zipPath, received, total);
                                    progressDue = false;
                                }
                                if (CancellationState.Requested) {
                                    throw new ApiException();
                                }
                            } while (read > 0);
                        }
                        // The CRC is read before the zip stream is disposed and covers every byte
                        // written to the entry.
                        crc = crcStream.Crc;
                    }
                    ReportLog.ReportProgress(zipPath, received, total);
                    if (received != total) {
                        throw new System.Exception(StringTable.Get(-514701430) + received.ToString() + StringTable.Get(-514701423) + total.ToString() + StringTable.Get(-514701378));
                    }
                }
            }
        }
        timer.Dispose();
        // Reopens the finished archive and compares each stored entry CRC with the one computed
        // while writing, so a mismatch between the downloaded and the saved data fails the call.
        foreach (Ionic.Zip.ZipEntry entry in Ionic.Zip.ZipFile.Read(zipPath)) {
            if (entry.Crc != crc) {
                throw new System.Exception(StringTable.Get(-514701363));
            }
        }
    }

    public void UploadFile(string localPath, string url) {
        System.Threading.Timer timer = new System.Threading.Timer(OnTimerTick, null, 2000, 2000);
        System.IO.FileInfo info = new System.IO.FileInfo(localPath);
        long total = info.Length;
        long sent = 0L;
        using (System.IO.FileStream input = System.IO.File.OpenRead(localPath)) {
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            request.Credentials = new System.Net.NetworkCredential(Program.Session.Service.UserName, Program.Session.Service.Password);
            request.Proxy = new System.Net.WebProxy();
            request.KeepAlive = false;
            request.Method = StringTable.Get(-514701351);
            // -1 is an infinite timeout, so a long upload is never cut off by time.
            request.Timeout = -1;
            // With buffering off and ContentLength set to the file size, bytes go to the network
            // as they are written instead of being held in memory, so the body must be exactly
            // total bytes.
            request.AllowWriteStreamBuffering = false;
            request.ContentLength = total;
            // PreAuthenticate lets credentials go with the request where the framework can, since
            // an unbuffered body cannot be replayed after a 401 challenge.
            request.PreAuthenticate = true;
            using (System.IO.Stream output = request.GetRequestStream()) {
                byte[] buffer = new byte[65537];
                int read;
                ReportLog.ReportProgress(localPath, sent, total);
                do {
                    read = input.Read(buffer, 0, 65536);
                    output.Write(buffer, 0, read);
                    sent += read;
                    if (progressDue) {
                        ReportLog.ReportProgress(localPath, sent, total);
                        progressDue = false;
                    }
                    if (CancellationState.Requested) {
                        throw new ApiException();
                    }
                } while (read > 0);
                ReportLog.ReportProgress(localPath, sent, total);
                // A file that shrinks or grows while being read makes the count differ from the
                // declared length.
                if (sent != total) {
                    throw new System.Exception(StringTable.Get(-514701430) + sent.ToString() + StringTable.Get(-514701423) + total.ToString() + StringTable.Get(-514701378));
                }
            }
            // Reading the response completes the request after the body is closed, and server
            // error statuses surface here as WebException.
            request.GetResponse().Close();
        }
        timer.Dispose();
    }

    public void UploadZipEntries(string zipPath, string url) {
        System.Threading.Timer timer = new System.Threading.Timer(OnTimerTick, null, 2000, 2000);
        long total = 0L;
        long sent = 0L;
        // One request is configured for the whole archive; each entry then sets ContentLength and
        // writes its body through GetRequestStream.
        System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
        request.Credentials = new System.Net.NetworkCredential(Program.Session.Service.UserName, Program.Session.Service.Password);
        request.Proxy = new System.Net.WebProxy();
        request.KeepAlive = false;
        request.Method = StringTable.Get(-514701351);
        request.Timeout = -1;
        request.AllowWriteStreamBuffering = false;
        request.PreAuthenticate = true;
        foreach (Ionic.Zip.ZipEntry entry in Ionic.Zip.ZipFile.Read(zipPath)) {
            // The body sent is the decompressed content, so the declared length is the entry's
            // uncompressed size, not its compressed size.
            total = entry.UncompressedSize;
            request.ContentLength = total;
            // OpenReader decompresses the entry and keeps a CRC of the bytes read, which is
            // checked against the stored CRC after the loop.
            using (Ionic.Crc.CrcCalculatorStream input = entry.OpenReader()) {
                using (System.IO.Stream output = request.GetRequestStream()) {
                    byte[] buffer = new byte[65537];
                    int read;
                    ReportLog.ReportProgress(zipPath, sent, total);
                    do {
                        read = input.Read(buffer, 0, 65536);
                        output.Write(buffer, 0, read);
                        sent += read;
                        if (progressDue) {
                            ReportLog.ReportProgress(zipPath, sent, total);
                            progressDue = false;
                        }
                        if (CancellationState.Requested) {
                            try {
                                // The request stream is closed before throwing, with any error
                                // from closing ignored, so the cancel still surfaces as
                                // ApiException.
                                output.Dispose();
                            } catch (System.Exception) {
                            }
                            throw new ApiException();
                        }
                    } while (read > 0);
                    ReportLog.ReportProgress(zipPath, sent, total);
                    // A CRC mismatch means the archived data is corrupt, and it is tested before
                    // the length check.
                    if (entry.Crc != input.Crc) {
                        throw new System.Exception(StringTable.Get(-514701363));
                    }
                    if (total != sent) {
                        throw new System.Exception(StringTable.Get(-514701430) + sent.ToString() + StringTable.Get(-514701423) + total.ToString() + StringTable.Get(-514701378));
                    }
                }
            }
        }
        request.GetResponse().Close();
        timer.Dispose();
    }

    /// <summary>
    /// Sends one authenticated request with a fixed user agent and method and closes the response
    /// unread. Nothing is returned, so the only signal is whether GetResponse throws.
    /// </summary>
    public static void TouchUrl(string url) {
        System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
        request.Proxy = new System.Net.WebProxy();
        request.Credentials = new System.Net.NetworkCredential(Program.Session.Service.UserName, Program.Session.Service.Password);
        request.PreAuthenticate = true;
        request.UserAgent = StringTable.Get(-514701329);
        request.Method = StringTable.Get(-514701315);
        request.KeepAlive = false;
        request.GetResponse().Close();
    }
}
