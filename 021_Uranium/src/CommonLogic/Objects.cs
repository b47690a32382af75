namespace CommonLogic.Objects
{
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;

/// <summary>One remote or local file as the transfer program lists it.</summary>
public class FileDetails
{
  public string fileName = string.Empty;
  public string fullPath = string.Empty;
  public string size = string.Empty;
  public long fileSize;
  public DateTime lastEdit;
  public DateTime creationDate;

  /// <summary>The later of the last edit and the creation time.</summary>
  public DateTime lastDate()
  {
    return this.lastEdit > this.creationDate ? this.lastEdit : this.creationDate;
  }

  /// <summary>A byte count in the largest unit that keeps it at 1 or more, e.g. 1536 gives "1.5 KB".</summary>
  public static string GetFriendlySize(long bytes)
  {
    string[] units = new string[5] { "B", "KB", "MB", "GB", "TB" };
    double value = (double) bytes;
    int unit = 0;
    while (value >= 1024.0 && unit < units.Length - 1)
    {
      value /= 1024.0;
      ++unit;
    }
    return value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + " " + units[unit];
  }
}

/// <summary>One queued upload or download and its progress as the transfer grid shows it.</summary>
public class transferDetails
{
  public enum currentStatus { envoi, telechargement, reussi, erreur, stop }

  public enum transferType { upload, download }

  public FileDetails details = new FileDetails();
  public transferType tranType;
  public currentStatus status;
  public string statusText = string.Empty;
  public string localPath = string.Empty;
  public string remotePath = string.Empty;
  public string byteDone = string.Empty;
  public long byteLong;
  public long fileLenght;
  public int progress;
  public bool aborted;
  public bool pause;
  public Semaphore pauseSemaphore = new Semaphore(0, 1);

  /// <summary>The request path of the remote file, as the storage client sends it.</summary>
  public string AbsolutePath { get; set; } = string.Empty;
}

/// <summary>
/// Wraps the stream of a transfer and raises ProgressChanged after each read or write; the
/// event's UserState is the length set with SetLength.
/// </summary>
public class ProgressStream : Stream
{
  private readonly Stream inner;
  private long length;
  public transferDetails download;
  public long bytesTransferred;

  public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

  public ProgressStream(Stream inner, transferDetails transfer)
  {
    this.inner = inner;
    this.download = transfer;
  }

  public override bool CanRead => this.inner.CanRead;
  public override bool CanSeek => this.inner.CanSeek;
  public override bool CanWrite => this.inner.CanWrite;
  public override long Length => this.inner.Length;

  public override long Position
  {
    get => this.inner.Position;
    set => this.inner.Position = value;
  }

  public override void Flush() => this.inner.Flush();

  public override long Seek(long offset, SeekOrigin origin) => this.inner.Seek(offset, origin);

  public override void SetLength(long value)
  {
    this.length = value;
    if (this.inner.CanWrite)
      this.inner.SetLength(value);
  }

  public override int Read(byte[] buffer, int offset, int count)
  {
    int read = this.inner.Read(buffer, offset, count);
    this.Report(read);
    return read;
  }

  public override void Write(byte[] buffer, int offset, int count)
  {
    this.inner.Write(buffer, offset, count);
    this.Report(count);
  }

  private void Report(int count)
  {
    this.bytesTransferred += count;
    int percent = this.length != 0L ? (int) (this.bytesTransferred * 100L / this.length) : 100;
    this.ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(percent, this.length));
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing)
      this.inner.Dispose();
    base.Dispose(disposing);
  }
}
}

namespace CommonLogic.Components
{
/// <summary>
/// Looks up the text shown for a message key in the chosen language. No language table is
/// loaded here, so a key is shown as it is.
/// </summary>
public static class Translator
{
  public static string GetTrad(string key)
  {
    return key;
  }
}
}
