using System;
using System.Net;
using System.ComponentModel;

namespace Jalderia.VMware.vSphereWebServicesSDK
{
    /// <summary>
    /// This class seeks to provide a workaround for an apparent incompatibility between some
    /// versions of ESX and the .Net Framework 2.
    /// 
    /// When .Net Framework 2 detects that a host supports Keep-Alives, it subsequently
    /// uses this for successive Post and Get requests. When subsequent requests come through 
    /// after the initial request after a certain amount of time (about a minute in 
    /// our limited sample) the Keep-Alive session is evidentally dropped and the 
    /// subsequent connection fails.
    /// </summary>
    [DesignerCategory("")]
    class EsxWebClient : WebClient
    {
        /// <summary>
        /// Override the GetWebRequest to provide workaround for Keep-Alives incompatibility
        /// between .NET Framework 2 and some versions of ESX 4.0.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri uri)
        {
            // The base request is cast to HttpWebRequest below, so only http and https addresses
            // are expected here.
            WebRequest request = base.GetWebRequest(uri);

            // It seems it is necessary to set the ConnectionGroupName to some unique name
            // to ensure that successive reconnections from this host are on separate
            // connections.
            request.ConnectionGroupName = Guid.NewGuid().ToString();

            // Additionally force Keep-Alives off to reduce the likelihood of 
            // further problems.
            bool currentState = ((HttpWebRequest)request).KeepAlive;
            ((HttpWebRequest)request).KeepAlive = false;
            
            // Each request gets its own connection group with Keep-Alive off, so no pooled
            // connection is reused after the host drops it.
            return request;
        }
    }
    

}
