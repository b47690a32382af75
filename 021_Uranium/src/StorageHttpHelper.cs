/*
 * Helpers around WCF Data Services requests to the table service. They turn client exceptions into
 * StorageException2, move continuation tokens between response headers and query options, read a
 * page size from a query expression, and copy one HttpWebRequest's settings and headers onto
 * another.
 */
using System;
using System.Data.Services.Client;
using System.IO;
using System.Linq.Expressions;
using System.Net;
using System.Text;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table;

internal static class StorageHttpHelper
{
    /// <summary>
    /// Returns null when ex holds neither a DataServiceClientException nor the one recognized
    /// InvalidOperationException, so callers must handle the exception some other way. When a
    /// client exception is found anywhere in the chain, its status code and error details are
    /// written to result before the new exception is built.
    /// </summary>
    internal static StorageException2 CreateStorageException(Exception ex, RequestResult result)
    {
        DataServiceClientException clientException = FindInnerException<DataServiceClientException>(ex);

        if (clientException == null)
        {
            InvalidOperationException invalidOperation = FindInnerException<InvalidOperationException>(ex);

            // WebException derives from InvalidOperationException, so it is excluded explicitly. A
            // match also needs the decoded Source and a decoded message fragment, and it is
            // wrapped as non-retryable.
            if (invalidOperation != null
                && !(invalidOperation is WebException)
                && invalidOperation.Source == StringDecoder.GetString(-681848964)
                && invalidOperation.Message.Contains(StringDecoder.GetString(-681849006)))
            {
                StorageException2 storageException = new StorageException2(result, ex.Message, ex);
                storageException.SetRetryable(false);
                return storageException;
            }

            return null;
        }

        result.SetHttpStatusCode(clientException.StatusCode);

        // The client exception's message is treated as the service error body: its UTF-8 bytes are
        // parsed as extended error information, whose error message, when one was read, replaces
        // the raw text.
        using (Stream errorStream = new MemoryStream(Encoding.UTF8.GetBytes(clientException.Message)))
        {
            result.SetExtendedErrorInformation(StorageExtendedErrorInformation.ReadFromStream(errorStream));
        }

        return new StorageException2(
            result,
            result.GetExtendedErrorInformation() != null ? result.GetExtendedErrorInformation().GetErrorMessage() : clientException.Message,
            clientException);
    }

    /// <summary>
    /// Walks ex and then each InnerException, and returns the outermost one of type T, or null when
    /// none matches. For T = InvalidOperationException and
    /// Exception(InvalidOperationException(WebException)) it returns the middle one, because ex
    /// itself is checked too.
    /// </summary>
    internal static T FindInnerException<T>(Exception ex) where T : Exception
    {
        T found = default(T);

        for (; ex != null; ex = ex.InnerException)
        {
            found = ex as T;
            if (found != null)
            {
                break;
            }
        }

        return found;
    }

    /// <summary>
    /// A null token leaves the query unchanged. Each non-null part adds one query option, and the
    /// result must be reassigned because AddQueryOption returns a new query.
    /// </summary>
    public static DataServiceQuery<TElement> AddContinuationQueryOptions<TElement>(TableContinuationToken token, DataServiceQuery<TElement> query)
    {
        if (token != null)
        {
            if (token.GetNextPartitionKey() != null)
            {
                query = query.AddQueryOption(StringDecoder.GetString(-681849085), token.GetNextPartitionKey());
            }

            if (token.GetNextRowKey() != null)
            {
                query = query.AddQueryOption(StringDecoder.GetString(-681849068), token.GetNextRowKey());
            }

            if (token.GetNextTableName() != null)
            {
                query = query.AddQueryOption(StringDecoder.GetString(-681848837), token.GetNextTableName());
            }
        }

        return query;
    }

    /// <summary>
    /// Looks only at the outermost call of the query expression. If its method name matches and its
    /// second argument, the one after the source, is a constant, that value is returned, such as
    /// 50; any other shape returns defaultValue. The constant must be a boxed int, since unboxing
    /// any other type throws InvalidCastException.
    /// </summary>
    public static long GetTopValue<TElement>(DataServiceQuery<TElement> query, long defaultValue)
    {
        MethodCallExpression call = query.Expression as MethodCallExpression;

        if (call != null && call.Method.Name == StringDecoder.GetString(-681848881))
        {
            ConstantExpression constant = call.Arguments[1] as ConstantExpression;

            if (constant != null)
            {
                return (int)constant.Value;
            }
        }

        return defaultValue;
    }

