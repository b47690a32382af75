/*
 * Gives the program a blob-storage backend behind the CloudClass contract: connecting, listing,
 * creating and deleting containers and folders, and moving files in both directions. connect must
 * run first, because it builds storageAccount and blobClient, which every other call uses.
 * EnumerateFiles starts a paged listing and blocks the caller on an AutoResetEvent until the
 * listing callbacks have gathered every page into a shared list or kept an error. Uploads to a
 * real account send file blocks through StorageRequestFactory, while development storage uses
 * UploadWithProgress, whose progress comes from the response handler that connect installs and
 * that finds each transfer in activeUploads. currentContainerName is set by the listing methods
 * and later used by the folder, delete and remote-path methods.
 */
#pragma warning disable 1591

namespace App.Logging
{

using CommonLogic.AbstractClasses;
using CommonLogic.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

/// <summary>
/// Stateful and not reentrant: the listing fields, the events and currentContainerName are shared
/// by every caller of one instance.
/// </summary>
public sealed class AzureBlobCloud : CloudClass
{
  /// <summary>
  /// Set by the synchronous listing callbacks, or by EndListing on failure, and waited on by
  /// EnumerateFiles; as an AutoResetEvent, each Set releases one wait.
  /// </summary>
  private AutoResetEvent listingDone = new AutoResetEvent(false);
  /// <summary>
  /// Replaced by a fresh event on each asynchronous EnumerateFiles call; the async callbacks set
  /// whichever event the field holds when they finish.
  /// </summary>
  private AutoResetEvent asyncListingDone = new AutoResetEvent(false);
  /// <summary>
  /// Gates every posted Items.Refresh of mainWindow.aktx in the transfer methods.
  /// </summary>
  private bool refreshView;
  /// <summary>
  /// Chosen in connect; true routes Upload to UploadWithProgress and installs the byte-count
  /// response handler.
  /// </summary>
  private bool useDevelopmentStorage;
  /// <summary>
  /// Container used by addFolder, DeleteByPrefix, DeleteBlob and getRemotePath; EnumerateFiles
  /// always overwrites it, getFileList only when includeSubfolders is true.
  /// </summary>
  private string currentContainerName;
  public StorageAccount storageAccount;
  public BlobServiceClient blobClient;
  /// <summary>
  /// Kept so that the listing callbacks can end the request on the same object that began it.
  /// </summary>
  private CloudContainer currentContainer;
  private CloudSubdirectory currentDirectory;
  /// <summary>
  /// Replaced with a new list at the start of each synchronous listing and filled by the callbacks
  /// under its own lock.
  /// </summary>
  private System.Collections.Generic.List<CloudItem> listedItems = new System.Collections.Generic.List<CloudItem>();
  private System.Collections.Generic.List<CloudItem> asyncListedItems = new System.Collections.Generic.List<CloudItem>();
  /// <summary>
  /// Error kept by EndListing for EnumerateFiles to rethrow; cleared at the start of each listing.
  /// </summary>
  private Exception listingError;
  private Exception asyncListingError;
  private dje_q9LYX3299PTFZWKWKTVWQQK9RNKND9KJRBZLSW2Q74BFVGBKCBK3H9T8SP6SH9VUZPSBJY9KH2U4VW_ejd mainWindow;
  private string login;
  private string password;
  /// <summary>
  /// Count 1, so only one synchronous EnumerateFiles runs between its WaitOne and Release;
  /// asynchronous listings never take it.
  /// </summary>
  public Semaphore listingSemaphore;
  /// <summary>
  /// True only when built with a window; when false, upload outcomes go into consoleError instead
  /// of mainWindow.
  /// </summary>
  public bool hasInterface;
  /// <summary>
  /// Keys are URL-decoded absolute blob paths, the same form the response handler in connect
  /// decodes from each request URI.
  /// </summary>
  private Dictionary<string, transferDetails> activeUploads;
  /// <summary>
  /// Serialises the response handler, which also mutates the captured transfer and byte-count
  /// variables.
  /// </summary>
  private object progressLock = new object();

  /// <summary>
  /// Used with a window: enables the UI status and refresh paths.
  /// </summary>
  public AzureBlobCloud(dje_q9LYX3299PTFZWKWKTVWQQK9RNKND9KJRBZLSW2Q74BFVGBKCBK3H9T8SP6SH9VUZPSBJY9KH2U4VW_ejd window)
  {
    this.login = string.Empty;
    this.password = string.Empty;
    this.hasInterface = true;
    this.currentContainerName = string.Empty;
    this.mainWindow = window;
    this.activeUploads = new Dictionary<string, transferDetails>();
    this.isVSSEnabled = false;
    this.listingSemaphore = new Semaphore(1, 1);
  }

  /// <summary>
  /// No window: mainWindow stays null and hasInterface false.
  /// </summary>
  public AzureBlobCloud()
  {
    this.login = string.Empty;
    this.password = string.Empty;
    this.currentContainerName = string.Empty;
    this.activeUploads = new Dictionary<string, transferDetails>();
    this.isVSSEnabled = false;
    this.listingSemaphore = new Semaphore(1, 1);
  }

  public override string getAccount()
  {
    // Throws NullReferenceException if connect has not set storageAccount yet.
    return this.storageAccount.Credentials.AccountName;
  }

  public override string getCloudServiceName()
  {
    return StringDecoder.GetString(-681879147);
  }

  public override string getRemotePath(string post)
  {
    // Three cases: a non-empty post gives container and post between StringDecoder strings; an
    // empty post with a container set gives only the container form; with neither, a single fixed
    // StringDecoder string.
    return post.Length != 0 ? StringDecoder.GetString(-681880927) + this.currentContainerName + StringDecoder.GetString(-681880909) + post + StringDecoder.GetString(-681983609) : (this.currentContainerName != null && this.currentContainerName.Length > 0 ? StringDecoder.GetString(-681880927) + this.currentContainerName + StringDecoder.GetString(-681983915) : StringDecoder.GetString(-681880950));
  }

