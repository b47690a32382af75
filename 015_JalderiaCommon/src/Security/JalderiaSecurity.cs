/*
 * Declares credential kinds and lookup and management contracts; the manager extends the provider,
 * so any manager also serves lookups.
 */
using System;
using System.Collections.Generic;

namespace Jalderia.Common.Security {
    [Serializable]
    public enum JalderiaCredentialType {
        Unknown = 0,
        System,
        Ads,
        Smtp,
        Esx,
    }

    public interface IJalderiaCredentialsManager : IJalderiaCredentialsProvider {
        void SetCredential(JalderiaCredential credential);
        List<JalderiaCredential> EnumCredentials();
        bool CredentialExist(string host, JalderiaCredentialType credentialType);
        void DeleteCredential(string host, JalderiaCredentialType credentialType);
    }

    public interface IJalderiaCredentialsProvider {
        /// <summary>
        /// Passed by ref, so an implementation can write results back into the caller's value.
        /// </summary>
        bool GetCredential(ref JalderiaCredential credential);
    }
}
