using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

/// <summary>
/// Helper for low level requests with single part and multipart content
/// </summary>
internal static class MultipartRequestHelper
{
	/// <summary>
	/// Creates a low level Request
	/// </summary>
	/// <param name="absoluteUri"> AbsoluteUri of the request</param>
	/// <param name="options"> Options for the request</param>
	/// <param name="method"> The method for the request</param>
	/// <param name="timeout"> The timeout for the request</param>
	/// <param name="context"> The context of the request</param>
	/// <returns>The new HttpWebRequest with the given configurations</returns>
	internal static HttpWebRequest CreateWebRequest(Uri absoluteUri, RequestOptions2 options, string method, int? timeout, RequestContext context)
	{
		HttpWebRequest request = RequestFactory.CreateRequest(method, absoluteUri, timeout, options, context);

		request.Accept = StringDecoder.GetString(-681849101);
		request.Headers.Add(StringDecoder.GetString(-681849176), StringDecoder.GetString(-681849165));
		request.Headers.Add(StringDecoder.GetString(-681983672), StringDecoder.GetString(-681849201));
		return request;
	}

	/// <summary>
	/// Creates a low level GET Request
	/// </summary>
	/// <param name="absoluteUri"> AbsoluteUri of the request</param>
	/// <param name="options"> Options for the request</param>
	/// <param name="timeout"> The timeout for the request</param>
	/// <param name="context"> The context of the request</param>
	/// <returns>The new HttpWebRequest with the given configurations</returns>
	internal static HttpWebRequest CreateGetRequest(Uri absoluteUri, RequestOptions2 options, int? timeout, RequestContext context)
	{
		HttpWebRequest webRequest = CreateWebRequest(absoluteUri, options, StringDecoder.GetString(-681989140), timeout, context);
		return webRequest;
	}

	/// <summary>
	/// Creates a low level request with the content of a single part
	/// </summary>
	/// <param name="absoluteUri">The full path the request</param>
	/// <param name="options"> Options for the request</param>
	/// <param name="uploadOptions"> Options for writing the body</param>
	/// <param name="timeout"> The timeout for the request</param>
	/// <param name="part"> The part to send</param>
	/// <param name="context"> The context of the request</param>
	/// <returns>The HttpWebRequest and its body stream</returns>
	internal static Tuple<HttpWebRequest, Stream> PrepareSinglePartRequest(Uri absoluteUri, RequestOptions2 options, UploadOptions uploadOptions, int? timeout, MultipartPart part, RequestContext context)
	{
		HttpWebRequest webRequest = CreateWebRequest(absoluteUri, options, part.GetMethod(), timeout, context);

		// Patch and Merge parts send their real method on the request line and also add the header
		// below with the same string the batch path uses as their part method.
		if (part.GetKind() == PartKind.Patch || part.GetKind() == PartKind.Merge)
		{
			webRequest.Headers.Add(StringDecoder.GetString(-681849185), StringDecoder.GetString(-681989131));
		}

		// The content type header is added only for Create, Update and Merge, and only when the
		// source gives one.
		if (part.GetKind() == PartKind.Create || part.GetKind() == PartKind.Update || part.GetKind() == PartKind.Merge)
		{
			if (part.GetSource().GetContentType() != null)
			{
				webRequest.Headers.Add(StringDecoder.GetString(-681848989), part.GetSource().GetContentType());
			}
		}

		// Create is not listed, so a Create part returns the request with a null stream and writes
		// no body here.
		if (part.GetKind() == PartKind.None || part.GetKind() == PartKind.Merge || part.GetKind() == PartKind.Patch || part.GetKind() == PartKind.Delete || part.GetKind() == PartKind.Update)
		{
			WriterOptions writerOptions = new WriterOptions();
			// The writer must not dispose the request stream, since that stream is returned to the
			// caller for the body.
			writerOptions.SetDisposeStream(false);
			writerOptions.SetRewriteOptions(RewriteOptions.Enabled);

			RequestBody body = new RequestBody(webRequest, uploadOptions);
			MultipartWriter multipartWriter = new MultipartWriter(body, writerOptions);
			PartWriter writer = multipartWriter.CreatePartWriter();

			WriteHeaders(part.GetSource(), part.GetKind(), context, writer);
			// The request comes from the body rather than the webRequest variable, as the body
			// wrapper builds the one that is sent.
			return new Tuple<HttpWebRequest, Stream>(body.GetRequest(), body.GetStream());
		}
		return new Tuple<HttpWebRequest, Stream>(webRequest, null);
	}