  /// <summary>
  /// Only stores the values; an empty login later makes connect use local development storage.
  /// </summary>
  public override void setLoginParameters(string login, string pass)
  {
    this.login = login;
    this.password = pass;
  }

  private bool IsStorageEmulatorRunning()
  {
    // Matches any running process whose name contains the StringDecoder substring.
    foreach (Process process in Process.GetProcesses())
    {
      if (process.ProcessName.Contains(StringDecoder.GetString(-681880954)))
        return true;
    }
    return false;
  }

  public override void connect()
  {
    // An empty login selects development storage, which is refused unless the emulator process is
    // found.
    if (this.login.Length == 0)
    {
      if (!this.IsStorageEmulatorRunning())
        throw new Exception(StringDecoder.GetString(-681880938));
      this.useDevelopmentStorage = true;
      this.storageAccount = StorageAccount.Parse(StringDecoder.GetString(-681880744));
    }
    else
    {
      this.useDevelopmentStorage = false;
      // Builds the account from a connection string made of fixed parts, login and password.
      this.storageAccount = StorageAccount.Parse(StringDecoder.GetString(-681880769) + this.login + StringDecoder.GetString(-681880595) + this.password);
      try
      {
        // Sends one signed request only to check the credentials; the response is closed at once,
        // and a failed request throws out of connect.
        HttpWebResponse response = new StorageRequestFactory(this.login, this.password).CreateSignedRequest(StringDecoder.GetString(-681989140), StringDecoder.GetString(-681878444), null, null, string.Empty, string.Empty).GetResponse() as HttpWebResponse;
        response.Close();
      }
      catch (Exception)
      {
        throw;
      }
    }
    this.blobClient = BlobServiceFactory.CreateCloudBlobClient(this.storageAccount);
    transferDetails transfer = new transferDetails();
    long bytesDelta = 0;
    // The progress handler below is installed only for development storage, the only mode that
    // uses UploadWithProgress.
    if (!this.useDevelopmentStorage)
      return;
    // Runs for each response received by the client, on the thread that got it.
    this.blobClient.AddResponseReceived(new EventHandler<ProgressEventArgs>((sender, args) =>
    {
      lock (this.progressLock)
      {
        // Only responses whose URI contains the StringDecoder marker count as upload progress.
        if (!args.RequestUri.ToString().Contains(StringDecoder.GetString(-681880870)))
          return;
        // Bytes sent by this request, taken from a request header and added to the running total
        // below.
        bytesDelta = long.Parse(args.RequestHeaders[StringDecoder.GetString(-681985995)]);
        try
        {
          // A path with no active upload throws KeyNotFoundException, which the empty catch
          // swallows, so unrelated uploads are ignored.
          transfer = this.activeUploads[HttpUtility.UrlDecode(args.RequestUri.AbsolutePath)];
          // Invoke blocks this I/O thread until the UI thread has applied the update, keeping it
          // under progressLock.
          this.mainWindow.aktx.Dispatcher.Invoke((Action) (() =>
          {
            transfer.byteLong += bytesDelta;
            transfer.byteDone = FileDetails.GetFriendlySize(transfer.byteLong);
            // Percent of the whole file: with fileSize 10,000,000 and byteLong 4,000,000, progress
            // is 4,000,000 × 100 / 10,000,000 = 40.
            transfer.progress = Convert.ToInt32(transfer.byteLong * 100L / transfer.details.fileSize);
          }));
        }
        catch
        {
        }
      }
    }));
  }

  public BlobReference GetBlobReference(string path)
  {
    return this.blobClient.GetBlobReference(path);
  }

  /// <summary>
  /// Iterator: ListContainers is not called until the caller starts enumerating.
  /// </summary>
  public override IEnumerable<string> getContainers()
  {
    foreach (CloudContainer currentContainer in this.blobClient.ListContainers())
      yield return currentContainer.Name;
  }

  /// <summary>
  /// Iterator that lists synchronously and yields as it goes; nothing runs until enumeration
  /// starts.
  /// </summary>
  public override IEnumerable<FileDetails> getFileList(
    string enumerationPath,
    bool fetchDetailsOption = false,
    bool includeSubfolders = false)
  {
    string containerName = string.Empty;
    RequestOptions requestOptions = new RequestOptions();
    FileDetails fileDetails = new FileDetails();
    int slashIndex = enumerationPath.IndexOf('/');
    // The container is the part before the first '/'; a path with no slash or a leading slash
    // yields nothing. "photos/2020" gives container "photos" and subPath "2020".
    if (slashIndex >= 1)
    {
      containerName = enumerationPath.Substring(0, slashIndex);
      // Side effect: makes this container the current one for later folder and delete calls.
      if (includeSubfolders)
      {
        lock (this.currentContainerName)
          this.currentContainerName = containerName;
      }
      string subPath = string.Empty;
      try
      {
        subPath = enumerationPath.Substring(slashIndex + 1);
      }
      catch (Exception ex)
      {
      }
      CloudContainer container = this.blobClient.GetContainerReference(containerName);
      // Flat listing returns every blob under the prefix instead of one level of virtual
      // directories.
      if (fetchDetailsOption)
        requestOptions.SetUseFlatBlobListing(true);
      IEnumerable<CloudItem> itemSequence;
      // An empty subPath lists the whole container; otherwise only the directory under it.
      if (subPath != string.Empty)
      {
        CloudSubdirectory directory = container.GetDirectoryReference(subPath);
        itemSequence = directory.ListBlobs(requestOptions);
      }
      else
      {
        itemSequence = container.ListBlobs(requestOptions);
      }
      foreach (CloudItem currentEntry in itemSequence)
      {
        fileDetails = this.ToFileDetails(currentEntry);
        // Names ending with the StringDecoder string are skipped; addFolder gives its marker blobs
        // names with that same ending, so markers never show as files.
        if (!fileDetails.fileName.EndsWith(StringDecoder.GetString(-681983609)))
        {
          int nameSlashIndex = -1;
          try
          {
            nameSlashIndex = fileDetails.fileName.LastIndexOf('/');
          }
          catch (Exception ex)
          {
          }
          // Keeps only the last path segment and then URL-decodes it, so "2020/a%20b.jpg" is
          // yielded as "a b.jpg".
          if (nameSlashIndex != -1)
            fileDetails.fileName = fileDetails.fileName.Substring(nameSlashIndex + 1);
          fileDetails.fileName = HttpUtility.UrlDecode(fileDetails.fileName);
          yield return fileDetails;
        }
      }
    }
  }

