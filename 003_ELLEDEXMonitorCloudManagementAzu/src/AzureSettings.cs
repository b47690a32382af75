using System;
using System.Security.Cryptography.X509Certificates;

namespace ELLEDEX.Monitor.CloudManagement.Azure
{
    /// <summary>
    /// Represents the core of the information required to connect to an Azure subscription.
    /// </summary>
    public class AzureSettings
    {
        private String name;
        private String subscriptionID;
        /// <summary>
        /// Holds the certificate used for client authentication with the subscription; it stays
        /// null until one is assigned.
        /// </summary>
        private X509Certificate2 clientCertificate;

        /// <summary>
        /// A user-friendly name for the connection settings.
        /// </summary>
        /// <value>A user-friendly name.</value>
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// The Azure Subscription ID.
        /// </summary>
        /// <value>The Azure Subscription ID.</value>
        public String SubscriptionID
        {
            get { return subscriptionID; }
            set { subscriptionID = value; }
        }

        /// <summary>
        /// A client certificate.
        /// </summary>
        /// <value>A client certificate.</value>
        public X509Certificate2 ClientCertificate
        {
            get { return clientCertificate; }
            set { clientCertificate = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AzureSettings" /> class.
        /// </summary>
        public AzureSettings() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AzureSettings" /> class.
        /// </summary>
        /// <param name="name">The name of the settings profile.</param>
        /// <param name="subscriptionID">The Azure Subscription ID.</param>
        /// <param name="clientCertificate">The client X.509 certificate.</param>
        public AzureSettings(String name, String subscriptionID, X509Certificate2 clientCertificate)
            : this()
        {
            Name = name;
            SubscriptionID = subscriptionID;
            ClientCertificate = clientCertificate;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AzureSettings" /> class.
        /// </summary>
        /// <param name="name">The name of the settings profile.</param>
        /// <param name="subscriptionID">The Azure Subscription ID.</param>
        /// <param name="certificateBytes">An array of bytes representing an exported X.509 client certificate.</param>
        public AzureSettings(String name, String subscriptionID, Byte[] certificateBytes)
            : this()
        {
            Name = name;
            SubscriptionID = subscriptionID;
            // Loads a certificate without a password, so the bytes must be unprotected certificate
            // data, such as output of GetClientCertificateBytes.
            ClientCertificate = new X509Certificate2(certificateBytes);
        }

        /// <summary>
        /// Exports the <see cref="ClientCertificate"/> to a byte array.
        /// </summary>
        /// <param name="password">The password to encrypt the certificate data.</param>
        public Byte[] GetClientCertificateBytes(String password)
        {
            // X509ContentType.Cert exports only the public certificate, without the private key.
            return ClientCertificate.Export(X509ContentType.Cert, password);
        }

        /// <summary>
        /// Attempts to import a certificate from a byte array.
        /// </summary>
        /// <param name="certificate">The certificate to import.</param>
        /// <param name="password">The password to decrypt the certificate.</param>
        public void SetClientCertificateFromBytes(Byte[] certificate, String password)
        {
            // Throws CryptographicException when the bytes cannot be read or the password does not
            // match.
            ClientCertificate = new X509Certificate2(certificate, password);
        }
    }
}
