/*
 * Supplies VB-style string helpers over .NET string methods, plus DBNull checks. Most of the
 * string helpers treat a null input string as empty. Indexes are zero-based, and out-of-range
 * positions throw from Substring, except in Left, which clamps.
 */
using System;
using System.Text;

namespace GARTATRO
{
    public class Strings
    {
        #region helpers

        public static char Chr(int i)
        {
            return (char)i;
        }

        /// <summary>
        /// Removes one leading slash, so "/a/b" becomes "a/b", while "a/b" passes through and null
        /// comes back as "".
        /// </summary>
        public static string StripLeftSlash(string text)
        {
            if ((text == null)) text = "";
            if (Strings.Left(text, 1) == "/")
            {
                text = Strings.Mid(text, 1);
            }
            return text;
        }

        /// <summary>
        /// This is an instance method, unlike the others. A null obj throws on ToString, because
        /// only DBNull is checked first.
        /// </summary>
        public bool IsDbnullOrEmpty(object obj)
        {
            if (obj == System.DBNull.Value || string.IsNullOrEmpty(obj.ToString()))
                return true;
            return false;
        }

        //Character to Ascii
        public static short Asc(string String)
        {
            // Returns the first byte of the string in Encoding.Default, so a multi-byte character
            // gives only its first byte and an empty string throws.
            return (short)System.Text.Encoding.Default.GetBytes(String)[0];
        }

        public static bool IsDBNull(object o)
        {
            if (o == DBNull.Value)
            {
                return true;
            }
            return false;
        }

        public static bool IsDBNullOrEmpty(object o)
        {
            if (o == DBNull.Value)
            {
                return true;
            }
            // A null o throws here, because only DBNull is tested before ToString is called.
            if (o.ToString() == "")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clamps instead of throwing: Left("abc", 5) returns "abc" and Left("abc", 2) returns
        /// "ab"; only a negative length throws.
        /// </summary>
        public static string Left(string text, int length)
        {
            if ((text == null)) text = "";
            if (length < 0)
            {
                throw new System.ArgumentOutOfRangeException();
            }
            if ((length == 0 || text.Length == 0))
            {
                return "";
            }
            if (text.Length <= length)
            {
                return text;
            }
            else
            {
                return text.Substring(0, length);
            }
        }

        public static string Right(string param, int length)
        {
            if ((param == null)) param = "";
            // No clamping is done: Right("abc", 2) gives "bc", but a length above the string
            // length makes the start negative and Substring throws.
            string result = param.Substring((param.Length - length), length);
            return result;
        }

        public static string Mid(string param, int startIndex, int length)
        {
            if ((param == null)) param = "";
            // startIndex is zero-based, so Mid("abc", 1, 1) is "b", not "a" as in VB.
            string result = param.Substring(startIndex, length);
            return result;
        }

        public static string Mid(string param, int startIndex)
        {
            if ((param == null)) param = "";
            string result = param.Substring(startIndex);
            return result;
        }

        //ToUppercase 
        public static string UCase(string param)
        {
            return param.ToUpper();
        }

        //ToLowercase
        public static string LCase(string param)
        {
            return param.ToLower();
        }

        //Trim
        public static string Trim(string param)
        {
            return param.Trim();
        }

        //Instring
        public static int InStr(string str, string searchfor)
        {
            if ((str == null)) str = "";
            // Returns a zero-based ordinal index, or -1 when the text is absent, rather than VB's
            // 1-based position with 0 for a miss.
            int result = str.IndexOf(searchfor, StringComparison.Ordinal);
            return result;
        }

        //Instring from the end
        public static int InStrRev(string str, string searchfor)
        {
            if ((str == null)) str = "";
            int result = str.LastIndexOf(searchfor, StringComparison.Ordinal);
            return result;
        }

        //Replacestring
        public static string Replace(string str, string search, string replaceby)
        {
            if ((str == null)) str = "";
            // Replaces every occurrence, matching case-sensitively.
            return str.Replace(search, replaceby);
        }

        //Replacestring from a start position
        public static string Replace(string str, string search, string replaceby, int start)
        {
            if ((str == null)) str = "";
            // The first start characters are kept unchanged, so Replace("aXaX", "X", "Y", 2) keeps
            // "aX" and returns "aXaY"; a start past the end throws.
            string beginning = Strings.Mid(str, 0, start);
            str = Strings.Mid(str, start);
            return beginning + str.Replace(search, replaceby);
        }


        public static string ReplaceFirst(string text, string search, string replace)
        {
            if ((text == null)) text = "";
            int pos = text.IndexOf(search, StringComparison.Ordinal);
            if (pos < 0)
            {
                return text;
            }
            // Only the first ordinal match is replaced, so ReplaceFirst("a-b-c", "-", "+") gives
            // "a+b-c". An empty search matches at 0, which puts replace at the front.
            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }

        public static string ReplaceFirst(string text, string search, string replace, StringComparison r)
        {
            if ((text == null)) text = "";
            // Works like the overload above but uses the caller's comparison, such as
            // OrdinalIgnoreCase for matching that ignores case.
            int pos = text.IndexOf(search,r);
            if (pos < 0)
            {
                return text;
            }
            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }
        #endregion
    }
}