  /// <summary>
  /// Iterator, so the semaphore wait, the network request and the blocking wait all happen at the
  /// first MoveNext, not at the call.
  /// </summary>
  public IEnumerable<FileDetails> EnumerateFiles(
    string requestedPath,
    bool uri,
    bool isAsync)
  {
    if (isAsync)
    {
      try
      {
        // A fresh unsignalled event for this asynchronous listing.
        this.asyncListingDone = new AutoResetEvent(false);
      }
      catch
      {
      }
    }
    if (!isAsync)
      this.listingSemaphore.WaitOne();
    int slashIndex = requestedPath.IndexOf('/');
    // With no usable slash, the semaphore is released before the early exit so it is not left
    // held.
    if (slashIndex < 1)
    {
      if (!isAsync)
        this.listingSemaphore.Release();
      yield break;
    }
    // Always overwrites currentContainerName, even for asynchronous listings.
    this.currentContainerName = requestedPath.Substring(0, slashIndex);
    string subPath = string.Empty;
    try
    {
      subPath = requestedPath.Substring(slashIndex + 1);
    }
    catch (Exception ex)
    {
    }
    // Reset before the request starts so that the callbacks append only this listing's items.
    if (!isAsync)
    {
      lock (this.listedItems)
        this.listedItems = new List<CloudItem>();
      this.listingError = null;
    }
    else
    {
      lock (this.asyncListedItems)
        this.asyncListedItems = new List<CloudItem>();
      this.asyncListingError = null;
    }
    CloudContainer container = this.blobClient.GetContainerReference(this.currentContainerName);
    RequestOptions requestOptions = new RequestOptions();
    // uri asks for a flat listing, like fetchDetailsOption in getFileList.
    if (uri)
      requestOptions.SetUseFlatBlobListing(true);
    if (subPath != string.Empty)
    {
      CloudSubdirectory directory = container.GetDirectoryReference(subPath);
      this.currentDirectory = directory;
      if (!isAsync)
        this.currentDirectory.BeginListBlobsSegmented(requestOptions, new AsyncCallback(this.OnDirectoryListed), (object) null);
      else
        this.currentDirectory.BeginListBlobsSegmented(requestOptions, new AsyncCallback(this.OnDirectoryListedAsync), (object) null);
    }
    else
    {
      this.currentContainer = container;
      if (!isAsync)
        this.currentContainer.BeginListBlobsSegmented(requestOptions, new AsyncCallback(this.OnContainerListed), (object) null);
      else
        this.currentContainer.BeginListBlobsSegmented(requestOptions, new AsyncCallback(this.OnContainerListedAsync), (object) null);
    }
    // Blocks until the last page arrives or EndListing reports a failure; both paths set the
    // event.
    if (!isAsync)
      this.listingDone.WaitOne();
    else
      this.asyncListingDone.WaitOne();
    FileDetails fileDetails = new FileDetails();
    List<CloudItem> items = new List<CloudItem>();
    if (!isAsync)
    {
      // Takes the list itself, not a copy, under its lock.
      lock (this.listedItems)
        items = this.listedItems;
    }
    else
    {
      lock (this.asyncListedItems)
        items = this.asyncListedItems;
    }
    Exception error = isAsync ? this.asyncListingError : this.listingError;
    // Released before the error is thrown so that a failed listing does not keep later synchronous
    // callers waiting.
    if (!isAsync)
      this.listingSemaphore.Release();
    // A listing whose request failed throws the error its callback kept.
    if (error != null)
      throw error;
    foreach (CloudItem current in items)
    {
      fileDetails = this.ToFileDetails(current);
      // Same filtering and name trimming as getFileList.
      if (!fileDetails.fileName.EndsWith(StringDecoder.GetString(-681983609)))
      {
        int num = -1;
        try
        {
          num = fileDetails.fileName.LastIndexOf('/');
        }
        catch (Exception ex)
        {
        }
        if (num != -1)
          fileDetails.fileName = fileDetails.fileName.Substring(num + 1);
        fileDetails.fileName = HttpUtility.UrlDecode(fileDetails.fileName);
        yield return fileDetails;
      }
    }
  }

  /// <summary>
  /// Ends a listing request. A request that failed keeps its error for EnumerateFiles, sets the
  /// waiting event and gives null.
  /// </summary>
  private ResultSegment<CloudItem> EndListing(Func<IAsyncResult, ResultSegment<CloudItem>> end, IAsyncResult result, bool isAsync)
  {
    try
    {
      return end(result);
    }
    catch (Exception ex)
    {
      // The event set here must match the callback family, or the waiting EnumerateFiles would not
      // wake.
      if (isAsync)
      {
        this.asyncListingError = ex;
        this.asyncListingDone.Set();
      }
      else
      {
        this.listingError = ex;
        this.listingDone.Set();
      }
      // Null makes the calling callback return without adding items or asking for another page.
      return null;
    }
  }

