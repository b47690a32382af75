using System;
using System.IO;
using Xunit;

public class OfflineTests
{
    [Fact]
    public void Main_StopsAtTheStartUpGate()
    {
        File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "-514702670", "kept");
        Assert.Throws<MissingMethodException>(() => Program.Main(new[] { "-514702820", "127.0.0.1" }));
        // Nothing after the gate ran: the files Execute deletes first are still there.
        Assert.True(File.Exists(AppDomain.CurrentDomain.BaseDirectory + "-514702670"));
    }

    [Fact]
    public void StringEncryptor_RoundTrip()
    {
        string cipher = StringEncryptor.Encrypt("secret text", "pw");
        Assert.NotEqual("secret text", cipher);
        Assert.Equal("secret text", StringEncryptor.Decrypt(cipher, "pw"));
    }

    [Fact]
    public void ConfigStore_SavesAndLoads()
    {
        string path = Path.GetTempFileName();
        ConfigStore store = new ConfigStore("jobs");
        store.AddRecord("primary", "secondary", true);
        // The markers AddEntryFromPath looks for are hidden strings, so a plain "[ds] vm/f" throws.
        Assert.Throws<ArgumentOutOfRangeException>(() => store.AddEntryFromPath("[ds1] vm/f.vmx", "v"));
        store.AddEntryFromPath("-514703208ds-514703216 vm-514701849f.vmx", "v");
        store.SaveXml(path);
        ConfigStore loaded = new ConfigStore();
        loaded.LoadXml(path);
        Assert.Equal("primary|secondary|jobs", loaded.GetPrimaryValue() + "|" + loaded.GetSecondaryValue() + "|" + loaded.GetEntryTableName());
        Assert.Equal(new[] { "514701849f.vmx" }, loaded.GetNamesWithPrefix(null));
        Assert.False(loaded.HasDefaultEntry());
        Assert.Equal("", loaded.FindEndingName());
    }

    [Fact]
    public void IniFile_WritesAndReadsSections()
    {
        File.Delete(IniFile.iniFilePath);
        IniFile.WriteValue("dc|1", "|vm", "a|b");
        IniFile.WriteValue("dc|1", "|vm", "c");
        IniFile.WriteValue("dc|2", "|vm", "d");
        Assert.Equal("c", IniFile.ReadValue("dc|1", "|vm"));
        Assert.Equal("d", IniFile.ReadValue("DC|2", "|VM"));
        Assert.Equal("", IniFile.ReadValue("dc|3", "|vm"));
    }
}
