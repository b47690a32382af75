/*
 * Builds HttpWebRequest objects for blob storage operations. Most builders collect query pairs in
 * a NameValueBuilder, get a base request from RequestHelper (usually through CreateRequest), and
 * then set the method, headers and lease id. Every method name, header name, query key and fixed
 * value comes from StringDecoder by numeric code. Several members only forward to RequestHelper,
 * and signing is a separate call that callers make through SignRequest or SignRequestLite.
 * WriteBlockListXml writes an XML request body to a stream the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using Microsoft.WindowsAzure.StorageClient;

internal static class BlobRequestBuilder {
	/// <summary>
	/// Throws on BlobType.Unspecified before any request exists. Each non-null property becomes its
	/// standard header, and null properties are skipped. For PageBlob the request declares an empty
	/// body, sends pageBlobSize in a separate header and writes it back into properties through
	/// SetLength, so the caller's properties object changes. Other blob types only get the same
	/// type header with a different value.
	/// </summary>
	public static HttpWebRequest CreatePutBlobRequest(Uri uri, int timeout, BlobPropertiesInfo properties, BlobType blobType, string leaseId, long pageBlobSize) {
		if (blobType == BlobType.Unspecified) {
			throw new InvalidOperationException(StorageErrors.BlobTypeNotSpecified());
		}
		HttpWebRequest req = CreateRequest(uri, timeout, null);
		req.Method = StringDecoder.GetString(-681989206);
		if (properties.GetCacheControl() != null) {
			req.Headers.Add(HttpRequestHeader.CacheControl, properties.GetCacheControl());
		}
		if (properties.GetContentType() != null) {
			req.ContentType = properties.GetContentType();
		}
		if (properties.GetContentMD5() != null) {
			req.Headers.Add(HttpRequestHeader.ContentMd5, properties.GetContentMD5());
		}
		if (properties.GetContentLanguage() != null) {
			req.Headers.Add(HttpRequestHeader.ContentLanguage, properties.GetContentLanguage());
		}
		if (properties.GetContentEncoding() != null) {
			req.Headers.Add(HttpRequestHeader.ContentEncoding, properties.GetContentEncoding());
		}
		if (blobType == BlobType.PageBlob) {
			req.ContentLength = 0L;
			req.Headers.Add(StringDecoder.GetString(-682092625), StringDecoder.GetString(-682093916));
			// InvariantInfo keeps the number free of culture formatting, so for example 1048576 is
			// sent as those plain digits.
			req.Headers.Add(StringDecoder.GetString(-682092667), pageBlobSize.ToString(NumberFormatInfo.InvariantInfo));
			properties.SetLength(pageBlobSize);
		}
		else {
			req.Headers.Add(StringDecoder.GetString(-682092625), StringDecoder.GetString(-682093899));
		}
		RequestHelper.AddLeaseId(req, leaseId);
		return req;
	}
	/// <summary>
	/// Rejects a snapshot combined with any option other than None before building anything, and
	/// names both conflicting items in the message. The request comes from
	/// RequestHelper.CreateDeleteRequest with the snapshot in its query. IncludeSnapshots and
	/// DeleteSnapshotsOnly set the same header to different values, while None or any unlisted
	/// value adds no header.
	/// </summary>
	public static HttpWebRequest CreateLeaseRequest(Uri uri, int timeout, DateTime? snapshot, DeleteSnapshotsOption deleteSnapshotsOption, string leaseId) {
		NameValueBuilder query = new NameValueBuilder();
		if (snapshot.HasValue && deleteSnapshotsOption != DeleteSnapshotsOption.None) {
			throw new InvalidOperationException(string.Format(StorageErrors.ConflictingConditions(), StringDecoder.GetString(-682087206), StringDecoder.GetString(-682093282)));
		}
		AddSnapshot(query, snapshot);
		HttpWebRequest req = RequestHelper.CreateDeleteRequest(uri, timeout, query);
		RequestHelper.AddLeaseId(req, leaseId);
		switch (deleteSnapshotsOption) {
		case DeleteSnapshotsOption.IncludeSnapshots:
			req.Headers.Add(StringDecoder.GetString(-682087258), StringDecoder.GetString(-682087294));
			break;
		case DeleteSnapshotsOption.DeleteSnapshotsOnly:
			req.Headers.Add(StringDecoder.GetString(-682087258), StringDecoder.GetString(-682087268));
			break;
		case DeleteSnapshotsOption.None:
			break;
		}
		return req;
	}
	/// <summary>
	/// The snapshot must be in the query before RequestHelper builds the request, because the query
	/// is handed to the factory and not touched afterwards.
	/// </summary>
	public static HttpWebRequest CreateConditionalGetRequest(Uri uri, int timeout, DateTime? snapshot, string leaseId) {
		NameValueBuilder query = new NameValueBuilder();
		AddSnapshot(query, snapshot);
		HttpWebRequest req = RequestHelper.CreateConditionalRequest(uri, timeout, query);
		RequestHelper.AddLeaseId(req, leaseId);
		return req;
	}
	/// <summary>
	/// There is no query and no snapshot, so only the URI, timeout and lease id shape this request.
	/// </summary>
	public static HttpWebRequest CreateSimpleGetRequest(Uri uri, int timeout, string leaseId) {
		HttpWebRequest req = RequestHelper.CreateSimpleRequest(uri, timeout, null);
		RequestHelper.AddLeaseId(req, leaseId);
		return req;
	}
	/// <summary>
	/// These members are pure forwarders, and all their behaviour is in RequestHelper.
	/// </summary>
	public static void SignRequest(HttpWebRequest request, StorageCredentials credentials) {
		RequestHelper.SignRequest(request, credentials);
	}
	public static void SetRequestHeaders(HttpWebRequest request, NameValueCollection headers) {
		RequestHelper.SetRequestHeaders(request, headers);
	}
	public static void SetRequestHeader(HttpWebRequest request, string name, string value) {
		RequestHelper.SetRequestHeader(request, name, value);
	}
	/// <summary>
	/// Same shape as CreateConditionalGetRequest, but the request is built by
	/// RequestHelper.CreateAlternateConditionalRequest.
	/// </summary>
	public static HttpWebRequest CreateAlternateConditionalRequest(Uri uri, int timeout, DateTime? snapshot, string leaseId) {
		NameValueBuilder query = new NameValueBuilder();
		AddSnapshot(query, snapshot);
		HttpWebRequest req = RequestHelper.CreateAlternateConditionalRequest(uri, timeout, query);
		RequestHelper.AddLeaseId(req, leaseId);
		return req;
	}
	public static void SignRequestLite(HttpWebRequest request, StorageCredentials credentials) {
		RequestHelper.SignRequestLite(request, credentials);
	}
	public static void SetLeaseHeader(HttpWebRequest request, LeaseAction action, string value) {
		RequestHelper.SetLeaseHeader(request, action, value);
	}
	public static void SetLeaseDateHeader(HttpWebRequest request, LeaseAction action, DateTime value) {
		RequestHelper.SetLeaseDateHeader(request, action, value);
	}
	/// <summary>
	/// The query is filled in a fixed order. First comes the key shared by the other query-based
	/// builders. Then prefix, marker, delimiter and max results follow, each only when set, and the
	/// include list comes last. A null options object yields only the first pair.
	/// </summary>
	public static HttpWebRequest CreateListBlobsRequest(Uri uri, int timeout, BlobListingOptions options) {
		NameValueBuilder query = NameValueBuilderFactory.Create();
		query.Add(StringDecoder.GetString(-682093947), StringDecoder.GetString(-682086562));
		if (options != null) {
			if (options.GetPrefix() != null) {
				query.Add(StringDecoder.GetString(-682086613), options.GetPrefix());
			}
			if (options.GetMarker() != null) {
				query.Add(StringDecoder.GetString(-682086656), options.GetMarker());
			}
			if (options.GetDelimiter() != null) {
				query.Add(StringDecoder.GetString(-682086618), options.GetDelimiter());
			}
			int? maxResults = options.GetMaxResults();
			if (maxResults.HasValue) {
				query.Add(StringDecoder.GetString(-682086607), options.GetMaxResults().ToString());
			}
			if (options.GetDetails() != 0) {
				// Tokens are added in the order Snapshots, UncommittedBlobs, Metadata. The started
				// flag puts a comma only between tokens, so with Snapshots and Metadata set the
				// value holds two tokens and one comma, with no trailing comma. A nonzero details
				// value with none of these three flags still adds the parameter, with an empty
				// value.
				StringBuilder include = new StringBuilder();
				bool started = false;
				if ((options.GetDetails() & ListingDetails.Snapshots) == ListingDetails.Snapshots) {
					if (!started) {
						started = true;
					}
					else {
						include.Append(',');
					}
					include.Append(StringDecoder.GetString(-682086640));
				}
				if ((options.GetDetails() & ListingDetails.UncommittedBlobs) == ListingDetails.UncommittedBlobs) {
					if (!started) {
						started = true;
					}
					else {
						include.Append(',');
					}
					include.Append(StringDecoder.GetString(-682086432));
				}
				if ((options.GetDetails() & ListingDetails.Metadata) == ListingDetails.Metadata) {
					if (!started) {
						started = true;
					}
					else {
						include.Append(',');
					}
					include.Append(StringDecoder.GetString(-681989003));
				}
				query.Add(StringDecoder.GetString(-682087294), include.ToString());
			}
		}
		HttpWebRequest req = CreateRequest(uri, timeout, query);
		req.Method = StringDecoder.GetString(-681989140);
		return req;
	}
	/// <summary>
	/// When sourceSnapshot is set, it is converted to UTC, formatted by RequestHelper.FormatDate
	/// and appended to source after a separator. The request declares an empty body and uses the
	/// same method code as CreatePutBlobRequest. One action header carrying actionValue is added
	/// for Renew, Release, Break or Acquire; None or any other value adds none.
	/// </summary>
	public static HttpWebRequest CreateLeaseActionRequest(Uri uri, int timeout, string source, DateTime? sourceSnapshot, LeaseAction action, string actionValue, string leaseId) {
		if (sourceSnapshot.HasValue) {
			source = source + StringDecoder.GetString(-682092959) + RequestHelper.FormatDate(sourceSnapshot.Value.ToUniversalTime());
		}
		HttpWebRequest req = CreateRequest(uri, timeout, null);
		req.ContentLength = 0L;
		req.Method = StringDecoder.GetString(-681989206);
		req.Headers.Add(StringDecoder.GetString(-682094431), source);
		switch (action) {
		case LeaseAction.Renew:
			req.Headers.Add(StringDecoder.GetString(-682085780), actionValue);
			break;
		case LeaseAction.Release:
			req.Headers.Add(StringDecoder.GetString(-682085847), actionValue);
			break;
		case LeaseAction.Break:
			req.Headers.Add(StringDecoder.GetString(-682085815), actionValue);
			break;
		case LeaseAction.Acquire:
			req.Headers.Add(StringDecoder.GetString(-682085875), actionValue);
			break;
		case LeaseAction.None:
			break;
		}
		RequestHelper.AddLeaseId(req, leaseId);
		return req;
	}
	/// <summary>
	/// Unlike the other builders, this one skips AddLeaseId when leaseId is null.
	/// </summary>
	public static HttpWebRequest CreateGetBlobRequest(Uri uri, int timeout, DateTime? snapshot, string leaseId) {
		NameValueBuilder query = new NameValueBuilder();
		AddSnapshot(query, snapshot);
		HttpWebRequest req = CreateRequest(uri, timeout, query);
		req.Method = StringDecoder.GetString(-681989140);
		if (leaseId != null) {
			RequestHelper.AddLeaseId(req, leaseId);
		}
		return req;
	}
	/// <summary>
	/// The range end is inclusive: end = offset + count - 1, so offset 100 with count 50 gives 100
	/// and 149. Without a count the end part stays an empty string. A count of 0 gives an end one
	/// below the start, so offset 100 yields 99.
	/// </summary>
	public static HttpWebRequest CreateGetBlobRangeRequest(Uri uri, int timeout, DateTime? snapshot, long offset, long? count, string leaseId) {
		HttpWebRequest req = CreateGetBlobRequest(uri, timeout, snapshot, leaseId);
		string rangeStart = offset.ToString();
		string rangeEnd = string.Empty;
		if (count.HasValue) {
			long end = offset + count.Value - 1L;
			rangeEnd = end.ToString();
		}
		string range = string.Format(CultureInfo.InvariantCulture, StringDecoder.GetString(-682092746), new object[] { rangeStart, rangeEnd });
		req.Headers.Add(StringDecoder.GetString(-682093725), range);
		return req;
	}
	/// <summary>
	/// The filter is sent as its enum member name, produced by Enum.ToString, and the snapshot pair
	/// follows it in the query.
	/// </summary>
	public static HttpWebRequest CreateGetAclRequest(Uri uri, int timeout, DateTime? snapshot, BlockListFilter filter, string leaseId) {
		NameValueBuilder query = new NameValueBuilder();
		query.Add(StringDecoder.GetString(-682093947), StringDecoder.GetString(-682087152));
		query.Add(StringDecoder.GetString(-682086944), filter.ToString());
		AddSnapshot(query, snapshot);
		HttpWebRequest req = CreateRequest(uri, timeout, query);
		req.Method = StringDecoder.GetString(-681989140);
		RequestHelper.AddLeaseId(req, leaseId);
		return req;
	}
	public static HttpWebRequest CreateGetPropertiesRequest(Uri uri, int timeout, DateTime? snapshot, string leaseId) {
		NameValueBuilder query = new NameValueBuilder();
		query.Add(StringDecoder.GetString(-682093947), StringDecoder.GetString(-682093934));
		AddSnapshot(query, snapshot);
		HttpWebRequest req = CreateRequest(uri, timeout, query);
		req.Method = StringDecoder.GetString(-681989140);
		RequestHelper.AddLeaseId(req, leaseId);
		return req;
	}
	/// <summary>
	/// Declares an empty body and sends the access level as its enum member name in a header.
	/// </summary>
	public static HttpWebRequest CreateSetPropertiesRequest(Uri uri, int timeout, BlobAccessLevel accessLevel, string leaseId) {
		NameValueBuilder query = new NameValueBuilder();
		query.Add(StringDecoder.GetString(-682093947), StringDecoder.GetString(-682087063));
		HttpWebRequest req = CreateRequest(uri, timeout, query);
		req.ContentLength = 0L;
		req.Method = StringDecoder.GetString(-681989206);
		RequestHelper.AddLeaseId(req, leaseId);
		req.Headers.Add(StringDecoder.GetString(-682087134), accessLevel.ToString());
		return req;
	}
	/// <summary>
	/// blockId goes into the query as given. Unlike the empty-body builders, this one does not set
	/// ContentLength.
	/// </summary>
	public static HttpWebRequest CreateSetMetadataRequest(Uri uri, int timeout, string blockId, string leaseId) {
		NameValueBuilder query = new NameValueBuilder();
		query.Add(StringDecoder.GetString(-682093947), StringDecoder.GetString(-682087158));
		query.Add(StringDecoder.GetString(-682087162), blockId);
		HttpWebRequest req = CreateRequest(uri, timeout, query);
		req.Method = StringDecoder.GetString(-681989206);
		RequestHelper.AddLeaseId(req, leaseId);
		return req;
	}
	/// <summary>
	/// Each property goes through AddOptionalHeader under its own header name. The fixed query
	/// value uses the same code as in CreateGetAclRequest.
	/// </summary>
	public static HttpWebRequest CreateSetBlobPropertiesRequest(Uri uri, int timeout, BlobPropertiesInfo properties, string leaseId) {
		NameValueBuilder query = new NameValueBuilder();
		query.Add(StringDecoder.GetString(-682093947), StringDecoder.GetString(-682087152));
		HttpWebRequest req = CreateRequest(uri, timeout, query);
		req.Method = StringDecoder.GetString(-681989206);
		RequestHelper.AddLeaseId(req, leaseId);
		RequestHelper.AddOptionalHeader(req, StringDecoder.GetString(-682093710), properties.GetCacheControl());
		RequestHelper.AddOptionalHeader(req, StringDecoder.GetString(-682093570), properties.GetContentType());
		RequestHelper.AddOptionalHeader(req, StringDecoder.GetString(-682093806), properties.GetContentMD5());
		RequestHelper.AddOptionalHeader(req, StringDecoder.GetString(-682093773), properties.GetContentLanguage());
		RequestHelper.AddOptionalHeader(req, StringDecoder.GetString(-682093732), properties.GetContentEncoding());
		return req;
	}
	/// <summary>
	/// Writes UTF-8 XML to the caller's stream: one root element, then one child per block in input
	/// order, with the element name chosen by the block's list type. Blocks of any other list type
	/// are skipped, and an empty sequence produces only the root. Disposing the writer flushes the
	/// output but leaves the stream open, because XmlWriterSettings.CloseOutput defaults to false.
	/// </summary>
	public static void WriteBlockListXml(IEnumerable<BlockListItem> blocks, Stream stream) {
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Encoding = Encoding.UTF8;
		using (XmlWriter writer = XmlWriter.Create(stream, settings)) {
			writer.WriteStartElement(StringDecoder.GetString(-682086911));
			foreach (BlockListItem block in blocks) {
				if (block.GetListType() == BlockListType.Committed) {
					writer.WriteElementString(StringDecoder.GetString(-682086895), block.GetBlockId());
				}
				else if (block.GetListType() == BlockListType.Uncommitted) {
					writer.WriteElementString(StringDecoder.GetString(-682086687), block.GetBlockId());
				}
				else if (block.GetListType() == BlockListType.Latest) {
					writer.WriteElementString(StringDecoder.GetString(-682086665), block.GetBlockId());
				}
			}
			writer.WriteEndDocument();
		}
	}
	/// <summary>
	/// The sequence number is passed to AddOptionalHeader as text, and the action is always sent as
	/// its enum member name.
	/// </summary>
	public static HttpWebRequest CreateSetSequenceNumberRequest(Uri uri, int timeout, SequenceNumberUpdate update, string leaseId) {
		NameValueBuilder query = new NameValueBuilder();
		query.Add(StringDecoder.GetString(-682093947), StringDecoder.GetString(-682086972));
		HttpWebRequest req = CreateRequest(uri, timeout, query);
		req.Method = StringDecoder.GetString(-681989206);
		RequestHelper.AddLeaseId(req, leaseId);
		RequestHelper.AddOptionalHeader(req, StringDecoder.GetString(-682093725), update.GetSequenceNumber().ToString());
		req.Headers.Add(StringDecoder.GetString(-682086959), update.GetAction().ToString());
		return req;
	}
	/// <summary>
	/// The request declares an empty body. When a size is given, it travels in the same header
	/// CreatePutBlobRequest uses for pageBlobSize and is also written back into properties; without
	/// contentLength, neither happens.
	/// </summary>
	public static HttpWebRequest CreatePutBlockRequest(Uri uri, int timeout, BlobPropertiesInfo properties, string leaseId, long? contentLength) {
		NameValueBuilder query = new NameValueBuilder();
		query.Add(StringDecoder.GetString(-682093947), StringDecoder.GetString(-681972670));
		HttpWebRequest req = CreateRequest(uri, timeout, query);
		req.ContentLength = 0L;
		req.Method = StringDecoder.GetString(-681989206);
		RequestHelper.AddLeaseId(req, leaseId);
		if (contentLength.HasValue) {
			req.Headers.Add(StringDecoder.GetString(-682092667), contentLength.Value.ToString(NumberFormatInfo.InvariantInfo));
			properties.SetLength(contentLength.Value);
		}
		RequestHelper.AddOptionalHeader(req, StringDecoder.GetString(-682093710), properties.GetCacheControl());
		RequestHelper.AddOptionalHeader(req, StringDecoder.GetString(-682093732), properties.GetContentEncoding());
		RequestHelper.AddOptionalHeader(req, StringDecoder.GetString(-682093773), properties.GetContentLanguage());
		RequestHelper.AddOptionalHeader(req, StringDecoder.GetString(-682093806), properties.GetContentMD5());
		RequestHelper.AddOptionalHeader(req, StringDecoder.GetString(-682093570), properties.GetContentType());
		return req;
	}
	/// <summary>
	/// The only query pair uses, as its value, the code that AddSnapshot uses as its key. The body
	/// is declared empty.
	/// </summary>
	public static HttpWebRequest CreateEmptyPutRequest(Uri uri, int timeout) {
		NameValueBuilder query = new NameValueBuilder();
		query.Add(StringDecoder.GetString(-682093947), StringDecoder.GetString(-682093282));
		HttpWebRequest req = CreateRequest(uri, timeout, query);
		req.ContentLength = 0L;
		req.Method = StringDecoder.GetString(-681989206);
		return req;
	}
	public static HttpWebRequest CreateBareGetRequest(Uri uri, int timeout) {
		return RequestHelper.CreateBareGetRequest(uri, timeout);
	}
	public static HttpWebRequest CreateBareHeadRequest(Uri uri, int timeout) {
		return RequestHelper.CreateBareHeadRequest(uri, timeout);
	}
	public static void WriteServiceProperties(ServiceProperties properties, Stream stream) {
		RequestHelper.WriteServiceProperties(properties, stream);
	}
	/// <summary>
	/// Does nothing when snapshot is null. ToUniversalTime shifts values of Local or Unspecified
	/// kind by the local offset and leaves Utc values unchanged, so equal instants give the same
	/// query value.
	/// </summary>
	private static void AddSnapshot(NameValueBuilder query, DateTime? snapshot) {
		if (snapshot.HasValue) {
			query.Add(StringDecoder.GetString(-682093282), RequestHelper.FormatDate(snapshot.Value.ToUniversalTime()));
		}
	}
	/// <summary>
	/// Shared entry point for the builders that use RequestHelper.CreateWebRequest. Builders
	/// without query pairs pass null.
	/// </summary>
	private static HttpWebRequest CreateRequest(Uri uri, int timeout, NameValueBuilder query) {
		return RequestHelper.CreateWebRequest(uri, timeout, query);
	}
}
