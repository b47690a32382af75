/*
 * Fills the license tracking page's data: software licenses joined with their license type, OS
 * licenses and SQL licenses, each sorted, plus the currency symbol of the current culture.
 */
using System.Data;
using System.Globalization;
using GARTATRO.WS.Exclude;
namespace GARTATRO.CF
{
  public static class LicenseTracking
  {
    public static void Load(ref DataTable tblLicenses, ref DataTable tbloslicenses, ref string CurrencySymbol, ref DataTable tblsqllicenses)
    {
      // The LEFT OUTER JOIN keeps licenses that have no matching type row, with their type columns
      // left null.
      tblLicenses = DB.ExecuteDataset("SELECT * FROM tblLicenses LEFT OUTER JOIN tsyslicensetype ON tsyslicensetype.LicenseType = tblLicenses.LicenseType ORDER BY softwareName", new object[0]);

      tbloslicenses = DB.ExecuteDataset("SELECT * FROM tblOsLicenses ORDER BY OS", new object[0]);
      CurrencySymbol = CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
      tblsqllicenses = DB.ExecuteDataset("SELECT * FROM tblSqlLicenses ORDER BY Name", new object[0]);
    }
  }
}
