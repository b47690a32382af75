using System;
using System.Data;

namespace GARTATRO
{
    /// <summary>
    /// The console's licence, from tsysconfig: a stored key (Licensekey) is tested; without one
    /// the console runs as the trial while Trialmode is set and Trialdateto lies ahead, else as
    /// the free edition.
    /// </summary>
    public class License
    {
        public LicenseType Edition = LicenseType.Freeware;
        public LicenseStatus Status = LicenseStatus.InvalidKey;
        public DateTime Validto = DateTime.MinValue;
        public string Orderedby = "";
        public string OrderReference = "";

        public License() : this(false)
        {
            Refresh();
        }

        /// <summary>
        /// A licence that only tests keys (TestLicense): the database is not read.
        /// </summary>
        public License(bool testOnly)
        {
        }

        public bool FreeOrTrial
        {
            get { return Edition == LicenseType.Freeware || Edition == LicenseType.Trial; }
        }

        public void Refresh()
        {
            DataTable dt = DB.ExecuteDataset("SELECT Licensekey, Trialmode, Trialdateto FROM tsysconfig");
            Edition = LicenseType.Freeware;
            Status = LicenseStatus.InvalidKey;
            Validto = DateTime.MinValue;
            if (dt.Rows.Count == 0)
            {
                return;
            }
            DataRow row = dt.Rows[0];
            if (row["Licensekey"].ToString() != "")
            {
                TestLicense(row["Licensekey"].ToString());
                if (Edition != LicenseType.None)
                {
                    return;
                }
                Edition = LicenseType.Freeware;
            }
            DateTime trialEnd;
            if (DateTime.TryParse(row["Trialdateto"].ToString(), out trialEnd))
            {
                Validto = trialEnd;
                if (Convert.ToBoolean(row["Trialmode"]))
                {
                    if (trialEnd >= DateTime.Today)
                    {
                        Edition = LicenseType.Trial;
                        Status = LicenseStatus.ValidKey;
                    }
                    else
                    {
                        Status = LicenseStatus.ExpiredKey;
                    }
                }
            }
        }

        /// <summary>
        /// No key is known to this console: every key given is refused (edition None, status
        /// InvalidKey).
        /// </summary>
        public void TestLicense(string key)
        {
            Edition = LicenseType.None;
            Status = LicenseStatus.InvalidKey;
            Orderedby = "";
            OrderReference = "";
        }
    }
}
