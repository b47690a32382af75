using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;

namespace GARTATRO
{
    public static class Config
    {
        /// <summary>
        /// tsysCredentials.Credtype.
        /// </summary>
        public enum CredentialsType
        {
            Windows = 1,
            SNMP = 2,
            SSH = 3,
            VMware = 4
        }
    }

    public static class RegexValidation
    {
        public static bool IPv4(string text)
        {
            return Regex.IsMatch(text ?? "", @"^((25[0-5]|2[0-4]\d|1?\d?\d)\.){3}(25[0-5]|2[0-4]\d|1?\d?\d)$");
        }

        public static bool MAC(string text)
        {
            return Regex.IsMatch(text ?? "", "^([0-9A-F]{2}[:-]){5}([0-9A-F]{2})$", RegexOptions.IgnoreCase);
        }
    }

    public static class Logger
    {
        public static void Error(string message)
        {
            General.LogError("Error", message);
        }

        public static void Error(string message, Exception ex)
        {
            General.LogError("Error", message + " " + ex);
        }
    }

    /// <summary>
    /// Orders values that both read as numbers by their number, any others as text.
    /// </summary>
    public class NumberLikeComparer<T> : IComparer<T>
    {
        public int Compare(T x, T y)
        {
            string a = Convert.ToString(x), b = Convert.ToString(y);
            decimal na, nb;
            if (decimal.TryParse(a, out na) && decimal.TryParse(b, out nb))
            {
                return na.CompareTo(nb);
            }
            return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Writes a picture, scaled to the given width, to the response as JPEG: the picture bytes
    /// given, else the picture file, else the default picture.
    /// </summary>
    public static class ThumbImage
    {
        public static void Makethumbnail(string pictureFile, string defaultFile, int size, byte[] imageData, string key)
        {
            Write(pictureFile, defaultFile, size, imageData);
        }

        public static void MakeAssetthumbnail(string pictureFile, string defaultFile, int size, byte[] imageData, string assetid)
        {
            Write(pictureFile, defaultFile, size, imageData);
        }

        public static void MakeHelpdeskuserthumbnail(string pictureFile, string defaultFile, int size, byte[] imageData, string file)
        {
            Write(pictureFile, defaultFile, size, imageData);
        }

        private static void Write(string pictureFile, string defaultFile, int size, byte[] imageData)
        {
            if (imageData == null || imageData.Length == 0)
            {
                imageData = File.ReadAllBytes(File.Exists(pictureFile) ? pictureFile : defaultFile);
            }
            using (var source = Image.FromStream(new MemoryStream(imageData)))
            using (var thumb = new Bitmap(source, size, Math.Max(1, source.Height * size / source.Width)))
            {
                HttpResponse response = HttpContext.Current.Response;
                response.Clear();
                response.ContentType = "image/jpeg";
                thumb.Save(response.OutputStream, ImageFormat.Jpeg);
            }
        }
    }

    /// <summary>
    /// bu, BusinessUnitsAPI and Telemetry record the console's set-up markers ("Inno Setup
    /// CodeFile: XX", value) in App_Data/markers.txt.
    /// </summary>
    public static class bu
    {
        public static void ado(string marker, string value)
        {
            string folder = HttpContext.Current.Server.MapPath("~/App_Data");
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, "markers.txt"), marker + "=" + value + Environment.NewLine);
        }
    }

    public static class BusinessUnitsAPI
    {
        public static void AddObjectsToUserGroup(string marker, string value)
        {
            bu.ado(marker, value);
        }
    }

    public static class Telemetry
    {
        public static void Record(string marker, string value)
        {
            bu.ado(marker, value);
        }
    }
}
