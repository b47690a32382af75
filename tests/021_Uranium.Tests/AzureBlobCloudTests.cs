using App.Logging;
using CommonLogic.Objects;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

/// <summary>azurite's blob service (npm azurite) on 127.0.0.1:9171 with a fresh store, for the test class.</summary>
public class Azurite : IDisposable
{
  readonly Process server;

  public Azurite()
  {
    string dir = Path.Combine(Path.GetTempPath(), "azurite-" + Guid.NewGuid().ToString("N"));
    Directory.CreateDirectory(dir);
    server = Process.Start(new ProcessStartInfo("azurite-blob", "--blobHost 127.0.0.1 --blobPort 9171 --loose --skipApiVersionCheck --location " + dir) { UseShellExecute = false, RedirectStandardOutput = true });
    for (int i = 0; i < 100; i++)
    {
      try { new TcpClient("127.0.0.1", 9171).Close(); return; }
      catch (SocketException) { Thread.Sleep(200); }
    }
    throw new Exception("azurite did not start");
  }

  public void Dispose()
  {
    server.Kill();
  }
}

public class AzureBlobCloudTests : IClassFixture<Azurite>
{
  // azurite's well-known development account.
  const string Account = "devstoreaccount1";
  const string Key = "Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==";
  const string Endpoint = "http://127.0.0.1:9171/" + Account;

  // What connect() does on its emulator path, with the connection string given in clear.
  static AzureBlobCloud Connected(string container, bool window = false)
  {
    var cloud = window ? new AzureBlobCloud(new dje_q9LYX3299PTFZWKWKTVWQQK9RNKND9KJRBZLSW2Q74BFVGBKCBK3H9T8SP6SH9VUZPSBJY9KH2U4VW_ejd()) : new AzureBlobCloud();
    cloud.storageAccount = StorageAccount.Parse("DefaultEndpointsProtocol=http;AccountName=" + Account + ";AccountKey=" + Key + ";BlobEndpoint=" + Endpoint);
    cloud.blobClient = BlobServiceFactory.CreateCloudBlobClient(cloud.storageAccount);
    cloud.blobClient.GetContainerReference(container).CreateIfNotExists();
    cloud.blobClient.GetContainerReference(container).GetBlockBlobReference("docs/a.txt").UploadText("hello");
    cloud.getFileList(container + "/", false, true).ToList(); // sets the current container
    return cloud;
  }

  [Fact]
  public void Connect_StopsAtHiddenStrings()
  {
    var cloud = new AzureBlobCloud();
    // the emulator process name is hidden, so no process matches (a process exiting during the
    // look-up throws from ProcessName instead)
    Assert.ThrowsAny<Exception>(() => cloud.connect());
    cloud.setLoginParameters(Account, Key);
    Assert.ThrowsAny<Exception>(() => cloud.connect());
  }

  [Fact]
  public void ListsContainersAndFiles()
  {
    var cloud = Connected("list1");
    Assert.Equal(Account, cloud.getAccount());
    Assert.Contains("list1", cloud.getContainers());
    Assert.Equal("docs/", cloud.getFileList("list1/").Single().fullPath.Substring(6));
    var file = cloud.getFileList("list1/docs/").Single();
    Assert.Equal(new[] { "a.txt", "list1-681983609docs/a.txt" }, new[] { file.fileName, file.fullPath });
    Assert.Equal(5, cloud.EnumerateFiles("list1/docs/", true, true).Single().fileSize);
    // listing a missing container ends with the service's error, and the next listing runs
    foreach (bool isAsync in new[] { false, true })
    {
      var missing = Task.Run(() => cloud.EnumerateFiles("none1/", true, isAsync).Count());
      Assert.True(((IAsyncResult) missing).AsyncWaitHandle.WaitOne(10000));
      Assert.IsType<StorageException>(missing.Exception.InnerException);
    }
    Assert.Equal("a.txt", cloud.EnumerateFiles("list1/", true, false).Single().fileName);
  }

  [Fact]
  public void ContainersAndFolders()
  {
    var cloud = Connected("cont1");
    Assert.Equal("-681880682", Assert.Throws<Exception>(() => cloud.addContainer("New One")).Message);
    Assert.Equal("-681880590", Assert.Throws<Exception>(() => cloud.addContainer("ab")).Message);
    Assert.Equal("-681874224", Assert.Throws<Exception>(() => cloud.addFolder("docs/sub")).Message);
    Assert.True(cloud.containerExists("cont1"));
    Assert.True(cloud.deleteContainer("cont1"));
    Assert.False(cloud.containerExists("cont1"));
    Assert.False(cloud.deleteContainer("cont1"));
  }

  [Fact]
  public void DeletesByNameAndPrefix()
  {
    var cloud = Connected("del1");
    Assert.False(cloud.delete("docs/", true));
    Assert.True(cloud.fileExists("del1/docs/a.txt"));
    Assert.True(cloud.delete("docs/a.txt", false));
    Assert.False(cloud.fileExists("del1/docs/a.txt"));
    Assert.False(cloud.delete("docs/a.txt", false));
  }

