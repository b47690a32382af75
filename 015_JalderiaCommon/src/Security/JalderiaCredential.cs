/*
 * Holds login details for a host and builds a domain-qualified user name.
 */
#pragma warning disable 1591
using System;

namespace Jalderia.Common.Security {
    [Serializable]
    public struct JalderiaCredential {
        public String host;
        public JalderiaCredentialType credentialType;
        public String domain;
        public String userName;
		public String password;

        public String UserNameFull {
            get {
                if (String.IsNullOrWhiteSpace(domain))
                    return userName;

                return domain + "\\" + userName;
            }
        }
    }
}
