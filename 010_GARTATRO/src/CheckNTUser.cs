using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Web;
using System.Security.Cryptography;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ComponentModel;

using System.Data.OleDb;
using System.Data.SqlClient;

using System.Drawing;


#pragma warning disable 0168

namespace GARTATRO
{
    public partial class CheckNTUser
    {

        //The definition from WinBase.h
        public enum LogonType
        {
            LOGON32_PROVIDER_DEFAULT = 0,
            //This logon type is intended for users who will be interactively using the computer, such as a user being logged on  
            //by a terminal server, remote shell, or similar process.
            //This logon type has the additional expense of caching logon information for disconnected operations;
            //therefore, it is inappropriate for some client/server applications,
            //such as a mail server.
            LOGON32_LOGON_INTERACTIVE = 2,
            LOGON32_LOGON_NETWORK = 3,
            LOGON32_LOGON_BATCH = 4,
            LOGON32_LOGON_SERVICE = 5,
            LOGON32_LOGON_UNLOCK = 7,
            LOGON32_LOGON_NETWORK_CLEARTEXT = 8,
            LOGON32_LOGON_NEW_CREDENTIALS = 9
        }
        public enum UserLevel
        {
            Unknown = -1,
            DomainAdmin = 0,
            LocalAdmin = 1,
            Normal = 2,
            Error = 3,
            BlankPass = 4,
            RequestFailed = 5,
            NotInDomain = 6,
            BadPass = 7
        }

        /// <summary>
        /// Only the count and the first entry are marshalled through this struct. The rest of the
        /// array is read by hand from the raw buffer.
        /// </summary>
        public struct TOKEN_GROUPS
        {
            public UInt32 GroupCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public SID_AND_ATTRIBUTES[] Groups;
        }

        //Define the TOKEN_USER
        public struct TOKEN_USER
        {
            public SID_AND_ATTRIBUTES User;
        }

