using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

/// <summary>
/// The storage account the back end connects to, parsed from a connection string.
/// </summary>
public class StorageAccount
{
  internal CloudStorageAccount account;

  public static StorageAccount Parse(string connectionString)
  {
    return new StorageAccount() { account = CloudStorageAccount.Parse(connectionString) };
  }

  public AccountCredentials Credentials => new AccountCredentials(this.account.Credentials.AccountName);
}

public class AccountCredentials
{
  private readonly string accountName;

  public AccountCredentials(string accountName)
  {
    this.accountName = accountName;
  }

  public string AccountName => this.accountName;
}

public static class BlobServiceFactory
{
  public static BlobServiceClient CreateCloudBlobClient(StorageAccount account)
  {
    return new BlobServiceClient(account.account.CreateCloudBlobClient());
  }
}

public static class TimeHelper
{
  /// <summary>A span of the given minutes added to a base span.</summary>
  public static TimeSpan AddMinutes(int minutes, TimeSpan baseSpan)
  {
    return baseSpan + TimeSpan.FromMinutes((double) minutes);
  }
}

[Flags]
public enum ListingDetails
{
  None = 0,
  Snapshots = 1,
  Metadata = 2,
  UncommittedBlobs = 4,
  All = Snapshots | Metadata | UncommittedBlobs,
}

public enum DeleteSnapshotsOption
{
  None,
  IncludeSnapshots,
}

/// <summary>Listing and delete options of one request.</summary>
public class RequestOptions
{
  internal bool useFlatBlobListing;
  internal ListingDetails details;
  internal DeleteSnapshotsOption deleteSnapshots;

  public void SetUseFlatBlobListing(bool useFlat)
  {
    this.useFlatBlobListing = useFlat;
  }

  public void SetBlobListingDetails(ListingDetails value)
  {
    this.details = value;
  }

  public void SetDeleteSnapshotsOption(DeleteSnapshotsOption value)
  {
    this.deleteSnapshots = value;
  }

  internal BlobListingDetails ListingDetails => (BlobListingDetails) this.details;
}

/// <summary>One page of a segmented listing and the token for the next page (null after the last).</summary>
public class ResultSegment<T>
{
  private readonly IEnumerable<T> results;
  private readonly BlobContinuationToken token;

  public ResultSegment(IEnumerable<T> results, BlobContinuationToken token)
  {
    this.results = results;
    this.token = token;
  }

  public IEnumerable<T> Results => this.results;

  public BlobContinuationToken ContinuationToken => this.token;
}

/// <summary>Sent to the client's response handlers after each request with a response.</summary>
public class ProgressEventArgs : EventArgs
{
  private string responseBody;
  private WebHeaderCollection requestHeaders;
  private Uri requestUri;
  private WebHeaderCollection responseHeaders;
  private HttpStatusCode statusCode;
  private string statusDescription;
  private Exception error;

  public void SetResponseBody(string value)
  {
    this.responseBody = value;
  }

  public WebHeaderCollection RequestHeaders => this.requestHeaders;

  public void SetRequestHeaders(WebHeaderCollection value)
  {
    this.requestHeaders = value;
  }

  public Uri RequestUri => this.requestUri;

  public void SetRequestUri(Uri value)
  {
    this.requestUri = value;
  }

  public void SetResponseHeaders(WebHeaderCollection value)
  {
    this.responseHeaders = value;
  }

  public void SetStatusCode(HttpStatusCode value)
  {
    this.statusCode = value;
  }

  public void SetStatusDescription(string value)
  {
    this.statusDescription = value;
  }

  public void SetException(Exception value)
  {
    this.error = value;
  }
}

/// <summary>A storage error with the service's error kind.</summary>
public class StorageException : Exception
{
  private readonly Microsoft.WindowsAzure.StorageClient.StorageErrorCode code;

  public StorageException(Microsoft.WindowsAzure.Storage.StorageException inner)
    : base(inner.Message, inner)
  {
    this.code = inner.RequestInformation.HttpStatusCode == 404 ? Microsoft.WindowsAzure.StorageClient.StorageErrorCode.ResourceNotFound : Microsoft.WindowsAzure.StorageClient.StorageErrorCode.None;
  }

  public StorageException(System.Net.WebException inner)
    : base(inner.Message, inner)
  {
    this.code = (inner.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound ? Microsoft.WindowsAzure.StorageClient.StorageErrorCode.ResourceNotFound : Microsoft.WindowsAzure.StorageClient.StorageErrorCode.None;
  }

  public Microsoft.WindowsAzure.StorageClient.StorageErrorCode ErrorCode => this.code;

  internal static T Run<T>(Func<T> call)
  {
    try
    {
      return call();
    }
    catch (Microsoft.WindowsAzure.Storage.StorageException ex)
    {
      throw new StorageException(ex);
    }
  }

  internal static void Run(Action call)
  {
    Run<bool>(() =>
    {
      call();
      return true;
    });
  }
}

/// <summary>The blob service of one account; every request it makes reports to the response handlers.</summary>
public class BlobServiceClient
{
  internal readonly CloudBlobClient client;
  internal readonly OperationContext context = new OperationContext();

