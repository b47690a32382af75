/*
 * Shared helpers for the disk views. Two WMI lookups return one logical disk's free space or total
 * size by DeviceID, and a formatter writes a byte count into a Label with a unit. A fixed palette
 * lookup and a lookup of the local machine's first IPv4 address complete the set. The WMI helpers
 * escape the drive name with EscapeWql before building their query and return 0 instead of
 * throwing.
 */
using System;
using System.Windows.Forms;
using System.Management;
using System.Drawing;
using System.Net;

namespace Disk_Monitor
{
    class commonMethods
    {
        /// <summary>
        /// If the query matches several rows, the last FreeSpace wins. No row, or any failure
        /// including an unreachable scope, gives 0, the same value as a full disk.
        /// </summary>
        public ulong GetHDDFreeSpace(ManagementScope scope, string drive)
        {

            try
            {
                ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_LogicalDisk Where DeviceID=\"" + EscapeWql(drive) + "\"");

                ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);

                ulong totalFreeSpace = 0;
                foreach (ManagementObject queryObj in searcher.Get())
                {
                    totalFreeSpace = Convert.ToUInt64(queryObj["FreeSpace"]);
                }


                return totalFreeSpace;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Same query and failure rule as GetHDDFreeSpace, but it returns the Size column in bytes.
        /// </summary>
        public ulong GetHDDInitialSpace(ManagementScope scope,string drive)
        {

            try
            {
                ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_LogicalDisk Where DeviceID=\"" + EscapeWql(drive) + "\"");

                ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);

                ulong totalFreeSpace = 0;
                foreach (ManagementObject queryObj in searcher.Get())
                {
                    totalFreeSpace = Convert.ToUInt64(queryObj["Size"]);
                }


                return totalFreeSpace;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Backslashes are doubled first and quotes escaped afterwards, so the backslash added
        /// before a quote is not doubled again. For example, a"b becomes a\"b and C: is unchanged;
        /// null becomes an empty string.
        /// </summary>
        private static string EscapeWql(string value)
        {
            if (value == null)
                return "";
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        /// <summary>
        /// Picks a unit by binary thresholds, then steps up one unit by dividing by 1000 when the
        /// value is at least 0.1 of that unit. For example, 2 147 483 648 bytes gives 2, shown as
        /// "2 GB", and 200 GiB gives 200, shown as "0.2 TB". Exactly 1 073 741 824 falls into the
        /// megabyte branch as 1024, shown as "1.02 GB", while 99 gives "99 B" and 100 gives "0.1
        /// KB". The number text follows the current culture.
        /// </summary>
        public void populateSizeLabel(Label sizeLabel, ulong Size)
        {
            if (Size > 1073741824)
            {
                double sizeInGB = ConvertBytesToGigabytes(Size);
                if (sizeInGB > 1024)
                {
                    sizeLabel.Text = Math.Round(sizeInGB / 1024, 2).ToString() + " TB";
                }
                else if (sizeInGB / 1000 >= 0.1)
                {
                    sizeLabel.Text = Math.Round(sizeInGB / 1000, 2).ToString() + " TB";
                }
                else
                {
                    sizeLabel.Text = Math.Round(sizeInGB, 2).ToString() + " GB";
                }
            }
            else if (Size > 1048576)
            {
                double sizeInMB = ConvertBytesToMegabytes(Size);
                if (sizeInMB / 1000 >= 0.1)
                {
                    sizeLabel.Text = Math.Round(sizeInMB / 1000, 2).ToString() + " GB";
                }
                else
                {
                    sizeLabel.Text = Math.Round(sizeInMB, 2).ToString() + " MB";
                }
            }
            else if (Size > 1024)
            {
                double sizeInKB = ConvertBytesToKilobytes(Size);
                if (sizeInKB / 1000 >= 0.1)
                {
                    sizeLabel.Text = Math.Round(sizeInKB / 1000, 2).ToString() + " MB";
                }
                else
                {
                    sizeLabel.Text = Math.Round(sizeInKB, 2).ToString() + " KB";
                }
            }
            else
            {
                double sizeAvailable = Convert.ToDouble(Size);

                if (sizeAvailable / 1000 >= 0.1)
                {
                    sizeLabel.Text = Math.Round(sizeAvailable / 1000, 2).ToString() + " KB";
                }
                else
                {
                    sizeLabel.Text = Math.Round(sizeAvailable, 2).ToString() + " B";
                }
            }

        }

        private double ConvertBytesToGigabytes(double bytes)
        {
            return (bytes / 1024) / 1024 / 1024;
        }

        private double ConvertBytesToMegabytes(double bytes)
        {
            return (bytes / 1024) / 1024;
        }

        private double ConvertBytesToKilobytes(double bytes)
        {
            return (bytes / 1024);
        }

        /// <summary>
        /// Codes 1 to 9 map to fixed colours; any other code returns a default-constructed Color.
        /// </summary>
        public static Color selectBaseColor(int colorCode)
        {
            Color rgbCode = new Color();

            switch (colorCode)
            {
                case (1):
                    {
                        rgbCode = Color.FromArgb(131, 176, 95);
                        break;
                    }
                case (2):
                    {
                        rgbCode = Color.FromArgb(60, 112, 172);
                        break;
                    }
                case (3):
                    {
                        rgbCode = Color.FromArgb(239, 136, 101);
                        break;
                    }
                case (4):
                    {
                        rgbCode = Color.FromArgb(74, 74, 108);
                        break;
                    }
                case (5):
                    {
                        rgbCode = Color.FromArgb(106, 172, 188);
                        break;
                    }
                case (6):
                    {
                        rgbCode = Color.Gray;
                        break;
                    }
                case (7):
                    {
                        rgbCode = Color.Black;
                        break;
                    }
                case (8):
                    {
                        rgbCode = Color.FromArgb(236, 145, 0);
                        break;
                    }
                case (9):
                    {
                        rgbCode = Color.FromArgb(46, 119, 105);
                        break;
                    }
                default:
                    break;
            }
            return rgbCode;
        }

        /// <summary>
        /// Returns the first IPv4 address in the host's DNS entry in list order, or an empty string
        /// when it has none.
        /// </summary>
        public string LocalIPAddress()
        {
            IPHostEntry host;
            string localIP = "";
            host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    localIP = ip.ToString();
                    break;
                }
            }
            return localIP;
        }
    }
}
