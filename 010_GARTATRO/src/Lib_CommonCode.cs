/*
 * Shared helpers for the web pages: text translation backed by a per-session table, access to the
 * per-session user object, credential checks against the local machine or a Windows domain, string
 * escaping, and mapping of VMware Tools status codes to labels. Translation relies on session
 * state prepared beforehand. A Hashtable must already be stored under Session["Translations"].
 * Init fills it from the tab-separated lang.txt, and Do reads it and adds any text it has not
 * seen. Do also reads the current user's Lang, so User.Create must have run earlier in the
 * session, and it calls ToString on the AddLanguage and TextToXX application values, which must
 * therefore be set.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.IO;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using System.DirectoryServices.AccountManagement;
using System.Security.Cryptography;
using System.Data.SqlTypes;

namespace GARTATRO
{
    public static class Tr
    {

        /// <summary>
        /// One entry of the translation table. Trans is indexed by the numeric Language value, so
        /// slot 1 holds the English text; slot 0 is never filled by Init or Do.
        /// </summary>
        public class Translation
        {
            public string Key;
            public string[] Trans = new string[20];
        }


        public enum Language
        {
            En = 1,
            De = 2,
            Fr = 3,
            Nl = 4,
            Lang5 = 5,
            Lang6 = 6,
            Lang7 = 7,
            Lang8 = 8,
            Lang9 = 9,
            Lang10 = 10,
            Lang11 = 11,
            Lang12 = 12,
            Lang13 = 13,
            Lang14 = 14,
            Lang15 = 15,
            Lang16 = 16,
            Lang17 = 17,
            Lang18 = 18,
            Lang19 = 19,
            Lang20 = 20,
        }

        /// <summary>
        /// Returns the text in the current user's language, with %1, %2 and so on replaced by the
        /// parameters in order. When no translation is stored, it falls back to the cleaned input.
        /// For example, for an English user whose entry holds "Found %1 assets" in slot 1,
        /// Do("Found %1 assets", 5) yields "Found 5 assets".
        /// </summary>
        public static string Do(string text, params object[] parameterValues)
        {
            System.Web.HttpContext oContext;
            oContext = (System.Web.HttpContext)System.Web.HttpContext.Current;
            GARTATRO.Tr.Language oLanguage = (GARTATRO.Tr.Language)User.Current().Lang;

            string TrOut;
            int i;
            string key;

            // Clear text
            text = (string)Trim(text);
            // The cleaned text doubles as the table key, so inputs that differ only in tabs or
            // line breaks share one entry.
            key = text;


            // Unknown text is registered in the session table with the input itself in the English
            // slot, so later calls in this session find it.
            if (!((Hashtable)HttpContext.Current.Session["Translations"]).ContainsKey(text))
            {
                ((Hashtable)HttpContext.Current.Session["Translations"])[key] = new GARTATRO.Tr.Translation() { Key=text};
                ((Tr.Translation)((Hashtable)HttpContext.Current.Session["Translations"])[key]).Trans[1] = text;

                // When AddLanguage is "1", the new key is also appended to lang.txt as the key,
                // the English text and empty tab-separated fields for the other languages, so a
                // later Init call loads it.
                if ( oContext.Application["AddLanguage"].ToString() == "1")
                {
                    using(StreamWriter sw=new StreamWriter(oContext.Server.MapPath("~/lang/")+"/lang.txt",true))
                    {
                        sw.WriteLine(key + "\t" + text + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t");
                    }
                }
            }




            // The enum value picks the slot directly. A slot that was never filled yields null,
            // which the empty check below replaces with the text.
            TrOut = ((Tr.Translation)((Hashtable)HttpContext.Current.Session["Translations"])[key]).Trans[Convert.ToInt32(oLanguage)];


            // Parameter i goes to placeholder %(i+1), so the first argument replaces %1.
            for (i = 0; i < parameterValues.Length; i++)
            {
                int c = i+1;
                TrOut = Strings.Replace(TrOut, "%" + c, parameterValues[i].ToString());
            }

            if (string.IsNullOrEmpty(TrOut))
            {
                TrOut = text;
            }

            // With TextToXX set to "1", every call returns a fixed marker, but only after the
            // table has already been updated.
            if (oContext.Application["TextToXX"].ToString()=="1")
            {
                return "XXXXXXXXXX";
            }

            return TrOut;
        }

        /// <summary>
        /// Loads lang.txt into the session table. Each line is split on tabs: field 0 is the key,
        /// and fields 1 to 19 fill the matching Trans slots. A later line with the same key
        /// replaces the earlier entry, and a line with fewer fields leaves the remaining slots
        /// null. The Hashtable must already be in the session.
        /// </summary>
        public static void Init()
        {

            string[] line;
            int i;

            HttpContext oContext;
            oContext = (System.Web.HttpContext)System.Web.HttpContext.Current;


            using (StreamReader rd = new StreamReader(oContext.Server.MapPath("~/lang/") + "/lang.txt"))
            {
                string l;
                while ((l = rd.ReadLine()) != null)
                {
                    line = l.Split(new char[] { '\t' });

                    ((Hashtable)HttpContext.Current.Session["Translations"])[line[0]] = new GARTATRO.Tr.Translation();
                    ((Tr.Translation)((Hashtable)HttpContext.Current.Session["Translations"])[line[0]]).Key = line[0];
                    //Set the translation strings in the session.
                    for (i = 1; i < line.Length && i < 20; i++)
                    {
                        ((Tr.Translation)((Hashtable)HttpContext.Current.Session["Translations"])[line[0]]).Trans[i] = line[i];
                    }
                }
                rd.Close();
            }
        }


        /// <summary>
        /// Removes tabs, carriage returns and line feeds anywhere in the string, not only at the
        /// ends. Since lang.txt uses tabs between fields and one line per entry, a key that kept
        /// them would not read back as one key.
        /// </summary>
        private static string Trim(string b)
        {

            b = b.Replace("\t", "");
            b = b.Replace("\r", "");
            b = b.Replace("\n", "");

            return b;
        }
    }

    public static class User
    {

        /// <summary>
        /// Returns null when Create has not yet run for this session.
        /// </summary>
        public static WebUser Current()
        {
            return (GARTATRO.WebUser)HttpContext.Current.Session["Webuser"];
        }

        public static void Create()
        {
            
            // Creates the user only when none exists, so repeated calls keep the same object and
            // its state.
            if (HttpContext.Current.Session["Webuser"] == null)
            {
                HttpContext.Current.Session["Webuser"] = new WebUser();
            }
        }
    }


    public static class UserValidator
    {

        public enum CredentialStatus
        {
            CannotValidate = 1,
            LoginOK = 2,
            LoginFailure = 3,
        }

        /// <summary>
        /// Checks a login against Windows accounts and returns LoginOK or LoginFailure only when a
        /// context check actually ran. It returns CannotValidate in any of these cases: the machine
        /// forces guest logins, the login starts with ".\", the login contains "@" on a domain
        /// member, the machine is not in a domain, or an exception is thrown. fullusername receives
        /// the normalized name, for example the login itself for "CORP\name", or the machine's
        /// NetBIOS domain plus the bare name for a login without a domain.
        /// </summary>
        public static CredentialStatus ValidateCredentials(string login, string password, ref string fullusername)
        {
            string domain;
            string username;
            PrincipalContext principalContext;
            bool valid = false;

            try
            {
                // A value of "1" under the LSA key makes every check end as CannotValidate. The
                // third argument, "0", is returned when the value is absent.
                string forceGuest = Registry.GetValue("HKEY_LOCAL_MACHINE\\System\\CurrentControlSet\\control\\LSA", "forceguest", "0").ToString();
                if (forceGuest == "1")
                {
                    fullusername = login;
                    return CredentialStatus.CannotValidate;
                }

                if (login.StartsWith(".\\"))
                {
                    fullusername = login;
                    return CredentialStatus.CannotValidate;
                }

                // Splitting on the backslash separates "DOMAIN\name"; with no backslash, parts
                // holds only the login.
                string[] parts = login.Split(new char[] { '\\' });
                domain = parts[0];

                if (parts.Length > 1)
                {
                    fullusername = login;
                    username = parts[1];
                    if (domain == ".")
                    {
                        principalContext = new PrincipalContext(ContextType.Machine);
                        valid = principalContext.ValidateCredentials(username, password, ContextOptions.Negotiate);
                        if (valid)
                        {
                            fullusername = ".\\" + username;
                        }
                    }
                    else
                    {
                        // Any prefix other than "." is treated as a domain name and checked
                        // against that domain.
                        principalContext = new PrincipalContext(ContextType.Domain, domain);
                        valid = principalContext.ValidateCredentials(username, password);
                        if (valid)
                        {
                            fullusername = domain + "\\" + username;
                        }
                    }
                }
                else if (NetUtil.IsInDomain())
                {
                    username = login;
                    domain = NetUtil.GetMachineNetBiosDomain();

                    // Only names without "@" are checked against the machine's domain. A name with
                    // "@" keeps valid false and ends as CannotValidate below.
                    if (login.Split(new char[] { '@' }).Length < 2)
                    {
                        principalContext = new PrincipalContext(ContextType.Domain, domain);
                        valid = principalContext.ValidateCredentials(username, password);
                    }

                    if (login.Split(new char[] { '@' }).Length < 2)
                    {
                        fullusername = domain + "\\" + username;
                    }
                    else
                    {
                        fullusername = username;
                    }

                    if (!valid)
                    {
                        string[] upnParts = login.Split(new char[] { '@' });
                        if (upnParts.Length > 1)
                        {
                            fullusername = login;
                            return CredentialStatus.CannotValidate;
                        }
                    }
                }
                else
                {
                    // Off a domain nothing is checked, and a bare name is given the ".\" prefix
                    // before CannotValidate is returned.
                    if (login.Split(new char[] { '@' }).Length < 2 && login.Split(new char[] { '\\' }).Length < 2)
                    {
                        fullusername = ".\\" + login;
                    }
                    else
                    {
                        fullusername = login;
                    }
                    return CredentialStatus.CannotValidate;
                }
            }
            catch (Exception)
            {
                return CredentialStatus.CannotValidate;
            }

            // Reaching here, LoginFailure means a context check ran and rejected the credentials.
            if (valid)
            {
                return CredentialStatus.LoginOK;
            }
            return CredentialStatus.LoginFailure;
        }
    }


    public static class Utils
    {

        public static string Encode(string input)
        {
            string tstr;
            // Backslashes are doubled before quotes are escaped; the reverse order would double
            // the backslash just added before each quote. For example, a"b\ becomes a\"b\\.
            tstr = input.Replace("\\", "\\\\");
            tstr = tstr.Replace("\"", "\\\"");
            return tstr;
        }

        public static string HtmlEncode(string input)
        {
            string tstr;
            // Only double quotes are prefixed with a backslash; every other character passes
            // through unchanged.
            tstr = input.Replace("\"", "\\\"");
            return tstr;
        }

    }

    public static class VmwareTools
    {

        /// <summary>
        /// Input is trimmed before matching, so " 3 " gives "OK". Null, empty or any unlisted value
        /// gives "Unknown".
        /// </summary>
        public static string ToolsStatus(string value)
        {

            if (value == null)
            {
                value = "";
            }


            switch (value.ToLower().Trim())
            {

                case "1":
                    {
                        return "Not Installed";
                    }
                case "2":
                    {
                        return "Not Running";
                    }
                case "3":
                    {
                        return "OK";
                    }
                case "4":
                    {
                        return "Old Version";
                    }
            }

            return "Unknown";

        }

        /// <summary>
        /// Same matching as ToolsStatus, with three known codes.
        /// </summary>
        public static string ToolsRunningStatus(string value)
        {
            if (value == null)
            {
                value = "";
            }

            switch (value.ToLower().Trim())
            {

                case "1":
                    {
                        return "Executing scripts";
                    }
                case "2":
                    {
                        return "Not Running";
                    }
                case "3":
                    {
                        return "Running";
                    }

            }
            return "Unknown";
        }

        /// <summary>
        /// Same matching as ToolsStatus, with four known codes.
        /// </summary>
        public static string ToolsVersionStatus(string value)
        {
            if (value == null)
            {
                value = "";
            }

            switch (value.ToLower().Trim())
            {
                case "1":
                    {
                        return "Current";
                    }
                case "2":
                    {
                        return "Out of date";
                    }
                case "3":
                    {
                        return "Not installed";
                    }
                case "4":
                    {
                        return "Unmanaged";
                    }

            }

            return "Unknown";

        }

    }
}
