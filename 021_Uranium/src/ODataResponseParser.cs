/*
 * Turns table service HTTP responses into results for single operations, entity bodies, batches
 * and query feeds. Status codes are checked against what each operation kind expects, and failures
 * become StorageException2 values. ETags from headers or entry bodies are copied into both the
 * result and the operation's entity. Body parsing uses ODataMessageReader instances built with the
 * same quota settings each time, and ReadSingleEntry, ResolveEntity and ReadEntryResult are the
 * shared steps that turn one entry into a resolved object or merge it into an existing entity.
 * Continuation headers become a TableContinuationToken, or null when none is present.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table;

internal sealed class ODataResponseParser
{
    /// <summary>
    /// Validates one non-batch response by operation kind. Retrieve accepts 200 or 404 and
    /// otherwise ignores ex. Every other kind throws if ex is set; Insert then needs 201 and the
    /// rest need 204. For example, an Insert answered with 204 throws even when ex is null. Only
    /// after this check is the ETag header copied into the result and, when there is one, the
    /// entity.
    /// </summary>
    internal static OperationResult ApplySingleResponse<T>(OperationResult result, MultipartPart operation, HttpWebResponse response, Exception ex, ResultConverter<T> cmd)
    {
        // The status is recorded before validation, so the caller's result object holds it even
        // when an exception follows.
        result.SetHttpStatusCode((int)response.StatusCode);

        if (operation.GetOperationType() == PartKind.Retrieve)
        {
            if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.NotFound)
            {
                throw StorageException2.TranslateException(ex, cmd.GetRequestResult());
            }
        }
        else
        {
            if (ex != null)
            {
                throw StorageException2.TranslateException(ex, cmd.GetRequestResult());
            }

            if (operation.GetOperationType() == PartKind.Insert)
            {
                if (response.StatusCode != HttpStatusCode.Created)
                {
                    throw StorageException2.TranslateException(ex, cmd.GetRequestResult());
                }
            }
            else if (response.StatusCode != HttpStatusCode.NoContent)
            {
                throw StorageException2.TranslateException(ex, cmd.GetRequestResult());
            }
        }

        string etag = ResponseHeaders.GetETag(response);
        if (etag != null)
        {
            result.SetEtag(etag);

            if (operation.GetEntity() != null)
            {
                operation.GetEntity().SetETag(result.GetEtag());
            }
        }

        return result;
    }

    internal static OperationResult ApplyEntityResponse(OperationResult result, MultipartPart operation, ResponseFactory<OperationResult> cmd, HttpWebResponse response, RequestContext context)
    {
        // Operations other than Retrieve and Insert have no body to read, so only the ETag header
        // is used, and this branch expects the operation to carry an entity.
        if (operation.GetOperationType() != PartKind.Retrieve && operation.GetOperationType() != PartKind.Insert)
        {
            result.SetEtag(ResponseHeaders.GetETag(response));
            operation.GetEntity().SetETag(result.GetEtag());
        }
        else
        {
            ChangesetTracker settings = new ChangesetTracker();
            DataServiceSettings quotas = new DataServiceSettings();
            // Reader quotas allow up to 1000 parts and 20971520 bytes, which is 20 × 1024 × 1024,
            // or 20 MiB; each method that builds a reader sets the same values.
            quotas.SetMaxPartsPerBatch(1000);
            quotas.SetMaxReceivedMessageSize(20971520L);
            settings.SetQuotas(quotas);

            // Retrieve and Insert responses carry an entry body, which is read through the
            // response stream that cmd supplies.
            ReadSingleEntry(result, operation, new HttpResponseStream(response, cmd.ResponseStream), context, settings);
        }

        return result;
    }

    /// <summary>
    /// Reads a batch response, pairs the Nth operation response with batch[N], and adds one
    /// OperationResult per response to results in order. Each result is added before its status is
    /// checked, so after a throw the list ends with the failing operation's result. A 409 on
    /// Insert, or a 404 on a kind other than Insert and Retrieve, throws a non-retryable error with
    /// the service error code; any other unexpected status throws a retryable error that names the
    /// failed index.
    /// </summary>
    internal static IList<OperationResult> ApplyBatchResponses(IList<OperationResult> results, PartList batch, ResponseFactory<IList<OperationResult>> cmd, HttpWebResponse response, RequestContext context)
    {
        ChangesetTracker settings = new ChangesetTracker();
        DataServiceSettings quotas = new DataServiceSettings();
        quotas.SetMaxPartsPerBatch(1000);
        quotas.SetMaxReceivedMessageSize(20971520L);
        settings.SetQuotas(quotas);

        using (ODataMessageReader messageReader = new ODataMessageReader(new HttpResponseStream(response, cmd.ResponseStream), settings))
        {
            ReaderState2 batchReader = messageReader.CreateBatchReader();

            // The reader may be before the batch or at a changeset start, so both leading states
            // are stepped over before the operations are read.
            if (batchReader.GetState() == BatchReaderState.Initial)
            {
                batchReader.Read();
            }

            if (batchReader.GetState() == BatchReaderState.ChangesetStart)
            {
                batchReader.Read();
            }

            int index = 0;
            bool failError = false;
            bool failUnexpected = false;

            while (batchReader.GetState() == BatchReaderState.Operation)
            {
                MultipartPart operation = batch[index];
                OperationResult result = new OperationResult();
                result.SetResult(operation.GetEntity());
                results.Add(result);

                ResponseInfo message = batchReader.CreateOperationResponseMessage();
                result.SetHttpStatusCode(message.GetStatusCode());

                if (operation.GetOperationType() == PartKind.Insert)
                {
                    // failError and failUnexpected live outside the loop, and the Retrieve branch
                    // sets only failUnexpected; this works because a true failError has always
                    // thrown before the next iteration.
                    failError = message.GetStatusCode() == 409;
                    failUnexpected = message.GetStatusCode() != 201;
                }
                else if (operation.GetOperationType() == PartKind.Retrieve)
                {
                    // A Retrieve that finds nothing is not an error: its result keeps the
                    // request's entity and status 404, and neither an ETag nor a body is read.
                    if (message.GetStatusCode() == 404)
                    {
                        index++;
                        batchReader.Read();
                        continue;
                    }

                    failUnexpected = message.GetStatusCode() != 200;
                }
                else
                {
                    failError = message.GetStatusCode() == 404;
                    failUnexpected = message.GetStatusCode() != 204;
                }

                if (failError)
                {
                    // The extended error is read from this operation's own body and stored on the
                    // shared request result. Its error code, or a decoded default when none was
                    // read, is passed to the exception.
                    cmd.GetRequestResult().SetExtendedErrorInformation(StorageExtendedErrorInformation.ReadFromStream(message.GetStream()));
                    cmd.GetRequestResult().SetHttpStatusCode(message.GetStatusCode());

                    StorageException2 errorException = new StorageException2(
                        cmd.GetRequestResult(),
                        cmd.GetRequestResult().GetExtendedErrorInformation() != null ? cmd.GetRequestResult().GetExtendedErrorInformation().GetErrorCode() : StringDecoder.GetString(-681849525),
                        null);
                    errorException.SetRetryable(false);
                    throw errorException;
                }

                if (failUnexpected)
                {
                    cmd.GetRequestResult().SetExtendedErrorInformation(StorageExtendedErrorInformation.ReadFromStream(message.GetStream()));
                    cmd.GetRequestResult().SetHttpStatusCode(message.GetStatusCode());

                    // The failing position defaults to the loop index, such as "2" for the third
                    // response, and is replaced by the index from the service error when one can
                    // be read.
                    string indexString = Convert.ToString(index, CultureInfo.InvariantCulture);

                    if (cmd.GetRequestResult().GetExtendedErrorInformation() != null && !string.IsNullOrEmpty(cmd.GetRequestResult().GetExtendedErrorInformation().GetErrorCode()))
                    {
                        string failedIndex = ErrorMessageReader.GetFailedIndex(cmd.GetRequestResult());
                        if (!string.IsNullOrEmpty(failedIndex))
                        {
                            indexString = failedIndex;
                        }
                    }

                    StorageException2 unexpectedException = new StorageException2(cmd.GetRequestResult(), StringDecoder.GetString(-681849596) + indexString, null);
                    unexpectedException.SetRetryable(true);
                    throw unexpectedException;
                }

                // An empty or missing ETag header leaves the result's ETag unset.
                if (!string.IsNullOrEmpty(message.GetHeader(StringDecoder.GetString(-681849356))))
                {
                    result.SetEtag(message.GetHeader(StringDecoder.GetString(-681849356)));

                    if (operation.GetEntity() != null)
                    {
                        operation.GetEntity().SetETag(result.GetEtag());
                    }
                }

                // Only Retrieve and Insert responses are parsed for an entry body, using the same
                // reader settings as the batch.
                if (operation.GetOperationType() == PartKind.Retrieve || operation.GetOperationType() == PartKind.Insert)
                {
                    ReadSingleEntry(result, operation, message, context, settings);
                }

                index++;
                batchReader.Read();
            }
        }

        return results;
    }

    /// <summary>
    /// Reads a query feed into a QuerySegment. The continuation token comes from the response
    /// headers, and each entry is then resolved with resolver and appended in feed order.
    /// </summary>
    internal static QuerySegment<TElement> ReadFeed<TElement>(Stream stream, Func<string, string, DateTimeOffset, IDictionary<string, ParamValue>, string, TElement> resolver, HttpWebResponse response)
    {
        QuerySegment<TElement> segment = new QuerySegment<TElement>(new List<TElement>());
        segment.SetContinuationToken(ReadContinuationToken(response));

        ChangesetTracker settings = new ChangesetTracker();
        DataServiceSettings quotas = new DataServiceSettings();
        quotas.SetMaxPartsPerBatch(1000);
        quotas.SetMaxReceivedMessageSize(20971520L);
        settings.SetQuotas(quotas);

        using (ODataMessageReader messageReader = new ODataMessageReader(new HttpResponseStream(response, stream), settings))
        {
            FeedReader reader = messageReader.CreateFeedReader();

            if (reader.GetState() == ReaderNodeKind.Start)
            {
                reader.Read();
            }

            if (reader.GetState() == ReaderNodeKind.FeedStart)
            {
                reader.Read();
            }

            // The first Read steps past EntryStart so that GetItem returns the entry, and the
            // second moves on. The loop ends at the first state that isn't another EntryStart.
            while (reader.GetState() == ReaderNodeKind.EntryStart)
            {
                reader.Read();
                PartHeaders entry = (PartHeaders)reader.GetItem();
                segment.GetResults().Add(ResolveEntity<TElement>(entry, resolver));
                reader.Read();
            }

            EnsureCompleted(reader);
        }

        return segment;
    }

    /// <summary>
    /// Accepts a reader that is at FeedEnd or already Completed; any other state throws
    /// InvalidOperationException naming that state.
    /// </summary>
    private static void EnsureCompleted(FeedReader reader)
    {
        if (reader.GetState() == ReaderNodeKind.FeedEnd)
        {
            reader.Read();
        }

        if (reader.GetState() != ReaderNodeKind.Completed)
        {
            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, StringDecoder.GetString(-681849407), reader.GetState()));
        }
    }

    /// <summary>
    /// Empty header values count as missing, and no headers at all give null. Otherwise the token
    /// keeps whichever parts were sent, for example a partition key and a row key with a null table
    /// name.
    /// </summary>
    internal static TableContinuationToken ReadContinuationToken(HttpWebResponse response)
    {
        string nextPartitionKey = response.Headers[StringDecoder.GetString(-681849443)];
        string nextRowKey = response.Headers[StringDecoder.GetString(-681849228)];
        string nextTableName = response.Headers[StringDecoder.GetString(-681849303)];

        nextPartitionKey = string.IsNullOrEmpty(nextPartitionKey) ? null : nextPartitionKey;
        nextRowKey = string.IsNullOrEmpty(nextRowKey) ? null : nextRowKey;
        nextTableName = string.IsNullOrEmpty(nextTableName) ? null : nextTableName;

        if (nextPartitionKey == null && nextRowKey == null && nextTableName == null)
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
    /// Reads every node of one entry response and acts at each EntryEnd, so if several entries
    /// appeared, the last one wins. Retrieve replaces the result with the resolver's object and
    /// takes the entry's ETag; any other kind merges only the timestamp and ETag into the
    /// operation's entity.
    /// </summary>
    private static void ReadSingleEntry(OperationResult result, MultipartPart operation, MessageStream message, RequestContext context, ChangesetTracker settings)
    {
        using (ODataMessageReader messageReader = new ODataMessageReader(message, settings))
        {
            FeedReader reader = messageReader.CreateEntryReader();

            while (reader.Read())
            {
                if (reader.GetState() == ReaderNodeKind.EntryEnd)
                {
                    PartHeaders entry = (PartHeaders)reader.GetItem();

                    if (operation.GetOperationType() == PartKind.Retrieve)
                    {
                        result.SetResult(ResolveEntity<object>(entry, operation.GetResolver()));
                        result.SetEtag(entry.GetETag());
                    }
                    else
                    {
                        result.SetEtag(ReadEntryResult(operation.GetEntity(), entry, ResponseMergeOptions.Timestamp | ResponseMergeOptions.Etag, context));
                    }
                }
            }

            EnsureCompleted(reader);
        }
    }

    /// <summary>
    /// Splits the entry's properties into the three key fields, matched by decoded names, and a
    /// dictionary of the rest, then passes them with the entry's ETag to resolver. Absent key
    /// fields stay null, the timestamp stays default(DateTimeOffset), and a repeated non-key name
    /// throws from Dictionary.Add.
    /// </summary>
    private static T ResolveEntity<T>(PartHeaders entry, Func<string, string, DateTimeOffset, IDictionary<string, ParamValue>, string, T> resolver)
    {
        string partitionKey = null;
        string rowKey = null;
        DateTimeOffset timestamp = default(DateTimeOffset);
        Dictionary<string, ParamValue> properties = new Dictionary<string, ParamValue>();

        foreach (NameValuePair property in entry.GetProperties())
        {
            string name = property.Name;

            if (name == StringDecoder.GetString(-681849341))
            {
                partitionKey = (string)property.GetValue();
            }
            else if (name == StringDecoder.GetString(-681849328))
            {
                rowKey = (string)property.GetValue();
            }
            else if (name == StringDecoder.GetString(-681849117))
            {
                // The offset comes from the DateTime's Kind: zero for Utc, and the local offset
                // for Local or Unspecified.
                timestamp = new DateTimeOffset((DateTime)property.GetValue());
            }
            else
            {
                properties.Add(name, ParamValue.CreateFromObject(property.GetValue()));
            }
        }

        return resolver(partitionKey, rowKey, timestamp, properties, entry.GetETag());
    }

    /// <summary>
    /// Merges an entry into an existing entity as selected by options, and returns the entry's ETag
    /// whatever flags are set. With Timestamp | Etag, as ReadSingleEntry passes, the ETag and
    /// timestamp are set, key fields and other properties are skipped, and ReadEntity is not
    /// called.
    /// </summary>
    internal static string ReadEntryResult(ISourcePart entity, PartHeaders entry, ResponseMergeOptions options, RequestContext context)
    {
        if ((options & ResponseMergeOptions.Etag) != 0)
        {
            entity.SetETag(entry.GetETag());
        }

        // The dictionary exists only when Properties is set, which is the same condition that
        // guards both places that use it.
        Dictionary<string, ParamValue> properties = (options & ResponseMergeOptions.Properties) != 0 ? new Dictionary<string, ParamValue>() : null;

        // options > 0 holds for any set flag, so with no flags the method only returns the ETag.
        if (options > 0)
        {
            foreach (NameValuePair property in entry.GetProperties())
            {
                if (property.Name == StringDecoder.GetString(-681849341))
                {
                    if ((options & ResponseMergeOptions.PartitionKey) != 0)
                    {
                        entity.SetPartitionKey((string)property.GetValue());
                    }
                }
                else if (property.Name == StringDecoder.GetString(-681849328))
                {
                    if ((options & ResponseMergeOptions.RowKey) != 0)
                    {
                        entity.SetRowKey((string)property.GetValue());
                    }
                }
                else if (property.Name == StringDecoder.GetString(-681849117))
                {
                    if ((options & ResponseMergeOptions.Timestamp) != 0)
                    {
                        entity.SetTimestamp((DateTime)property.GetValue());
                    }
                }
                else if ((options & ResponseMergeOptions.Properties) != 0)
                {
                    properties.Add(property.Name, ParamValue.CreateFromObject(property.GetValue()));
                }
            }

            if ((options & ResponseMergeOptions.Properties) != 0)
            {
                entity.ReadEntity(properties, context);
            }
        }

        return entry.GetETag();
    }
}
