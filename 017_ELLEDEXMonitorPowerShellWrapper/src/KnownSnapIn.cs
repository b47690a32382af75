/*
 * Names the supported Exchange versions and holds a fixed display title and snap-in name for each
 * of them. ExchangeModule passes the snap-in name to AddPSSnapIn.
 */
namespace ELLEDEX.Monitor.PowerShellWrapper
{
	/// <summary>
	/// ExchangeModule's switch handles each of these values.
	/// </summary>
	public enum ExchangeVersion
	{
		EXCHANGE2007,
		EXCHANGE2010,
	}

	public class KnownSnapIn
    {
        #region ctor
        /// <summary>
        /// Private, so the only instances are the two static fields below.
        /// </summary>
        private KnownSnapIn(string title, string snapInName)
        {
            _title = title;
            _snapInName = snapInName;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Built once when the type is initialized and shared by every caller.
        /// </summary>
        public static KnownSnapIn Exchange2007 = new KnownSnapIn("Microsoft Exchange Server - Exchange Management Shell", "Microsoft.Exchange.Management.PowerShell.Admin");
        public static KnownSnapIn Exchange2010 = new KnownSnapIn("Microsoft Exchange Server 2010 - Exchange Management Shell", "Microsoft.Exchange.Management.PowerShell.E2010");
        private string _title;
        public string Title
        {
            get { return _title; }
        }

        private string _snapInName;
        public string SnapInName
        {
            get { return _snapInName; }
        }
        #endregion
    }
}