  public BlobServiceClient(CloudBlobClient client)
  {
    this.client = client;
  }

  public void AddResponseReceived(EventHandler<ProgressEventArgs> handler)
  {
    this.context.ResponseReceived += (sender, e) =>
    {
      ProgressEventArgs args = new ProgressEventArgs();
      args.SetRequestHeaders(e.Request.Headers);
      args.SetRequestUri(e.Request.RequestUri);
      handler(this, args);
    };
  }

  public void SetTimeout(TimeSpan timeout)
  {
    this.client.DefaultRequestOptions.MaximumExecutionTime = timeout;
  }

  public BlobReference GetBlobReference(string path)
  {
    return new BlobReference(path, this);
  }

  public CloudContainer GetContainerReference(string containerName)
  {
    return new CloudContainer(this.client.GetContainerReference(containerName), this);
  }

  public IEnumerable<CloudContainer> ListContainers()
  {
    return StorageException.Run(() => this.client.ListContainers(null, ContainerListingDetails.None, null, this.context).Select(c => new CloudContainer(c, this)).ToList());
  }

  /// <summary>Blobs whose "container/name" starts with the prefix.</summary>
  public IEnumerable<CloudItem> ListBlobs(string prefix, RequestOptions options)
  {
    return StorageException.Run(() => this.client.ListBlobs(prefix, options.useFlatBlobListing, options.ListingDetails, null, this.context).Select(i => CloudItem.Wrap(i, this)).ToList());
  }

  internal CloudBlobContainer ContainerFromPath(string path)
  {
    return this.client.GetContainerReference(path.Substring(0, path.IndexOf('/')));
  }

  internal static string NameFromPath(string path)
  {
    return path.Substring(path.IndexOf('/') + 1);
  }
}

/// <summary>An entry of a blob listing: a blob or a virtual directory.</summary>
public abstract class CloudItem
{
  internal static CloudItem Wrap(IListBlobItem item, BlobServiceClient client)
  {
    if (item is CloudBlobDirectory directory)
      return new CloudSubdirectory(directory, client);
    if (item is CloudBlockBlob blockBlob)
      return new CloudFile(blockBlob, client);
    return new CloudFolder((CloudBlob) item, client);
  }
}

public class CloudContainer
{
  private readonly CloudBlobContainer container;
  private readonly BlobServiceClient client;

  internal CloudContainer(CloudBlobContainer container, BlobServiceClient client)
  {
    this.container = container;
    this.client = client;
  }

  public string Name => this.container.Name;

  public CloudFile GetBlockBlobReference(string blobName)
  {
    return new CloudFile(this.container.GetBlockBlobReference(blobName), this.client);
  }

  public CloudSubdirectory GetDirectoryReference(string path)
  {
    return new CloudSubdirectory(this.container.GetDirectoryReference(path), this.client);
  }

  public IEnumerable<CloudItem> ListBlobs(RequestOptions options)
  {
    return StorageException.Run(() => this.container.ListBlobs(null, options.useFlatBlobListing, options.ListingDetails, null, this.client.context).Select(i => CloudItem.Wrap(i, this.client)).ToList());
  }

  public IAsyncResult BeginListBlobsSegmented(RequestOptions options, AsyncCallback callback, object state)
  {
    return this.BeginListBlobsSegmented(0, null, options, callback, state);
  }

  /// <summary>Starts fetching one page of at most maxResults entries (0: the service's page size).</summary>
  public IAsyncResult BeginListBlobsSegmented(int maxResults, BlobContinuationToken token, RequestOptions options, AsyncCallback callback, object state)
  {
    return this.container.BeginListBlobsSegmented(null, options.useFlatBlobListing, options.ListingDetails, maxResults > 0 ? (int?) maxResults : null, token, null, this.client.context, callback, state);
  }

  public ResultSegment<CloudItem> EndListBlobsSegmented(IAsyncResult result)
  {
    BlobResultSegment segment = StorageException.Run(() => this.container.EndListBlobsSegmented(result));
    return new ResultSegment<CloudItem>(segment.Results.Select(i => CloudItem.Wrap(i, this.client)).ToList(), segment.ContinuationToken);
  }

  public void FetchAttributes()
  {
    StorageException.Run(() => this.container.FetchAttributes(null, null, this.client.context));
  }