  /// <summary>
  /// Callbacks run on I/O threads. Each one adds its segment under the list lock and then either
  /// continues from the segment's continuation token or, when no token is left, sets the waiting
  /// event; EndListing ends a request that failed.
  /// </summary>
  private void OnDirectoryListed(IAsyncResult result)
  {
    ResultSegment<CloudItem> segment = this.EndListing(this.currentDirectory.EndListBlobsSegmented, result, false);
    if (segment == null)
      return;
    foreach (CloudItem blobContent in segment.Results)
    {
      lock (this.listedItems)
        this.listedItems.Add(blobContent);
    }
    if (segment.ContinuationToken != null)
    {
      RequestOptions theOptions = new RequestOptions();
      theOptions.SetUseFlatBlobListing(true);
      // Follow-up pages use flat listing and re-register this same callback, so pages chain one
      // after another and listingDone is set only once.
      this.currentContainer.BeginListBlobsSegmented(5, segment.ContinuationToken, theOptions, new AsyncCallback(this.OnDirectoryListed), (object) null);
    }
    else
      this.listingDone.Set();
  }

  private void OnContainerListed(IAsyncResult result)
  {
    ResultSegment<CloudItem> segment = this.EndListing(this.currentContainer.EndListBlobsSegmented, result, false);
    if (segment == null)
      return;
    foreach (CloudItem blobContent in segment.Results)
    {
      lock (this.listedItems)
        this.listedItems.Add(blobContent);
    }
    if (segment.ContinuationToken != null)
    {
      RequestOptions theOptions = new RequestOptions();
      theOptions.SetUseFlatBlobListing(true);
      this.currentContainer.BeginListBlobsSegmented(5, segment.ContinuationToken, theOptions, new AsyncCallback(this.OnContainerListed), (object) null);
    }
    else
      this.listingDone.Set();
  }

  private void OnDirectoryListedAsync(IAsyncResult result)
  {
    // Asynchronous twin of OnDirectoryListed: fills asyncListedItems and sets asyncListingDone.
    ResultSegment<CloudItem> segment = this.EndListing(this.currentDirectory.EndListBlobsSegmented, result, true);
    if (segment == null)
      return;
    foreach (CloudItem blobContent in segment.Results)
    {
      lock (this.asyncListedItems)
        this.asyncListedItems.Add(blobContent);
    }
    if (segment.ContinuationToken != null)
    {
      RequestOptions theOptions = new RequestOptions();
      theOptions.SetUseFlatBlobListing(true);
      this.currentContainer.BeginListBlobsSegmented(5, segment.ContinuationToken, theOptions, new AsyncCallback(this.OnDirectoryListedAsync), (object) null);
    }
    else
      this.asyncListingDone.Set();
  }

  private void OnContainerListedAsync(IAsyncResult result)
  {
    // Asynchronous twin of OnContainerListed, with the same list and event as
    // OnDirectoryListedAsync.
    ResultSegment<CloudItem> segment = this.EndListing(this.currentContainer.EndListBlobsSegmented, result, true);
    if (segment == null)
      return;
    foreach (CloudItem blobContent in segment.Results)
    {
      lock (this.asyncListedItems)
        this.asyncListedItems.Add(blobContent);
    }
    if (segment.ContinuationToken != null)
    {
      RequestOptions theOptions = new RequestOptions();
      theOptions.SetUseFlatBlobListing(true);
      this.currentContainer.BeginListBlobsSegmented(5, segment.ContinuationToken, theOptions, new AsyncCallback(this.OnContainerListedAsync), (object) null);
    }
    else
      this.asyncListingDone.Set();
  }

  /// <summary>
  /// Chooses by exact runtime type (GetType equality, so subclasses do not match); an item of any
  /// other type gives an empty FileDetails.
  /// </summary>
  private FileDetails ToFileDetails(CloudItem item)
  {
    FileDetails fileDetails = new FileDetails();
    if (item.GetType() == typeof (CloudSubdirectory))
    {
      CloudSubdirectory directory = (CloudSubdirectory) item;
      string str1 = directory.Uri.ToString();
      char[] chArray = new char[1]{ '/' };
      string[] strArray = str1.Split(chArray);
      fileDetails.fileName = strArray[strArray.Length - 2];
      string name = directory.Container.Name;
      int index1 = 0;
      for (int index2 = 0; index2 <= strArray.Length; ++index2)
      {
        if (strArray[index2] == name)
        {
          index1 = index2;
          break;
        }
      }
      string str2 = string.Empty;
      // Rebuilds the path from the container segment on, skipping empty parts: the example above
      // gives "photos/2020/".
      for (int index3 = index1; index3 < strArray.Length; ++index3)
      {
        if (strArray[index3] != string.Empty)
          str2 = str2 + strArray[index3] + '/';
      }
      fileDetails.fullPath = str2;
    }
    if (item.GetType() == typeof (CloudFile))
    {
      CloudFile file = (CloudFile) item;
      // Marker names that end with the StringDecoder string are kept whole; other names keep their
      // last segment only.
      if (!file.Name.EndsWith(StringDecoder.GetString(-681983609)))
      {
        int num1 = file.Name.LastIndexOf('/');
        fileDetails.fileName = num1 != -1 ? file.Name.Substring(num1 + 1) : file.Name;
      }
      else
        fileDetails.fileName = file.Name;
      fileDetails.fullPath = file.Container.Name + StringDecoder.GetString(-681983609) + file.Name;
      fileDetails.lastEdit = file.Properties.LastModifiedUtc;
      fileDetails.size = FileDetails.GetFriendlySize(file.Properties.Length);
      fileDetails.fileSize = file.Properties.Length;
      // Blobs carry no creation time here, so DateTime's minimum value is stored.
      fileDetails.creationDate = new DateTime(1, 1, 1);
    }
    if (item.GetType() == typeof (CloudFolder))
    {
      CloudFolder folder = (CloudFolder) item;
      fileDetails.fileName = folder.Name;
      fileDetails.fullPath = fileDetails.fileName;
      fileDetails.lastEdit = folder.Properties.LastModifiedUtc;
      fileDetails.size = FileDetails.GetFriendlySize(folder.Properties.Length);
      fileDetails.fileSize = folder.Properties.Length;
    }
    return fileDetails;
  }