  [Fact]
  public void UploadsWithProgressAndDownloads()
  {
    var cloud = Connected("up1", true);
    string dir = Path.Combine(Path.GetTempPath(), "h021-681990158");
    Directory.CreateDirectory(dir);
    string local = Path.Combine(dir, "f.bin");
    File.WriteAllBytes(local, new byte[5000]);
    var up = new transferDetails { localPath = local, remotePath = "up1/x/f.bin", fileLenght = 5000, tranType = transferDetails.transferType.upload };
    cloud.UploadWithProgress(up);
    Assert.Equal(new object[] { transferDetails.currentStatus.reussi, 100, "4.88 KB" }, new object[] { up.status, up.progress, up.byteDone });
    Assert.Equal(5000, cloud.getFileInfo("up1/x/f.bin").fileSize);
    var failed = new transferDetails { localPath = local, remotePath = "none3/f.bin", fileLenght = 5000 };
    cloud.UploadWithProgress(failed);
    Assert.Equal(transferDetails.currentStatus.erreur, failed.status);
    File.WriteAllBytes(local, new byte[5000]); // the failed upload closed the file (Mono keeps an open file's share mode)
    // The folder separator is a hidden string, so the local path must hold its id text.
    var down = new transferDetails { localPath = dir + "/copy.bin", remotePath = "up1/x/f.bin", fileLenght = 5000, tranType = transferDetails.transferType.download };
    cloud.Download(down);
    Assert.Equal(transferDetails.currentStatus.reussi, down.status);
    Assert.Equal(5000, new FileInfo(dir + "/copy.bin").Length);
    // a download that fails in transfer (the bytes miss the blob's MD5) closes the local file
    var blob = Microsoft.WindowsAzure.Storage.CloudStorageAccount.Parse("DefaultEndpointsProtocol=http;AccountName=" + Account + ";AccountKey=" + Key + ";BlobEndpoint=" + Endpoint).CreateCloudBlobClient().GetContainerReference("up1").GetBlockBlobReference("x/f.bin");
    blob.FetchAttributes();
    blob.Properties.ContentMD5 = "AAAAAAAAAAAAAAAAAAAAAA==";
    blob.SetProperties();
    cloud.Download(down);
    Assert.Equal(transferDetails.currentStatus.erreur, down.status);
    File.WriteAllBytes(dir + "/copy.bin", new byte[1]);
    down.localPath = "/tmp/nosep/copy.bin";
    cloud.Download(down);
    Assert.Equal(transferDetails.currentStatus.erreur, down.status);
  }

  [Fact]
  public void UploadsWithProgressTwiceWithoutWindow()
  {
    var cloud = Connected("up3");
    string local = Path.GetTempFileName();
    File.WriteAllBytes(local, new byte[10]);
    transferDetails up = null;
    for (int i = 0; i < 2; i++)
      cloud.UploadWithProgress(up = new transferDetails { localPath = local, remotePath = "up3/a.bin", fileLenght = 10 });
    Assert.Equal("/" + Account + "/up3/a.bin", up.AbsolutePath); // the request path the progress handler looks up
    Assert.Equal(10, cloud.getFileInfo("up3/a.bin").fileSize);
  }

  [Fact]
  public void UploadsBlocksWithAccountKey()
  {
    var cloud = Connected("up2");
    StorageRequestFactory.BlobEndpoint = Endpoint;
    cloud.setLoginParameters(Account, Key);
    string local = Path.GetTempFileName();
    File.WriteAllBytes(local, new byte[4194304 + 10]);
    var up = new transferDetails { localPath = local, remotePath = "up2/big.bin", fileLenght = 4194314 };
    cloud.Upload(up);
    Assert.Equal("", cloud.consoleError);
    Assert.Equal(4194314, cloud.getFileInfo("up2/big.bin").fileSize);
    up.fileLenght = 1;
    cloud.Upload(up);
    Assert.Equal("-6818741391-6818741474194314", cloud.consoleError);
    cloud.Upload(new transferDetails { localPath = local, remotePath = "none2/big.bin", fileLenght = 4194314 });
    Assert.Contains("(404)", cloud.consoleError);
    File.ReadAllBytes(local); // the failed upload closed the file (Mono keeps an open file's share mode)
  }

  [Fact]
  public void BuildsPathsAndChecksLogin()
  {
    var cloud = new AzureBlobCloud();
    Assert.Equal("r-681983609f.txt", cloud.generateRemotePath("r", @"C:\d\f.txt", ""));
    Assert.Equal("r-681983609d-681983609s\\f.txt", cloud.generateRemotePath("r", @"C:\d\s\f.txt", @"C:\d"));
    Assert.Equal("C:-681990158a-681990158b-681990158f", cloud.generateLocalPath("c/b/f", @"C:\a\f", "f"));
    Assert.Equal("-681880950", cloud.getRemotePath(""));
    Assert.Equal("-681879147", cloud.getCloudServiceName());
    cloud.setLoginParameters("u", "p");
    Assert.True(cloud.checkLoginData("-681879147", "u", "p"));
    Assert.False(cloud.checkLoginData("-681879147", "u", "x"));
  }
}
