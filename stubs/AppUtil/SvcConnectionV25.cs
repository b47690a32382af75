// Stand-in for SvcConnectionV25 of VMware's vSphere SDK sample library AppUtil: the VimService
// proxy (023) with its session cookie and the ServiceContent read at connect time.
using System;
using System.Net;
using Vim25Api;

namespace AppUtil
{
    public class SvcConnectionV25
    {
        public VimService _service;
        public ServiceContent _sic;

        public VimService Service { get { return _service; } }
        public ServiceContent ServiceContent { get { return _sic; } }

        private void Open(string url, Cookie sessionCookie)
        {
            _service = new VimService();
            _service.Url = url;
            _service.CookieContainer = new CookieContainer();
            if (sessionCookie != null)
            {
                _service.CookieContainer.Add(new Uri(url), sessionCookie);
            }
            _sic = _service.RetrieveServiceContent(
                new ManagedObjectReference { type = "ServiceInstance", Value = "ServiceInstance" });
        }

        public void Connect(string url, string username, string password)
        {
            Open(url, null);
            _service.Login(_sic.sessionManager, username, password, null);
        }

        public void Connect(string url, Cookie sessionCookie)
        {
            Open(url, sessionCookie);
        }

        public void Disconnect()
        {
            if (_service != null)
            {
                _service.Logout(_sic.sessionManager);
                _service.Dispose();
                _service = null;
            }
        }
    }
}