  public override bool addContainer(string pathe)
  {
    // Normalised before validation: "My Photos" becomes "my-photos", 9 characters, inside the 3 to
    // 63 limit.
    pathe = pathe.Replace(' ', '-');
    pathe = pathe.ToLower();
    if (pathe.Length < 3)
      throw new Exception(CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-681880590)));
    if (pathe.Length > 63)
      throw new Exception(CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-681880590)));
    // Lengths outside 3 to 63 and a failed pattern match each throw with a translated message
    // before any request is sent.
    if (!Regex.IsMatch(pathe, StringDecoder.GetString(-681880651)))
      throw new Exception(CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-681880682)));
    try
    {
      // Returns CreateIfNotExists' result; service errors propagate unchanged.
      return this.blobClient.GetContainerReference(pathe).CreateIfNotExists();
    }
    catch (Exception)
    {
      throw;
    }
  }

  public override bool deleteContainer(string pathe)
  {
    try
    {
      // Any failure, including a missing container, is reported as false instead of thrown.
      this.blobClient.GetContainerReference(pathe).Delete();
      return true;
    }
    catch (Exception)
    {
      return false;
    }
  }

  public override bool addFolder(string path)
  {
    // "docs/new folder" becomes "docs/new-folder"; only the last segment "new-folder" is
    // validated.
    path = path.Trim().Replace(' ', '-');
    if (!this.IsValidFolderName(path.Substring(path.LastIndexOf('/') + 1)))
      throw new Exception(StringDecoder.GetString(-681874224));
    // Creates a folder marker: a block blob in currentContainerName whose name and text are the
    // path plus the StringDecoder suffix.
    this.blobClient.GetContainerReference(this.currentContainerName).GetBlockBlobReference(path + StringDecoder.GetString(-681983609)).UploadText(path + StringDecoder.GetString(-681983609));
    return true;
  }

  private bool IsValidFolderName(string text)
  {
    if (!new Regex(StringDecoder.GetString(-681874242)).IsMatch(text))
      return false;
    // Also requires 3 to 255 characters and excludes a StringDecoder substring.
    return text.Length >= 3 && text.Length <= (int) byte.MaxValue && !text.Contains(StringDecoder.GetString(-681983714));
  }

  public override bool delete(string pathe, bool prefix)
  {
    try
    {
      // prefix deletes every blob under the path; otherwise exactly one blob. Any exception
      // becomes false.
      if (prefix)
        this.DeleteByPrefix(pathe);
      else
        this.DeleteBlob(pathe);
      return true;
    }
    catch (Exception)
    {
      return false;
    }
  }

  private void DeleteByPrefix(string pathe)
  {
    // The prefix arrives URL-encoded and is decoded before it is used as a blob name prefix.
    pathe = HttpUtility.UrlDecode(pathe);
    this.blobClient.SetTimeout(TimeHelper.AddMinutes(20, TimeSpan.Zero));
    this.blobClient.GetContainerReference(this.currentContainerName);
    RequestOptions theOptions = new RequestOptions();
    theOptions.SetUseFlatBlobListing(true);
    // Flat listing with all details returns only blobs, so each item can be cast to CloudFile and
    // deleted one by one.
    theOptions.SetBlobListingDetails(ListingDetails.All);
    foreach (CloudItem item in this.blobClient.ListBlobs(this.currentContainerName + StringDecoder.GetString(-681983609) + pathe, theOptions))
      ((CloudFile) item).Delete();
  }

  private void DeleteBlob(string pathe)
  {
    CloudFile file = this.blobClient.GetContainerReference(this.currentContainerName).GetBlockBlobReference(pathe);
    RequestOptions theOptions = new RequestOptions();
    // Snapshots are deleted with the blob, so a blob that has snapshots can still be deleted.
    theOptions.SetDeleteSnapshotsOption(DeleteSnapshotsOption.IncludeSnapshots);
    theOptions.SetUseFlatBlobListing(true);
    file.Delete(theOptions);
  }

  public override void Download(transferDetails download)
  {
    BlobReference blob = this.GetBlobReference(download.remotePath);
    try
    {
      // Loads the blob's properties, including the length used below; if this fails the method
      // returns and leaves the transfer's status unchanged.
      blob.FetchAttributes();
    }
    catch (Exception)
    {
      return;
    }
    FileStream fileStream = null;
    ProgressStream progressStream;
    try
    {
      // Creates the parent directory: localPath up to and including its last StringDecoder
      // separator.
      if (!Directory.Exists(download.localPath.Substring(0, download.localPath.LastIndexOf(StringDecoder.GetString(-681990158)) + 1)))
        Directory.CreateDirectory(download.localPath.Substring(0, download.localPath.LastIndexOf(StringDecoder.GetString(-681990158)) + 1));
      fileStream = new FileStream(download.localPath, FileMode.Create);
      progressStream = new ProgressStream((Stream) fileStream, download);
      // ProgressStream reports through OnProgressChanged, which also handles pause and abort
      // during the copy.
      progressStream.ProgressChanged += new EventHandler<ProgressChangedEventArgs>(this.OnProgressChanged);
      ((Stream) progressStream).SetLength(blob.Properties.Length);
    }
    catch (Exception ex)
    {
      if (fileStream != null)
        fileStream.Close();
      download.status = transferDetails.currentStatus.erreur;
      download.statusText = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-682085108)) + StringDecoder.GetString(-681884486) + ex.Message;
      // Opening the local file failed: the transfer is marked as an error with the exception
      // message.
      if (this.refreshView)
        this.mainWindow.aktx.Dispatcher.BeginInvoke((Action) (() => this.mainWindow.aktx.Items.Refresh()));
      return;
    }
    download.status = transferDetails.currentStatus.telechargement;
    download.statusText = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-681874286));
    download.byteDone = StringDecoder.GetString(-681874054);
    download.progress = 0;
    if (this.refreshView)
      this.mainWindow.aktx.Dispatcher.BeginInvoke((Action) (() => this.mainWindow.aktx.Items.Refresh()));
    long num = 0;
    try
    {
      blob.DownloadToStream(progressStream);
      num = ((Stream) progressStream).Length;
      ((Stream) progressStream).Close();
      // The local file's last write time is set to the remote lastEdit value.
      System.IO.File.SetLastWriteTimeUtc(download.localPath, download.details.lastEdit);
    }
    catch (Exception)
    {
      ((Stream) progressStream).Close();
      // An aborted transfer with no interface returns without touching its status; with an
      // interface it is shown as stopped.
      if (download.aborted)
      {
        if (this.hasInterface)
        {
          download.progress = 0;
          download.status = transferDetails.currentStatus.stop;
          download.statusText = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-681879670));
        }
        else
          return;
      }
      else
      {
        download.status = transferDetails.currentStatus.erreur;
        download.statusText = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-682085108));
      }
      if (this.refreshView)
        this.mainWindow.aktx.Dispatcher.BeginInvoke((Action) (() => this.mainWindow.aktx.Items.Refresh()));
      return;
    }
    // Success is decided by comparing the stream length to the expected fileLenght; a difference
    // is an error.
    if (download.fileLenght != num)
    {
      download.status = transferDetails.currentStatus.erreur;
      download.statusText = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-682085108));
      if (this.refreshView)
        this.mainWindow.aktx.Dispatcher.BeginInvoke((Action) (() => this.mainWindow.aktx.Items.Refresh()));
    }
    else
    {
      download.status = transferDetails.currentStatus.reussi;
      download.statusText = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-681874064));
      download.progress = 100;
      if (!this.refreshView)
        return;
      this.mainWindow.aktx.Dispatcher.BeginInvoke((Action) (() => this.mainWindow.aktx.Items.Refresh()));
    }
  }

  public override void Upload(transferDetails upload)
  {
    // Development storage uses the stream upload, whose progress comes from the handler installed
    // in connect.
    if (this.useDevelopmentStorage)
    {
      this.UploadWithProgress(upload);
    }
    else
    {
      StorageRequestFactory requestFactory = new StorageRequestFactory(this.login, this.password);
      this.currentFileByteDone = 0L;
      FileStream fileStream;
      try
      {
        // An open failure is rethrown before any status change.
        fileStream = Alphaleonis.Win32.Filesystem.File.Open(upload.localPath, Alphaleonis.Win32.Filesystem.FileMode.Open);
      }
      catch (Exception)
      {
        throw;
      }
      upload.status = transferDetails.currentStatus.envoi;
      upload.statusText = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-681874099));
      upload.byteDone = StringDecoder.GetString(-681874054);
      upload.progress = 0;
      if (this.hasInterface)
      {
        if (this.refreshView)
          this.mainWindow.aktx.Dispatcher.BeginInvoke((Action) (() => this.mainWindow.aktx.Items.Refresh()));
        else
          this.consoleError = string.Empty;
      }
      long num1 = 0;
      try
      {
        // Blocks of 4,194,304 bytes (4 MiB). A 10,000,000-byte file needs ceil(10,000,000 /
        // 4,194,304) = 3 block IDs: two full blocks and a last one of 1,611,392 bytes.
        int num2 = 4194304;
        byte[] blockBuffer = new byte[num2];
        string[] blockIDs = new string[Convert.ToInt32(Math.Ceiling((Decimal) upload.fileLenght / (Decimal) num2))];
        // num3 is the block index, num4 the bytes read so far, and num5 the offset of the block
        // being sent.
        int num3 = 0;
        int num4 = 0;
        int num5 = 0;
        string str = upload.details.lastDate().ToString(StringDecoder.GetString(-682013592), (IFormatProvider) CultureInfo.InvariantCulture);
        while (num4 < upload.fileLenght)
        {
          // Full-size blocks reuse one buffer; the last block gets a buffer of exactly the
          // remaining length, so no block carries padding.
          if (upload.fileLenght - num4 >= num2)
          {
            num4 += fileStream.Read(blockBuffer, 0, blockBuffer.Length);
            requestFactory.PutBlock(upload.remotePath, num3, blockIDs, blockBuffer, upload, num5);
            ++num3;
          }
          else
          {
            byte[] buffer = new byte[upload.fileLenght - num4];
            num4 += fileStream.Read(buffer, 0, buffer.Length);
            requestFactory.PutBlock(upload.remotePath, num3, blockIDs, buffer, upload, num5);
            ++num3;
          }
          num5 = num4;
        }
        // The block list is committed only when not aborted, and num1 is set only then, so
        // otherwise the length check below fails. An empty file needs no blocks, commits an empty
        // list and matches.
        if (!upload.aborted)
        {
          // str, the transfer's date formatted with a StringDecoder pattern under the invariant
          // culture, goes with the commit.
          requestFactory.PutBlockList(upload.remotePath, blockIDs, str);
          num1 = fileStream.Length;
        }
        fileStream.Close();
      }
      catch (Exception ex1)
      {
        fileStream.Close();
        if (upload.aborted)
        {
          if (this.hasInterface)
          {
            upload.progress = 0;
            // With an interface, a failed or aborted upload is taken out of mainWindow.akqm under
            // that collection's lock.
            lock (this.mainWindow.akqm)
              this.mainWindow.akqm.Remove(upload);
          }
          upload.status = transferDetails.currentStatus.stop;
          upload.statusText = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-681881027));
        }
        else if (this.hasInterface)
        {
          lock (this.mainWindow.akqm)
            this.mainWindow.akqm.Remove(upload);
          upload.status = transferDetails.currentStatus.erreur;
          upload.statusText = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-682085108));
          if (this.refreshView)
            this.mainWindow.aktx.Dispatcher.BeginInvoke((Action) (() => this.mainWindow.aktx.Items.Refresh()));
        }
        else
          this.consoleError = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-681874089)) + StringDecoder.GetString(-681884486) + ex1.Message;
        return;
      }
      if (upload.fileLenght != num1)
      {
        if (this.hasInterface)
        {
          upload.status = transferDetails.currentStatus.erreur;
          upload.statusText = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-682085108));
          if (this.refreshView)
            this.mainWindow.aktx.Dispatcher.BeginInvoke((Action) (() => this.mainWindow.aktx.Items.Refresh()));
        }
        else
          this.consoleError = StringDecoder.GetString(-681874139) + upload.fileLenght.ToString() + StringDecoder.GetString(-681874147) + num1.ToString();
      }
      else
      {
        if (this.hasInterface)
        {
          upload.byteDone = FileDetails.GetFriendlySize(num1);
          upload.status = transferDetails.currentStatus.reussi;
          upload.statusText = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-681874064));
          upload.progress = 100;
          if (this.refreshView)
            this.mainWindow.aktx.Dispatcher.BeginInvoke((Action) (() => this.mainWindow.aktx.Items.Refresh()));
        }
        else
          this.consoleError = string.Empty;
      }
    }
  }

  public void UploadWithProgress(transferDetails upload)
  {
    // The blob's absolute path identifies this upload for the response handler in connect.
    BlobReference fileBlobReference = new BlobReference(upload.remotePath, this.blobClient);
    upload.AbsolutePath = fileBlobReference.blob.Uri.AbsolutePath;
    // Registered before the file is opened; each exit path below removes the entry again, so a
    // finished upload no longer gets progress.
    lock (this.activeUploads)
      this.activeUploads.Add(HttpUtility.UrlDecode(upload.AbsolutePath), upload);
    upload.byteLong = 0L;
    this.currentFileByteDone = 0L;
    FileStream baseStream;
    try
    {
      baseStream = Alphaleonis.Win32.Filesystem.File.Open(upload.localPath, Alphaleonis.Win32.Filesystem.FileMode.Open, Alphaleonis.Win32.Filesystem.FileAccess.Read);
    }
    catch (Exception )
    {
      lock (this.activeUploads)
        this.activeUploads.Remove(HttpUtility.UrlDecode(upload.AbsolutePath));
      throw;
    }
    ProgressStream progress = new ProgressStream((Stream) baseStream, upload);
    progress.ProgressChanged += new EventHandler<ProgressChangedEventArgs>(this.OnProgressChanged);
    ((Stream) progress).SetLength(upload.fileLenght);
    upload.status = transferDetails.currentStatus.envoi;
    upload.statusText = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-681874099));
    upload.byteDone = StringDecoder.GetString(-681874054);
    upload.progress = 0;
    if (this.hasInterface)
    {
      if (this.refreshView)
        this.mainWindow.aktx.Dispatcher.BeginInvoke((Action) (() => this.mainWindow.aktx.Items.Refresh()));
      else
        this.consoleError = string.Empty;
    }
    long num = 0;
    try
    {
      fileBlobReference.UploadFromStream(progress);
      fileBlobReference.oyu();
      // The length compared below with fileLenght to decide success.
      num = ((Stream) progress).Length;
      ((Stream) progress).Close();
    }
    catch (Exception ex1)
    {
      ((Stream) progress).Close();
      lock (this.activeUploads)
        this.activeUploads.Remove(HttpUtility.UrlDecode(upload.AbsolutePath));
      // An abort arrives here as the exception that OnProgressChanged throws.
      if (upload.aborted)
      {
        if (this.hasInterface)
        {
          upload.progress = 0;
          lock (this.mainWindow.akqm)
            this.mainWindow.akqm.Remove(upload);
        }
        upload.status = transferDetails.currentStatus.stop;
        upload.statusText = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-681881027));
      }
      else if (this.hasInterface)
      {
        lock (this.mainWindow.akqm)
          this.mainWindow.akqm.Remove(upload);
        upload.status = transferDetails.currentStatus.erreur;
        upload.statusText = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-682085108));
        if (this.refreshView)
          this.mainWindow.aktx.Dispatcher.BeginInvoke((Action) (() => this.mainWindow.aktx.Items.Refresh()));
      }
      else
        this.consoleError = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-681874089)) + StringDecoder.GetString(-681884486) + ex1.Message;
      return;
    }
    if (upload.fileLenght != num)
    {
      lock (this.activeUploads)
        this.activeUploads.Remove(HttpUtility.UrlDecode(upload.AbsolutePath));
      if (this.hasInterface)
      {
        upload.status = transferDetails.currentStatus.erreur;
        upload.statusText = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-682085108));
        if (this.refreshView)
          this.mainWindow.aktx.Dispatcher.BeginInvoke((Action) (() => this.mainWindow.aktx.Items.Refresh()));
      }
      else
        this.consoleError = StringDecoder.GetString(-681874139) + upload.fileLenght.ToString() + StringDecoder.GetString(-681874147) + num.ToString();
    }
    else
    {
      lock (this.activeUploads)
        this.activeUploads.Remove(HttpUtility.UrlDecode(upload.AbsolutePath));
      if (this.hasInterface)
      {
        upload.byteDone = FileDetails.GetFriendlySize(num);
        upload.status = transferDetails.currentStatus.reussi;
        upload.statusText = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-681874064));
        upload.progress = 100;
        if (this.refreshView)
          this.mainWindow.aktx.Dispatcher.BeginInvoke((Action) (() => this.mainWindow.aktx.Items.Refresh()));
      }
      else
        this.consoleError = string.Empty;
    }
  }

  /// <summary>
  /// Raised from inside the transfer's read or write loop, so blocking or throwing here stops the
  /// transfer itself.
  /// </summary>
  private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
  {
    ProgressStream progressStream = (ProgressStream) sender;
    if (progressStream.download.tranType == transferDetails.transferType.download)
    {
      long bytesTransferred = progressStream.bytesTransferred;
      long num1 = Convert.ToInt32(e.UserState);
      // The total comes from e.UserState; a zero total counts as 100. With 2,500 of 10,000 bytes:
      // 2,500 × 100 / 10,000 = 25.
      int num3 = num1 != 0L ? Convert.ToInt32(bytesTransferred * 100L / num1) : 100;
      progressStream.download.statusText = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-681873951));
      progressStream.download.byteDone = FileDetails.GetFriendlySize(bytesTransferred);
      progressStream.download.progress = num3;
    }
    // Uploads only get a status text here; for development storage their percentage comes from the
    // handler in connect.
    if (progressStream.download.tranType == transferDetails.transferType.upload)
      progressStream.download.statusText = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-681873929));
    // Pause blocks the transfer thread on pauseSemaphore until another thread releases it, then
    // clears the flag.
    if (progressStream.download.pause)
    {
      progressStream.download.pauseSemaphore.WaitOne();
      progressStream.download.pause = false;
    }
    // Abort closes the stream and throws, which unwinds DownloadToStream or UploadFromStream into
    // their catch blocks, where the aborted flag selects the stopped status.
    if (!progressStream.download.aborted)
      return;
    progressStream.download.status = transferDetails.currentStatus.stop;
    progressStream.download.statusText = CommonLogic.Components.Translator.GetTrad(StringDecoder.GetString(-681881027));
    ((Stream) progressStream).Close();
    ((Stream) progressStream).Dispose();
    throw new Exception(StringDecoder.GetString(-681881027));
  }

  public override string generateRemotePath(
    string remoteFolder,
    string locaPath,
    string localSaveFolder)
  {
    // No save folder: only the file name after the last backslash is added, so "docs" with
    // "C:\a\b.txt" gives "docs", the separator and "b.txt".
    if (localSaveFolder.Length == 0)
      return remoteFolder + StringDecoder.GetString(-681983609) + locaPath.Substring(locaPath.LastIndexOf('\\') + 1);
    // A save folder ending with the StringDecoder separator uses only its first character, the
    // drive letter, before the relative path.
    if (localSaveFolder.EndsWith(StringDecoder.GetString(-681990158)))
      return remoteFolder + StringDecoder.GetString(-681983609) + localSaveFolder.ElementAt(0) + StringDecoder.GetString(-681873961) + locaPath.Substring(localSaveFolder.Length + 1);
    // Otherwise the save folder's own name is kept: "C:\data\photos" with
    // "C:\data\photos\2020\a.jpg" gives "photos", the separator and "2020\a.jpg", backslashes
    // kept.
    return remoteFolder + StringDecoder.GetString(-681983609) + localSaveFolder.Substring(localSaveFolder.LastIndexOf('\\') + 1) + StringDecoder.GetString(-681983609) + locaPath.Substring(localSaveFolder.Length + 1);
  }

  public override string generateLocalPath(string remotePath, string localPath, string localBase)
  {
    // The first two characters (the drive, e.g. "C:") are kept; text1 drops them and the separator
    // after them.
    string str = localPath.Substring(0, 2);
    string text1 = localPath.Substring(3);
    // The part before the first '/' of the remote path (the container) is dropped.
    string text2 = remotePath.Substring(remotePath.IndexOf('/') + 1);
    // Each path is cut just before the first place where localBase occurs, as a plain substring,
    // or emptied when localBase is at its start.
    int startIndex1 = text1.IndexOf(localBase);
    if (startIndex1 > 0)
      text1 = text1.Substring(0, startIndex1 - 1);
    if (startIndex1 == 0)
      text1 = string.Empty;
    int startIndex2 = text2.IndexOf(localBase);
    if (startIndex2 > 0)
      text2 = text2.Substring(0, startIndex2 - 1);
    if (startIndex2 == 0)
      text2 = string.Empty;
    // Union keeps local segments first, then remote ones not yet seen, and drops duplicates: local
    // "C:\dl\x" and remote "cont/a/b/x" with localBase "x" give "C:", "dl", "a", "b", then "x",
    // joined by the separator.
    IEnumerable<string> strings = ((IEnumerable<string>) text1.Split('\\')).Union<string>((IEnumerable<string>) text2.Split('/'));
    foreach (string str1 in strings)
    {
      if (str1 != string.Empty)
        str = str + StringDecoder.GetString(-681990158) + str1;
    }
    return str + StringDecoder.GetString(-681990158) + localBase;
  }

  public override bool fileExists(string pathe)
  {
    CloudFile file = new CloudFile(pathe, this.blobClient);
    try
    {
      file.FetchAttributes();
      return true;
    }
    catch (StorageException ex)
    {
      // Only a not-found storage error means the file is absent; other storage errors and
      // non-storage exceptions propagate.
      if (ex.ErrorCode == Microsoft.WindowsAzure.StorageClient.StorageErrorCode.ResourceNotFound)
        return false;
      throw;
    }
  }

  public override FileDetails getFileInfo(string pathe)
  {
    try
    {
      FileDetails fd = new FileDetails();
      CloudFile file = new CloudFile(pathe, this.blobClient);
      // Attributes must be loaded first so that ToFileDetails can read the size and last-modified
      // time.
      file.FetchAttributes();
      fd = this.ToFileDetails(file);
      return fd;
    }
    catch (Exception)
    {
      throw;
    }
  }

  public override bool containerExists(string remoteFolder)
  {
    CloudContainer container = this.blobClient.GetContainerReference(remoteFolder);
    try
    {
      container.FetchAttributes();
      return true;
    }
    catch (Exception)
    {
      // Any failure, not only a missing container, is reported as false.
      return false;
    }
  }

  public override bool checkLoginData(string host, string login, string password)
  {
    // True only when the host equals the string getCloudServiceName returns and both credentials
    // equal those stored by setLoginParameters.
    return host == StringDecoder.GetString(-681879147) && login == this.login && password == this.password;
  }
}

}

#pragma warning restore 1591
