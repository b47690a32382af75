namespace Microsoft.WindowsAzure.StorageClient
{
  /// <summary>The kind of a storage service error.</summary>
  public enum StorageErrorCode
  {
    None,
    ResourceNotFound,
  }
}
