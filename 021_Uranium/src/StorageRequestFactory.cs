using CommonLogic.Objects;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

/// <summary>
/// Signed REST requests to the blob service of one account (Shared Key). The service address is
/// the AzureBlobEndpoint setting when given, else the account's public blob endpoint.
/// </summary>
public class StorageRequestFactory
{
  public static string BlobEndpoint = ConfigurationManager.AppSettings["AzureBlobEndpoint"];
  private readonly string account;
  private readonly string key;

  public StorageRequestFactory(string account, string key)
  {
    this.account = account;
    this.key = key;
  }

  public HttpWebRequest CreateSignedRequest(string method, string resource, byte[] body, SortedList<string, string> headers, string ifMatch, string md5)
  {
    string endpoint = BlobEndpoint ?? "https://" + this.account + ".blob.core.windows.net";
    HttpWebRequest request = (HttpWebRequest) WebRequest.Create(endpoint.TrimEnd('/') + "/" + resource);
    request.Method = method;
    request.ContentLength = body != null ? (long) body.Length : 0L;
    request.Headers.Add("x-ms-date", DateTime.UtcNow.ToString("R", CultureInfo.InvariantCulture));
    request.Headers.Add("x-ms-version", "2018-03-28");
    if (headers != null)
    {
      foreach (KeyValuePair<string, string> header in headers)
        request.Headers.Add(header.Key, header.Value);
    }
    if (!string.IsNullOrEmpty(ifMatch))
      request.Headers.Add("If-Match", ifMatch);
    if (!string.IsNullOrEmpty(md5))
      request.Headers.Add("Content-MD5", md5);
    request.Headers.Add("Authorization", "SharedKey " + this.account + ":" + HmacSigner.ComputeHmacSha256(new HmacSigner(Convert.FromBase64String(this.key)), this.StringToSign(request)));
    if (body != null)
    {
      using (Stream stream = request.GetRequestStream())
        stream.Write(body, 0, body.Length);
    }
    return request;
  }

  private string StringToSign(HttpWebRequest request)
  {
    WebHeaderCollection h = request.Headers;
    string canonicalHeaders = string.Concat(h.AllKeys.Where(k => k.StartsWith("x-ms-", StringComparison.OrdinalIgnoreCase)).Select(k => k.ToLowerInvariant()).OrderBy(k => k, StringComparer.Ordinal).Select(k => k + ":" + h[k].Trim() + "\n"));
    string canonicalResource = "/" + this.account + request.RequestUri.AbsolutePath;
    foreach (string pair in request.RequestUri.Query.TrimStart('?').Split(new char[1] { '&' }, StringSplitOptions.RemoveEmptyEntries).OrderBy(p => p, StringComparer.Ordinal))
    {
      string[] nameValue = pair.Split(new char[1] { '=' }, 2);
      canonicalResource += "\n" + nameValue[0].ToLowerInvariant() + ":" + Uri.UnescapeDataString(nameValue.Length > 1 ? nameValue[1] : string.Empty);
    }
    return request.Method + "\n" + h["Content-Encoding"] + "\n" + h["Content-Language"] + "\n" + (request.ContentLength > 0L ? request.ContentLength.ToString(CultureInfo.InvariantCulture) : string.Empty) + "\n" + h["Content-MD5"] + "\n" + h["Content-Type"] + "\n\n" + h["If-Modified-Since"] + "\n" + h["If-Match"] + "\n" + h["If-None-Match"] + "\n" + h["If-Unmodified-Since"] + "\n" + h["Range"] + "\n" + canonicalHeaders + canonicalResource;
  }

  /// <summary>
  /// Sends one block of an upload (its id goes into blockIDs at blockIndex) and moves the
  /// transfer's progress to the block's end; an aborted transfer stops before sending.
  /// </summary>
  public void PutBlock(string remotePath, int blockIndex, string[] blockIDs, byte[] block, transferDetails upload, long offset)
  {
    if (upload.aborted)
      throw new OperationCanceledException();
    blockIDs[blockIndex] = Convert.ToBase64String(Encoding.UTF8.GetBytes(blockIndex.ToString("d6", CultureInfo.InvariantCulture)));
    this.CreateSignedRequest("PUT", remotePath + "?comp=block&blockid=" + Uri.EscapeDataString(blockIDs[blockIndex]), block, null, string.Empty, string.Empty).GetResponse().Close();
    upload.byteLong = offset + (long) block.Length;
    upload.byteDone = FileDetails.GetFriendlySize(upload.byteLong);
    upload.progress = upload.fileLenght != 0L ? (int) (upload.byteLong * 100L / upload.fileLenght) : 100;
  }

  /// <summary>Commits the sent blocks in order as the blob's content, keeping the file date as metadata.</summary>
  public void PutBlockList(string remotePath, string[] blockIDs, string fileDate)
  {
    string list = "<?xml version=\"1.0\" encoding=\"utf-8\"?><BlockList>" + string.Concat(blockIDs.Select(id => "<Latest>" + id + "</Latest>")) + "</BlockList>";
    SortedList<string, string> headers = new SortedList<string, string>() { { "x-ms-meta-filedate", fileDate } };
    this.CreateSignedRequest("PUT", remotePath + "?comp=blocklist", Encoding.UTF8.GetBytes(list), headers, string.Empty, string.Empty).GetResponse().Close();
  }
}