	/// <summary>
	/// Creates a request with multipart content
	/// </summary>
	/// <param name="absoluteUri">The full path of the request</param>
	/// <param name="options">Options for the request</param>
	/// <param name="uploadOptions">Options for writing the body</param>
	/// <param name="timeout">The timeout for the request</param>
	/// <param name="baseUri">The base uri of the parts</param>
	/// <param name="basePath">The base path of the parts</param>
	/// <param name="parts">The content of the multiple parts</param>
	/// <param name="context">The context of the request</param>
	/// <returns>The Request Created and its body stream</returns>
	internal static Tuple<HttpWebRequest, Stream> PrepareMultipartRequest(Uri absoluteUri, RequestOptions2 options, UploadOptions uploadOptions, int? timeout, Uri baseUri, string basePath, PartList parts, RequestContext context)
	{
		// Every part goes into one multipart body sent to the combined batch URI, so the outer
		// method is fixed here and each part carries its own method inside the body.
		HttpWebRequest webRequest = CreateWebRequest(UriHelper2.Combine(absoluteUri, StringDecoder.GetString(-682012854)), options, StringDecoder.GetString(-681989155), timeout, context);

		WriterOptions writerOptions = new WriterOptions();
		writerOptions.SetDisposeStream(false);
		writerOptions.SetRewriteOptions(RewriteOptions.Enabled);

		RequestBody body = new RequestBody(webRequest, uploadOptions);
		MultipartWriter multipartWriter = new MultipartWriter(body, writerOptions);
		RequestWriter requestWriter = multipartWriter.CreateRequestWriter();
		requestWriter.WriteStart();

		// A list holding exactly one Batch part is written without a changeset wrapper; any other
		// list, including an empty one, gets BeginChangeset and EndChangeset around its parts.
		bool isSingleBatch = parts.Count == 1 && parts[0].GetKind() == PartKind.Batch;
		if (!isSingleBatch)
		{
			requestWriter.BeginChangeset();
			// The changeset start is flushed before the first part is created, so it precedes the
			// part content in the body.
			requestWriter.Flush();
		}

		foreach (MultipartPart part in parts)
		{
			// Merge and Patch parts carry the same method string that the single part path puts in
			// an extra header, instead of their own method.
			string httpMethod = part.GetKind() == PartKind.Merge || part.GetKind() == PartKind.Patch ? StringDecoder.GetString(-681989131) : part.GetMethod();
			PartContent content = requestWriter.CreatePart(httpMethod, part.GetPartUri(baseUri, basePath));

			if (part.GetKind() == PartKind.Create || part.GetKind() == PartKind.Update || part.GetKind() == PartKind.Merge)
			{
				// Unlike the single part path, this header is set even when the content type is
				// null.
				content.SetHeader(StringDecoder.GetString(-681848989), part.GetSource().GetContentType());
			}

			// Create and Batch parts get only the part line and optional content type, with no
			// header block or body of their own.
			if (part.GetKind() != PartKind.Create && part.GetKind() != PartKind.Batch)
			{
				// Disposing this inner writer ends the part before the next one is created; the
				// outer body stays open because the writer options leave the stream undisposed.
				using (MultipartWriter partWriter = new MultipartWriter(content, writerOptions))
				{
					PartWriter writer = partWriter.CreatePartWriter();
					WriteHeaders(part.GetSource(), part.GetKind(), context, writer);
				}
			}
		}

		// Must match the check before the loop, or the changeset start and end would not pair.
		if (!isSingleBatch)
		{
			requestWriter.EndChangeset();
		}
		// The closing boundary and final flush come only after every part is written, so the
		// returned stream holds the whole body.
		requestWriter.WriteEnd();
		requestWriter.Flush();
		return new Tuple<HttpWebRequest, Stream>(body.GetRequest(), body.GetStream());
	}

	/// <summary>
	/// Writes the headers of a part
	/// </summary>
	/// <param name="source">The source of the part</param>
	/// <param name="kind">The kind of the part</param>
	/// <param name="context">The context of the request</param>
	/// <param name="writer">The writer of the part</param>
	private static void WriteHeaders(ISourcePart source, PartKind kind, RequestContext context, PartWriter writer)
	{
		PartHeaders headers = new PartHeaders();
		headers.SetParameters(BuildParameterList(source, context));

		// None and Batch parts write parameters without a content type; every other kind sets it
		// from the source.
		switch (kind)
		{
			case PartKind.None:
				break;
			case PartKind.Batch:
				break;
			default:
				headers.SetContentType(source.GetContentType());
				break;
		}

		writer.WriteHeaders(headers);
		// Headers, body and finish must run in this order on the same writer.
		writer.WriteBody();
		writer.Finish();
	}

	internal static List<NameValuePair> ToParameterList(IDictionary<string, ParamValue> parameters)
	{
		return parameters.Select(d =>
		{
			NameValuePair pair = new NameValuePair();
			pair.Name = d.Key;
			pair.SetValue(d.Value.GetValue());
			return pair;
		}).ToList();
	}

	/// <summary>
	/// Label and description are appended after the source parameters, and only when they are not
	/// null.
	/// </summary>
	internal static List<NameValuePair> BuildParameterList(ISourcePart source, RequestContext context)
	{
		List<NameValuePair> parameters = ToParameterList(source.GetParameters(context));

		if (source.GetLabel() != null)
		{
			NameValuePair label = new NameValuePair();
			label.Name = StringDecoder.GetString(-681849341);
			label.SetValue(source.GetLabel());
			parameters.Add(label);
		}

		if (source.GetDescription() != null)
		{
			NameValuePair description = new NameValuePair();
			description.Name = StringDecoder.GetString(-681849328);
			description.SetValue(source.GetDescription());
			parameters.Add(description);
		}
		return parameters;
	}
}
