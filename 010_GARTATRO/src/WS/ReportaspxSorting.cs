using System.Data;

namespace GARTATRO.WS
{
    /// <summary>
    /// Sort keys of report rows: IP addresses as their zero-padded number, asset names as the
    /// name part of the unique key.
    /// </summary>
    public static partial class Reportaspx
    {
        private static object IPConversion(DataRow row, string column)
        {
            return General.IPtoIPnumeric(row[column].ToString());
        }

        private static string GetAssetID(DataRow row, string column)
        {
            return General.GetAssetID(row[column].ToString());
        }
    }
}