  public bool CreateIfNotExists()
  {
    return StorageException.Run(() => this.container.CreateIfNotExists(null, this.client.context));
  }

  public void Delete()
  {
    StorageException.Run(() => this.container.Delete(null, null, this.client.context));
  }
}

public class CloudSubdirectory : CloudItem
{
  private readonly CloudBlobDirectory directory;
  private readonly BlobServiceClient client;

  internal CloudSubdirectory(CloudBlobDirectory directory, BlobServiceClient client)
  {
    this.directory = directory;
    this.client = client;
  }

  public Uri Uri => this.directory.Uri;

  public CloudContainer Container => new CloudContainer(this.directory.Container, this.client);

  public IEnumerable<CloudItem> ListBlobs(RequestOptions options)
  {
    return StorageException.Run(() => this.directory.ListBlobs(options.useFlatBlobListing, options.ListingDetails, null, this.client.context).Select(i => CloudItem.Wrap(i, this.client)).ToList());
  }

  public IAsyncResult BeginListBlobsSegmented(RequestOptions options, AsyncCallback callback, object state)
  {
    return this.directory.BeginListBlobsSegmented(options.useFlatBlobListing, options.ListingDetails, null, null, null, this.client.context, callback, state);
  }

  public ResultSegment<CloudItem> EndListBlobsSegmented(IAsyncResult result)
  {
    BlobResultSegment segment = StorageException.Run(() => this.directory.EndListBlobsSegmented(result));
    return new ResultSegment<CloudItem>(segment.Results.Select(i => CloudItem.Wrap(i, this.client)).ToList(), segment.ContinuationToken);
  }
}

/// <summary>The size and last change of a blob.</summary>
public class BlobPropertiesInfo
{
  private readonly BlobProperties properties;

  internal BlobPropertiesInfo(BlobProperties properties)
  {
    this.properties = properties;
  }

  public long Length => this.properties.Length;

  public DateTime LastModifiedUtc => this.properties.LastModified.HasValue ? this.properties.LastModified.Value.UtcDateTime : DateTime.MinValue;
}

/// <summary>A blob of any kind, named "container/name" or taken from a listing.</summary>
public class BlobReference : CloudItem
{
  internal readonly CloudBlob blob;
  internal readonly BlobServiceClient client;

  internal BlobReference(CloudBlob blob, BlobServiceClient client)
  {
    this.blob = blob;
    this.client = client;
  }

  public BlobReference(string path, BlobServiceClient client)
    : this(client.ContainerFromPath(path).GetBlobReference(BlobServiceClient.NameFromPath(path)), client)
  {
  }

  public string Name => this.blob.Name;

  public CloudContainer Container => new CloudContainer(this.blob.Container, this.client);

  public BlobPropertiesInfo Properties => new BlobPropertiesInfo(this.blob.Properties);

  public void FetchAttributes()
  {
    StorageException.Run(() => this.blob.FetchAttributes(null, null, this.client.context));
  }

  /// <summary>Sends the stream as a block blob.</summary>
  public void UploadFromStream(Stream source)
  {
    CloudBlockBlob blockBlob = this.blob.Container.GetBlockBlobReference(this.blob.Name);
    StorageException.Run(() => blockBlob.UploadFromStream(source, null, null, this.client.context));
  }

  /// <summary>Reads the blob's properties back after a change.</summary>
  public void oyu()
  {
    this.FetchAttributes();
  }

  public void DownloadToStream(Stream target)
  {
    StorageException.Run(() => this.blob.DownloadToStream(target, null, null, this.client.context));
  }

  public void Delete()
  {
    StorageException.Run(() => this.blob.Delete(Microsoft.WindowsAzure.Storage.Blob.DeleteSnapshotsOption.None, null, null, this.client.context));
  }

  public void Delete(RequestOptions options)
  {
    StorageException.Run(() => this.blob.Delete((Microsoft.WindowsAzure.Storage.Blob.DeleteSnapshotsOption) options.deleteSnapshots, null, null, this.client.context));
  }
}

/// <summary>A block blob.</summary>
public class CloudFile : BlobReference
{
  internal CloudFile(CloudBlockBlob blob, BlobServiceClient client)
    : base(blob, client)
  {
  }

  public CloudFile(string path, BlobServiceClient client)
    : base(client.ContainerFromPath(path).GetBlockBlobReference(BlobServiceClient.NameFromPath(path)), client)
  {
  }

  public void UploadText(string text)
  {
    StorageException.Run(() => ((CloudBlockBlob) this.blob).UploadText(text, null, null, null, this.client.context));
  }
}

/// <summary>A page or append blob.</summary>
public class CloudFolder : BlobReference
{
  internal CloudFolder(CloudBlob blob, BlobServiceClient client)
    : base(blob, client)
  {
  }
}