    /// <summary>
    /// TryGetValue leaves null for a missing header. Unlike ReadContinuationToken in
    /// ODataResponseParser, an empty value is kept as an empty string when another part is set.
    /// </summary>
    public static TableContinuationToken ParseContinuationToken(QueryOperationResponse response)
    {
        string nextPartitionKey;
        response.Headers.TryGetValue(StringDecoder.GetString(-681849443), out nextPartitionKey);

        string nextRowKey;
        response.Headers.TryGetValue(StringDecoder.GetString(-681849228), out nextRowKey);

        string nextTableName;
        response.Headers.TryGetValue(StringDecoder.GetString(-681849303), out nextTableName);

        if (string.IsNullOrEmpty(nextPartitionKey) && string.IsNullOrEmpty(nextRowKey) && string.IsNullOrEmpty(nextTableName))
        {
            return null;
        }

        TableContinuationToken token = new TableContinuationToken();
        token.SetNextPartitionKey(nextPartitionKey);
        token.SetNextRowKey(nextRowKey);
        token.SetNextTableName(nextTableName);
        return token;
    }

    /// <summary>
    /// Copies settings and then headers from source onto target. Headers go through Headers.Add,
    /// which appends to any value target already has under that name.
    /// </summary>
    internal static void CopyRequestProperties(HttpWebRequest target, HttpWebRequest source)
    {
        target.AllowAutoRedirect = source.AllowAutoRedirect;
        target.AllowWriteStreamBuffering = source.AllowWriteStreamBuffering;
        target.AuthenticationLevel = source.AuthenticationLevel;
        target.AutomaticDecompression = source.AutomaticDecompression;
        target.CachePolicy = source.CachePolicy;
        target.ClientCertificates = source.ClientCertificates;
        target.ConnectionGroupName = source.ConnectionGroupName;
        target.ContinueDelegate = source.ContinueDelegate;
        target.CookieContainer = source.CookieContainer;
        target.Credentials = source.Credentials;
        target.ImpersonationLevel = source.ImpersonationLevel;
        target.KeepAlive = source.KeepAlive;
        target.MaximumAutomaticRedirections = source.MaximumAutomaticRedirections;
        target.MaximumResponseHeadersLength = source.MaximumResponseHeadersLength;
        target.MediaType = source.MediaType;
        target.Method = source.Method;
        target.Pipelined = source.Pipelined;
        target.PreAuthenticate = source.PreAuthenticate;
        target.ProtocolVersion = source.ProtocolVersion;
        target.Proxy = source.Proxy;
        target.ReadWriteTimeout = source.ReadWriteTimeout;
        target.SendChunked = source.SendChunked;
        target.Timeout = source.Timeout;
        target.UnsafeAuthenticatedConnectionSharing = source.UnsafeAuthenticatedConnectionSharing;
        target.UseDefaultCredentials = source.UseDefaultCredentials;

        // The names matched below are copied through typed properties instead of Headers.Add,
        // since HttpWebRequest throws ArgumentException when certain standard headers are added
        // directly. Every other header is added with its value.
        foreach (string header in source.Headers)
        {
            if (header == StringDecoder.GetString(-681848892))
            {
                target.Accept = source.Accept;
            }
            else if (header == StringDecoder.GetString(-681848873))
            {
                target.Connection = source.Connection;
            }
            else if (header == StringDecoder.GetString(-681985995))
            {
                target.ContentLength = source.ContentLength;
            }
            else if (header == StringDecoder.GetString(-681984126))
            {
                target.ContentType = source.ContentType;
            }
            else if (header == StringDecoder.GetString(-681848922))
            {
                target.Expect = source.Expect;
            }
            else if (header == StringDecoder.GetString(-681848911))
            {
                target.IfModifiedSince = source.IfModifiedSince;
            }
            else if (header == StringDecoder.GetString(-681848935))
            {
                target.Referer = source.Referer;
            }
            else if (header == StringDecoder.GetString(-681850773))
            {
                target.TransferEncoding = source.TransferEncoding;
            }
            else if (header == StringDecoder.GetString(-681850765))
            {
                target.UserAgent = source.UserAgent;
            }
            else
            {
                target.Headers.Add(header, source.Headers[header]);
            }
        }
    }
}
