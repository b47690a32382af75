/// <summary>
/// Reads and writes values in one INI file in the application's base directory through the Windows
/// private-profile functions. Both methods pass every string by reference as VBByRefStr, so the
/// native Unicode calls get writable buffers. ReadValue then turns the returned character count
/// into its result.
/// </summary>
public sealed class IniFile {
    [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "GetPrivateProfileStringW", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
    private static extern int GetPrivateProfileString([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string section, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string key, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string defaultValue, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string returnedValue, int size, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string fileName);

    [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "WritePrivateProfileStringW", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
    private static extern long WritePrivateProfileString([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string section, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string key, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string value, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string fileName);

    /// <summary>
    /// This field is public and static, so every call uses whatever path is set here. It starts as
    /// the base directory joined with a fixed file name.
    /// </summary>
    public static string iniFilePath = string.Concat(System.AppDomain.CurrentDomain.BaseDirectory, StringTable.Get(-514703192));

    public IniFile() {
    }

    public static string ReadValue(string section, string key) {
        string result = string.Empty;
        // The 255 spaces are the buffer the native call fills, and their count is the capacity
        // passed in. A longer stored value comes back cut to 254 characters.
        string buffer = new string(' ', 255);
        string defaultValue = string.Empty;
        int length = GetPrivateProfileString(ref section, ref key, ref defaultValue, ref buffer, buffer.Length, ref iniFilePath);
        // A missing key yields the empty default and a count of 0, so the result stays empty;
        // otherwise only the first length characters are kept.
        if (length > 0) {
            result = buffer.Substring(0, length);
        }
        return result;
    }

    public static void WriteValue(string section, string key, string value) {
        // Writes go straight to the file named by iniFilePath, and the native return value is
        // discarded.
        WritePrivateProfileString(ref section, ref key, ref value, ref iniFilePath);
    }
}
