/*
 * Fetches web responses synchronously or from an async result and reports each HTTP response to a
 * progress handler. A WebException is replaced by the exception from WebExceptionMapper and
 * rethrown, while its attached response is still reported with that exception. Only
 * HttpWebResponse results are returned; any other response type comes back as null.
 */
using System;
using System.Net;

internal static class WebResponseHelper
{
    internal static WebResponse GetResponseLogged(WebRequest request, EventHandler<ProgressEventArgs> handler, object sender)
    {
        WebResponse response = null;
        Exception error = null;
        try
        {
            response = request.GetResponse();
            // A non-HTTP response returns null here, and RaiseResponseEvent also skips it.
            return response as HttpWebResponse;
        }
        catch (WebException webEx)
        {
            // WebException.Response is null when no response arrived, such as a failed connection,
            // and then no event is raised.
            response = webEx.Response;
            error = WebExceptionMapper.TranslateWebException(webEx);
            throw error;
        }
        finally
        {
            // This runs on both success and the WebException path; for any other exception,
            // response stays null, so no event fires.
            RaiseResponseEvent(request, response, handler, sender, error);
        }
    }

    /// <summary>
    /// Mirrors GetResponseLogged, but completes an operation begun with BeginGetResponse.
    /// </summary>
    internal static WebResponse EndGetResponseLogged(WebRequest request, IAsyncResult asyncResult, EventHandler<ProgressEventArgs> handler, object sender)
    {
        WebResponse response = null;
        Exception error = null;
        try
        {
            response = request.EndGetResponse(asyncResult);
            return response as HttpWebResponse;
        }
        catch (WebException webEx)
        {
            response = webEx.Response;
            error = WebExceptionMapper.TranslateWebException(webEx);
            throw error;
        }
        finally
        {
            RaiseResponseEvent(request, response, handler, sender, error);
        }
    }

    private static void RaiseResponseEvent(WebRequest request, WebResponse response, EventHandler<ProgressEventArgs> handler, object sender, Exception error)
    {
        // The handler is copied to a local before the null check and the invocation.
        EventHandler<ProgressEventArgs> localHandler = handler;
        if (localHandler != null && response != null)
        {
            HttpWebResponse httpResponse = response as HttpWebResponse;
            if (httpResponse != null)
            {
                string body = ResponseReader.ReadResponseBody(httpResponse);
                ProgressEventArgs args = new ProgressEventArgs();
                args.SetResponseBody(body);
                args.SetRequestHeaders(request.Headers);
                args.SetRequestUri(request.RequestUri);
                args.SetResponseHeaders(httpResponse.Headers);
                args.SetStatusCode(httpResponse.StatusCode);
                args.SetStatusDescription(httpResponse.StatusDescription);
                // On success error is still null, so handlers see a null exception.
                args.SetException(error);
                localHandler.Invoke(sender, args);
            }
        }
    }
}
