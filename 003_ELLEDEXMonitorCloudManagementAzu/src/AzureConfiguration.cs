/*
 * A Windows Forms control that edits one AzureSettings object holding a name, a subscription ID
 * and a management certificate. The name and subscription text boxes write straight into that
 * object. Each edit then runs FireConfigurationChanged, which re-checks validity to enable the
 * test button and, unless disableEvents is set, marks the control changed and raises
 * OnConfigurationChanged. The certificate is either created here through the CertEnroll COM
 * library and saved as a .cer file, or loaded from one. The test button reports its progress
 * through OnConfigurationTested. Hosts load values with SetSettings, read them back with
 * GetSettings and clear the changed flag with MarkUnchanged.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using ELLEDEX.Monitor.CloudManagement.Azure.Utils;

namespace ELLEDEX.Monitor.CloudManagement.Azure
{
    /// <summary>
    /// The Windows Azure configuration user control.
    /// </summary>
    public partial class AzureConfiguration : UserControl
    {

        // Indicates whether to bypass events or not
        private bool disableEvents = false;

        // The settings
        private AzureSettings settings = new AzureSettings();

        // The configuration changed handler
        private ConfigurationChangedHandler OnConfigurationChangedHandler;

        // The configuration tested handler
        private ConfigurationTestedHandler OnConfigurationTestedHandler;

        /// <summary>
        /// Builds the controls with events suppressed, so no change notification or changed flag
        /// can result from designer setup.
        /// </summary>
        public AzureConfiguration()
        {
            // FireConfigurationChanged still updates the test button while this flag is set; only
            // the flag and the event are skipped.
            this.disableEvents = true;
            InitializeComponent();
            settings = new AzureSettings();
            this.disableEvents = false;
        }

        /// <summary>
        /// Runs the parameterless constructor first and then keeps the caller's object by
        /// reference. Unlike SetSettings, it writes nothing into the text boxes.
        /// </summary>
        public AzureConfiguration(AzureSettings settings)
            : this()
        {
            this.settings = settings;
        }

        #region Handlers & Events
        /// <summary>
        /// The Windows Azure configuration change events handler.
        /// </summary>
        public delegate void ConfigurationChangedHandler();

        /// <summary>
        /// The Windows Azure configuration test events handler.
        /// </summary>
        public delegate void ConfigurationTestedHandler(string message, bool isEnded, bool isError);

        /// <summary>
        /// Set by any user edit that passes the disableEvents check, and cleared only by
        /// MarkUnchanged.
        /// </summary>
        private bool configurationChanged = false;

        /// <summary>
        /// Gets the value indicating whether the configuration was changed or not.
        /// </summary>
        public bool ConfigurationChanged
        {
            get { return this.configurationChanged; }
            private set { this.configurationChanged = value; }
        }

        /// <summary>
        /// Event fired when the configuration changes.
        /// </summary>
        public event ConfigurationChangedHandler OnConfigurationChanged
        {
            // Lock-free subscribe. It reads the current delegate, builds a combined one and stores
            // it only if the field still holds the value it read. If another thread changed the
            // field in between, the loop retries with the fresh value.
            add
            {
                ConfigurationChangedHandler handler;
                do
                {
                    handler = this.OnConfigurationChangedHandler;
                    // Combining with a null handler yields value itself, so the first subscriber
                    // becomes the whole invocation list.
                    ConfigurationChangedHandler newhandler = (ConfigurationChangedHandler)Delegate.Combine(handler, value);
                    if (System.Threading.Interlocked.CompareExchange(ref this.OnConfigurationChangedHandler, newhandler, handler) == handler)
                        break;
                } while (true);
            }
            // Same compare-and-swap retry as add. Removing a delegate that is not subscribed
            // returns the list unchanged, so the swap succeeds without effect.
            remove
            {
                ConfigurationChangedHandler handler;
                do
                {
                    handler = this.OnConfigurationChangedHandler;
                    ConfigurationChangedHandler newhandler = (ConfigurationChangedHandler)Delegate.Remove(handler, value);
                    if (System.Threading.Interlocked.CompareExchange(ref this.OnConfigurationChangedHandler, newhandler, handler) == handler)
                        break;
                } while (true);
            }
        }

        /// <summary>
        /// Event fired when the configuration test process is ongoing.
        /// </summary>
        public event ConfigurationTestedHandler OnConfigurationTested
        {
            // Same lock-free compare-and-swap pattern as OnConfigurationChanged, applied to the
            // test-progress delegate.
            add
            {
                ConfigurationTestedHandler handler;
                do
                {
                    handler = this.OnConfigurationTestedHandler;
                    ConfigurationTestedHandler newhandler = (ConfigurationTestedHandler)Delegate.Combine(handler, value);
                    if (System.Threading.Interlocked.CompareExchange(ref this.OnConfigurationTestedHandler, newhandler, handler) == handler)
                        break;
                } while (true);
            }
            remove
            {
                ConfigurationTestedHandler handler;
                do
                {
                    handler = this.OnConfigurationTestedHandler;
                    ConfigurationTestedHandler newhandler = (ConfigurationTestedHandler)Delegate.Remove(handler, value);
                    if (System.Threading.Interlocked.CompareExchange(ref this.OnConfigurationTestedHandler, newhandler, handler) == handler)
                        break;
                } while (true);
            }
        }
        #endregion

        /// <summary>
        /// Fires the configuration changed event.
        /// </summary>
        private void FireConfigurationChanged()
        {
            // Runs before the disableEvents check so the button state follows the settings even
            // during programmatic updates.
            this.testConnectionButton.Enabled = this.IsValid();
            if (this.disableEvents) return;
            // Subscribers see ConfigurationChanged already true when they run.
            this.ConfigurationChanged = true;
            if (this.OnConfigurationChangedHandler != null)
                this.OnConfigurationChangedHandler();
        }

        /// <summary>
        /// Fires the configuration tested event.
        /// </summary>
        /// <param name="message">Progress message to be displayed by the user interface.</param>
        /// <param name="isEnded">Flag indicating whether the process has ended or not.</param>
        /// <param name="isError">Flag indicating whether we are in an error state or not.</param>
        private void FireConfigurationTested(string message, bool isEnded, bool isError)
        {
            // With no subscribers, the message is dropped and no message pumping happens.
            if (this.OnConfigurationTestedHandler != null)
            {
                this.OnConfigurationTestedHandler(message, isEnded, isError);
                // Pumps pending window messages so the host can repaint the progress text. The
                // test click blocks the UI thread until the connection call returns, so the UI
                // would not update otherwise.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Gets the current settings.
        /// </summary>
        public AzureSettings GetSettings()
        {
            // Returns the live object the text boxes write into, not a copy, so later edits are
            // visible to the caller.
            return this.settings;
        }

        /// <summary>
        /// Sets the current settings.
        /// </summary>
        /// <param name="settings">The settings to configure.</param>
        public void SetSettings(AzureSettings settings)
        {
            // Suppresses the changed flag and event while the text boxes are filled, because their
            // TextChanged handlers fire on these assignments.
            this.disableEvents = true;
            this.txtName.Text = settings.Name;
            this.subscriptionIDTextBox.Text = settings.SubscriptionID;
            if (settings.ClientCertificate != null)
                this.managementCertificateTextbox.Text = settings.ClientCertificate.Thumbprint;
            this.settings = settings;
            this.disableEvents = false;
            // Re-evaluated here because the validity checks run during the text assignments saw
            // the object in place before the replacement two lines above.
            this.testConnectionButton.Enabled = this.IsValid();
        }

        /// <summary>
        /// Marks the current control as unchanged.
        /// </summary>
        public void MarkUnchanged()
        {
            // Only resets the flag; the next user edit sets it again.
            this.ConfigurationChanged = false;
        }

        /// <summary>
        /// Fires whenever the configuration changes.
        /// </summary>
        private void SubscriptionIDTextBox_TextChanged(object sender, EventArgs e)
        {
            // The text is copied into the settings before notifying, because IsValid reads the
            // settings, not the text box.
            this.settings.SubscriptionID = this.subscriptionIDTextBox.Text;
            this.FireConfigurationChanged();
        }

        /// <summary>
        /// Checks if we have a valid configuration.
        /// </summary>
        private Boolean IsValid()
        {
            // The subscription ID must be exactly 36 characters, such as a GUID written with
            // hyphens in 8-4-4-4-12 form. The same GUID written without hyphens has 32 characters
            // and fails, even though the text box accepts up to 50. The name must also be
            // non-blank, and a certificate must be set.
            return
                !String.IsNullOrWhiteSpace(this.settings.Name) &&
                !String.IsNullOrWhiteSpace(this.settings.SubscriptionID) &&
                this.settings.SubscriptionID.Length == 36 &&
                this.settings.ClientCertificate != null;
        }

        /// <summary>
        /// Fires when the Generate Certificate button is clicked.
        /// </summary>
        private void GenerateCertificateButton_Click(object sender, EventArgs e)
        {
            try
            {
                // A null or empty result returns before any certificate is created, so cancelling
                // changes nothing.
                string saveFilename = ELLEDEX.Monitor.CloudManagement.Azure.Utils.DialogHelper.GetSaveFileDialogResult("Certificate files (*.cer)|*.cer");

                if (String.IsNullOrEmpty(saveFilename)) return;

                // The machine name goes into the subject, giving a certificate such as CN=PC
                // Monitor on HOST01.
                X509Certificate2 cert = CreateSelfSignedCertificate("PC Monitor on " + Environment.MachineName);

                // X509ContentType.Cert exports only the public certificate, so the saved file
                // carries no private key. The key stays in the object kept in the settings below.
                byte[] result = cert.Export(X509ContentType.Cert);
                System.IO.FileStream fs = System.IO.File.Create(saveFilename);
                fs.Write(result, 0, result.Length);
                fs.Flush();
                fs.Close();
                fs.Dispose();

                // Settings and display are updated only after the file is written; any failure
                // before this leaves the previous certificate in place.
                this.settings.ClientCertificate = cert;
                this.managementCertificateTextbox.Text = cert.Thumbprint;
                this.FireConfigurationChanged();
                MessageBox.Show("The certificate has been generated.\r\n\r\nYou will need to upload it to the Windows Azure Management Portal. Please note that the certificate is valid only for this computer.", "Windows Azure", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Cannot create certificate: {0}.", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Fires when the Load Certificate button is clicked.
        /// </summary>
        private void LoadCertificateButton_Click(object sender, EventArgs e)
        {
            try
            {
                string openFilename = ELLEDEX.Monitor.CloudManagement.Azure.Utils.DialogHelper.GetOpenFileDialogResult("Certificate files (*.cer)|*.cer");

                if (String.IsNullOrEmpty(openFilename)) return;

                // A failure to open or parse the file lands in the catch blocks below and leaves
                // the current certificate untouched.
                X509Certificate2 cert = new X509Certificate2(openFilename);

                this.settings.ClientCertificate = cert;
                this.managementCertificateTextbox.Text = cert.Thumbprint;
                this.FireConfigurationChanged();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // Points the user to the manual-generation instructions shown by the link label.
                MessageBox.Show("Platform not supported. Please use the instructions bellow to find out how to manually generate a certificate.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Cannot load certificate: {0}.", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Creates a self-signed X509 certificate.
        /// </summary>
        /// <param name="subjectName">Certificate subject name.</param>
        private static X509Certificate2 CreateSelfSignedCertificate(string subjectName)
        {
            // Create DN for subject and issuer
            CERTENROLLLib.CX500DistinguishedName dn = new CERTENROLLLib.CX500DistinguishedName();
            // The same encoded name serves as subject and issuer below, which is what makes the
            // certificate self-signed.
            dn.Encode("CN=" + subjectName, CERTENROLLLib.X500NameFlags.XCN_CERT_NAME_STR_NONE);

            // Create a new Private Key for the certificate
            CERTENROLLLib.CX509PrivateKey privateKey = new CERTENROLLLib.CX509PrivateKey();
            privateKey.ProviderName = "Microsoft Base Cryptographic Provider v1.0";
            // The key is created in the machine key store, matching the machine enrollment context
            // used for the request below.
            privateKey.MachineContext = true;
            privateKey.Length = 2048;
            privateKey.KeySpec = CERTENROLLLib.X509KeySpec.XCN_AT_SIGNATURE;
            // Plaintext export must be allowed, or CreatePFX below could not include the private
            // key.
            privateKey.ExportPolicy = CERTENROLLLib.X509PrivateKeyExportFlags.XCN_NCRYPT_ALLOW_PLAINTEXT_EXPORT_FLAG;
            privateKey.Create();

            // Define the hashing algorithm
            CERTENROLLLib.CObjectId hashobj = new CERTENROLLLib.CObjectId();
            // SHA512 becomes the signature hash of the certificate through
            // enrollment.HashAlgorithm.
            hashobj.InitializeFromAlgorithmName(CERTENROLLLib.ObjectIdGroupId.XCN_CRYPT_HASH_ALG_OID_GROUP_ID, CERTENROLLLib.ObjectIdPublicKeyFlags.XCN_CRYPT_OID_INFO_PUBKEY_ANY, CERTENROLLLib.AlgorithmFlags.AlgorithmFlagsNone, "SHA512");

            // Server Authentication
            CERTENROLLLib.CObjectId serverauthOid = new CERTENROLLLib.CObjectId();
            serverauthOid.InitializeFromValue("1.3.6.1.5.5.7.3.1");
            CERTENROLLLib.CObjectIds oids = new CERTENROLLLib.CObjectIds();
            oids.Add(serverauthOid);
            CERTENROLLLib.CX509ExtensionEnhancedKeyUsage ekuExt = new CERTENROLLLib.CX509ExtensionEnhancedKeyUsage();
            ekuExt.InitializeEncode(oids);

            // Create the self signing request
            CERTENROLLLib.CX509CertificateRequestCertificate enrollment = new CERTENROLLLib.CX509CertificateRequestCertificate();
            // An empty template name, because no certificate authority template is involved.
            enrollment.InitializeFromPrivateKey(CERTENROLLLib.X509CertificateEnrollmentContext.ContextMachine, privateKey, "");
            enrollment.Subject = dn;
            enrollment.Issuer = dn;
            enrollment.NotBefore = DateTime.Now;
            // Validity runs ten years from the local creation time.
            enrollment.NotAfter = DateTime.Now.AddYears(10);
            enrollment.X509Extensions.Add((CERTENROLLLib.CX509Extension)ekuExt);
            enrollment.HashAlgorithm = hashobj;
            // The request must be encoded after all fields and extensions are set; later changes
            // would not be part of it.
            enrollment.Encode();

            // Do the final enrollment process
            CERTENROLLLib.CX509Enrollment priv = new CERTENROLLLib.CX509Enrollment();
            priv.InitializeFromRequest(enrollment);
            priv.CertificateFriendlyName = subjectName;
            // The request is created and then installed as its own response.
            // AllowUntrustedCertificate is required because no authority vouches for a self-signed
            // certificate.
            string csr = priv.CreateRequest(CERTENROLLLib.EncodingType.XCN_CRYPT_STRING_BASE64);
            priv.InstallResponse(CERTENROLLLib.InstallResponseRestrictionFlags.AllowUntrustedCertificate, csr, CERTENROLLLib.EncodingType.XCN_CRYPT_STRING_BASE64, "");

            // Export the certificate
            string privateKeyString = priv.CreatePFX("", CERTENROLLLib.PFXExportOptions.PFXExportChainWithRoot, CERTENROLLLib.EncodingType.XCN_CRYPT_STRING_BASE64);
            // The PFX is base64 text protected by an empty password. It is loaded as Exportable so
            // the private key can be exported again later.
            X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(privateKeyString), "", X509KeyStorageFlags.Exportable);

            return cert;
        }

        /// <summary>
        /// Shows the instructions that explain how to manually generate the certificate.
        /// </summary>
        private void ManualSSLLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Shown as plain text only. The steps produce a 2048-bit RSA key and a self-signed
            // certificate valid for 3650 days, which the user then loads with the Load Existing
            // Certificate button.
            MessageBox.Show("Manual SSL Certificate Generation:\n\n" +
                            "1. Go to http://slproweb.com/products/Win32OpenSSL.html .\n" +
                            "2. Download and install Win32 OpenSSL v1.0.1e Light\n" +
                            "3. Open command prompt (cmd) and browse c:\\OpenSSL-Win32\\bin (cd c:\\OpenSSL-Win32\\bin)\n" +
                            "4. Type: set OPENSSL_CONF=C:\\OpenSSL-Win32\\bin\\openssl.cfg\n" +
                            "4. Type: openssl genrsa -out pcmonitor.key 2048\n" +
                            "5. Type: openssl req -new -x509 -key pcmonitor.key -out pcmonitor.cer -days 3650 -subj /CN=pcmonitor\n" +
                            "6. Copy pcmonitor.cer from openssl's bin folder to a safe location\n" +
                            "7. Upload the certificate to Windows Azure Management Portal.", "Instructions", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Fires when the test connection button is clicked.
        /// </summary>
        private void TestConnectionButton_Click(object sender, EventArgs e)
        {
            // Every outcome ends with exactly one message whose isEnded flag is true; isError
            // tells success from failure.
            try
            {
                // The first progress message has isEnded false, so the host can show a pending
                // state.
                this.FireConfigurationTested("Testing configuration...", false, false);

                // Uses the live settings object, so it tests exactly what the text boxes currently
                // hold.
                AzureConnection con = new AzureConnection(this.settings);
                // Only success matters here; the returned list is ignored. The call runs off the UI
                // thread's synchronization context, on which Mono's WCF client never completes.
                System.Threading.Tasks.Task.Run(() => con.ListVirtualMachineInstances()).GetAwaiter().GetResult();

                // Reached only if the listing call returned without throwing; the listed instances
                // are not inspected.
                this.FireConfigurationTested("Configuration tested successfully.", true, false);
            }
            catch (Exception ex)
            {
                // GetResult rethrows the task's original exception rather than an
                // AggregateException, so ex.Message carries the underlying error text.
                this.FireConfigurationTested("Configuration error: " + ex.Message, true, true);
            }
        }

        /// <summary>
        /// Handles the Name box the same way as the subscription box: it stores the text and then
        /// re-validates and notifies.
        /// </summary>
        private void txtName_TextChanged(object sender, EventArgs e)
        {
            settings.Name = txtName.Text;
            this.FireConfigurationChanged();
        }
    }

}