        //Define the  SidIdentifierAuthority
        public struct SidIdentifierAuthority
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6, ArraySubType = UnmanagedType.I1)]
            public byte[] Value;
        }
        public struct SID_AND_ATTRIBUTES
        {
            public IntPtr Sid;
            public UInt32 Attributes;
        }

        //Define the LogonUser function
        [DllImport("ADVAPI32.dll", SetLastError = true)]
        static extern bool LogonUserW([MarshalAs(UnmanagedType.LPWStr)] string pszUsername, [MarshalAs(UnmanagedType.LPWStr)] string pszDomain, [MarshalAs(UnmanagedType.LPWStr)] string pszPassword, UInt32 dwLogonType, UInt32 dwLogonProvider, out IntPtr phToken);
        [DllImport("Kernel32.dll")]
        static extern int GetLastError();
        //Define the GetTokenInformation function 
        enum TOKEN_INFORMATION_CLASS
        {
            TokenGroups = 2
        }
        [DllImport("ADVAPI32.DLL")]
        static extern bool GetTokenInformation(IntPtr TokenHandle, TOKEN_INFORMATION_CLASS
           TokenInformationClass, IntPtr TokenInformation, IntPtr TokenInformationLength, out IntPtr ReturnLength);

        //Define the AllocateAndInitializeSid function
        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool AllocateAndInitializeSid(
           ref SidIdentifierAuthority pIdentifierAuthority, byte nSubAuthorityCount,
           UInt32 dwSubAuthority0, UInt32 dwSubAuthority1, UInt32 dwSubAuthority2,
           UInt32 dwSubAuthority3, UInt32 dwSubAuthority4, UInt32 dwSubAuthority5,
           UInt32 dwSubAuthority6, UInt32 dwSubAuthority7, out IntPtr pSid);
        //Define the FreeSid function
        [DllImport("advapi32.dll", SetLastError = true)]
        static extern void FreeSid(IntPtr pSid);
        //Define the EqualSid function
        [DllImport("advapi32.dll")]
        static extern bool EqualSid(IntPtr pSid1, IntPtr pSid2);
        //Define the ConvertSidToStringSid function
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool ConvertSidToStringSid(IntPtr sid, out IntPtr stringSid);
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool CloseHandle(IntPtr handle);





        public static GARTATRO.WS.Exclude.JsReturnObject Check(
             String username, String password, String domain, String thisdom)
        {
            UserLevel userLevel = UserLevel.Unknown;
            IntPtr ptrInfo = IntPtr.Zero;
            IntPtr tokenHandle = IntPtr.Zero;
            long i;
            IntPtr pstr = IntPtr.Zero;
            IntPtr adminsGroup = IntPtr.Zero;
            tokenHandle = IntPtr.Zero;
            GARTATRO.WS.Exclude.JsReturnObject j = new GARTATRO.WS.Exclude.JsReturnObject();
            string emsg2 = "";

            // An empty domain becomes ".", which means the local account database.
            if (domain == "")
            {
                domain = ".";
            }

            // Try and log in to the Domain/Machine with specified user/pass     
            try
            {
                IntPtr ReturnLength = IntPtr.Zero;
                SidIdentifierAuthority NTAuthority = new SidIdentifierAuthority();
                NTAuthority.Value = new byte[] { 0, 0, 0, 0, 0, 5 };


                // A network logon only checks the credentials and gives a token. No profile is
                // loaded.
                if (LogonUserW(username, domain, password, (uint)LogonType.LOGON32_LOGON_NETWORK, (uint)LogonType.LOGON32_PROVIDER_DEFAULT, out tokenHandle))
                {
                    userLevel = UserLevel.Normal;
                    bool success = true;
                    // The logon can succeed with an empty password, but the result is still
                    // reported as BlankPass and the group lookup is skipped.
                    if (password == "")
                    {
                        userLevel = UserLevel.BlankPass;
                        success = false;
                    }
                    else
                    {
                        // This first call passes no buffer, so it only asks for the needed size,
                        // which is written into ReturnLength.
                        if (!GetTokenInformation(tokenHandle, TOKEN_INFORMATION_CLASS.TokenGroups, IntPtr.Zero, ReturnLength, out ReturnLength))
                        {
                            int t = GetLastError();
                            if (t != 122) // insufficient buffer area
                                success = false;
                        }
                        // Allocate Buffer 
                        ptrInfo = Marshal.AllocHGlobal(ReturnLength);
                    }
                    //Pass the token heandle to the GetTokenInformation function and get the buffer ptrInfo
                    bool rl = GetTokenInformation(tokenHandle, TOKEN_INFORMATION_CLASS.TokenGroups, ptrInfo, ReturnLength, out ReturnLength);
                    // success only turns false for a blank password or a sizing error other than
                    // 122. Either way userLevel stays at the value set above.
                    if (success)
                    {
                        if (rl)
                        {
                            //Creat the structure from the ptrInfo buffer
                            CheckNTUser.TOKEN_GROUPS a = (CheckNTUser.TOKEN_GROUPS)Marshal.PtrToStructure(ptrInfo, typeof(CheckNTUser.TOKEN_GROUPS));
                            bool domainAdmin = false;
                            bool groupAdmin = false;
                            //Create an admins group SID
                            AllocateAndInitializeSid(ref NTAuthority, 2, 32, 544, 0, 0, 0, 0, 0, 0, out adminsGroup);

                            // If a group entry cannot be read, the level becomes Unknown, but
                            // flags already set below still raise it to an admin level.
                            try
                            {
                                // This is the size of one array entry, which is also the step
                                // between groups.
                                int x = Marshal.SizeOf(typeof(SID_AND_ATTRIBUTES));
                                for (i = 0; i < a.GroupCount; i++)
                                {
                                    pstr = IntPtr.Zero;
                                    // Groups start one pointer size into the buffer because
                                    // GroupCount is padded to pointer alignment. On 64-bit each
                                    // entry is 16 bytes, so group 2 is read at offset 8 + 2 * 16 =
                                    // 40.
                                    SID_AND_ATTRIBUTES s1 = (SID_AND_ATTRIBUTES)Marshal.PtrToStructure(new IntPtr(ptrInfo.ToInt64() + i * x +
                                      IntPtr.Size), typeof(SID_AND_ATTRIBUTES));
                                    //Convert the SID to a string
                                    ConvertSidToStringSid(s1.Sid, out pstr);
                                    // A null string means the conversion failed. That group is
                                    // skipped.
                                    string tst = Marshal.PtrToStringAuto(pstr);
                                    if (tst != null)
                                    {
                                        if (EqualSid(adminsGroup, s1.Sid))
                                        {
                                            groupAdmin = true;
                                        }
                                        // A short string cannot be a domain group SID, so only
                                        // longer ones are tested for the "-512" ending. That is
                                        // the relative ID this code maps to DomainAdmin.
                                        if (tst.Length > 15)
                                        {
                                            if (tst.Substring(tst.Length - 4) == "-512")
                                            {
                                                domainAdmin = true;
                                            }
                                        }
                                    }
                                    // The string that ConvertSidToStringSid gave back is released
                                    // here on every pass, so nothing builds up across the loop.
                                    if (pstr != IntPtr.Zero)
                                    {
                                        FreeSid(pstr);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // The message is sent back to the caller in AddedRows.
                                userLevel = UserLevel.Unknown;
                                emsg2 = ex.Message;
                            }
                            if (groupAdmin == true)
                            {
                                userLevel = UserLevel.LocalAdmin;
                            }
                            // This is checked after the local admin test, so a user in both groups
                            // is reported as DomainAdmin.
                            if (domainAdmin == true)
                            {
                                userLevel = UserLevel.DomainAdmin;
                            }
                        }
                    }
                }
                else
                {
                    // GetLastWin32Error is used because LogonUserW is declared with SetLastError.
                    // It gives the code from that call itself.
                    int err = Marshal.GetLastWin32Error();
                    emsg2 = err.ToString() + " : " + (new System.ComponentModel.Win32Exception(err)).Message;
                    // 1326 is the usual bad user name or password failure. It only counts as
                    // BadPass for the local machine or this domain. For any other domain it falls
                    // through to the NotInDomain branch.
                    if (err == 1326 && (domain == "" || domain == "." || thisdom == domain))
                    {
                        userLevel = UserLevel.BadPass;
                    }
                    else if (err == 1327) // 1327 = "Account restrictions are preventing this user from signing in. For example: blank passwords aren't allowed, sign-in times are limited, or a policy restriction has been enforced."
                    {
                        userLevel = UserLevel.BlankPass;
                    } else if( err == 1385 ) {  // 1385 = "Logon failure: the user has not been granted the requested logon type at this computer"
                        userLevel = UserLevel.RequestFailed;

                    }
                    else if (domain != "" && domain != "." && thisdom != domain )
                    {
                        userLevel = UserLevel.NotInDomain;
                    }
                    else
                    {
                        userLevel = UserLevel.Error;
                    }
                }
            }
            catch (Exception)
            {
                // Any managed failure outside the group loop gives Unknown, and emsg2 keeps
                // whatever it held.
                userLevel = UserLevel.Unknown;
            }
            //Free the buffer
            if (tokenHandle != IntPtr.Zero)
                CloseHandle(tokenHandle);

            // The cleanup runs on every path and checks each handle for zero. This keeps it
            // correct when an earlier step never ran.
            if (adminsGroup != IntPtr.Zero)
                FreeSid(adminsGroup);
            if (ptrInfo != IntPtr.Zero)
                Marshal.FreeHGlobal(ptrInfo);
            // The caller gets the numeric UserLevel as text. For example, LocalAdmin is sent as
            // "1" and Unknown as "-1".
            j.Emsg = ((int)userLevel).ToString();
            // One row is always added, even when emsg2 is empty.
            j.AddedRows.Add(new string[] { emsg2 });
            return j;
        }

        public static bool Is64Bit()
        {
            // The pointer size shows whether the process runs as 64-bit.
            if (IntPtr.Size == 8)
                return true;
            else return false;
        }

    }
}
