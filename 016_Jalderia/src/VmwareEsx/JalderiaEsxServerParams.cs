/*
 * Holds an ESX host address, credentials and VIX port.
 */
using System.Web.Services;
using System.Web.Services.Protocols;

using Jalderia.VMware.vSphereWebServicesSDK;

// Ignore Spelling: Esx Wmware Jalderia
// Ignore Spelling: uuid

namespace Jalderia.VmwareEsx
{
    public class JalderiaEsxServerParams
    {
        public string _server;
        public string _username;
        public string _password;
        public int _vixport;

        public JalderiaEsxServerParams(string server, string username, string password)
        {
            _server = server;
            _username = username;
            _password = password;

            // The port is not a constructor argument; it defaults to 902 and can be changed
            // through the field.
            _vixport = 902;
        }
    }
}
