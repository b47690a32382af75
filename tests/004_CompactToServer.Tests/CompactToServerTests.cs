using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CompactToServer;
using Mono.Data.Sqlite;
using Xunit;

public class CompactToServerTests
{
    // The program's folder as it finds it (the test host gives it without a trailing "/").
    private static readonly string dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).FullName;

    private static T Field<T>(object form, string name)
    {
        return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    private static void Config(string connectionString, string provider)
    {
        File.WriteAllText(dir + "RalvorixService.exe.config",
            "<configuration><connectionStrings>\n<add name=\"ralvorix\" connectionString=\"" + connectionString +
            "\"\n providerName=\"" + provider + "\" />\n</connectionStrings></configuration>");
    }

    [Fact]
    public void FindsTheCurrentDatabaseAndShowsItsSchemaVersion()
    {
        // The program looks for SQLData\lansweeperdb.sdf beside its own folder.
        string sdf = Path.Combine(Directory.GetParent(Directory.GetParent(dir).FullName).FullName, "SQLData", "lansweeperdb.sdf");
        Directory.CreateDirectory(Path.GetDirectoryName(sdf));
        File.Delete(sdf);
        using (var conn = new SqliteConnection("Data Source=" + sdf))
        {
            conn.Open();
            new SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ralvorix.sql")) + "INSERT INTO TsysConfig (Schemaversion, MassEditInfo) VALUES (20, NULL);", conn).ExecuteNonQuery();
        }
        Config(@"Data Source=|DataDirectory|\lansweeperdb.sdf;", "System.Data.SqlServerCe.4.0");

        using (Form1 form = new Form1())
        {
            Assert.Equal("Schema version: 20", Field<Label>(form, "lblSchema1").Text);
        }
    }

    [Fact]
    public void ServerConfigFillsTheServerBoxAndStopsWhereTheServerIsCalled()
    {
        // Nothing listens on this port: the schema read fails and the form still opens.
        Config("Data Source=127.0.0.1,9111;Initial Catalog=ralvorixdb;User ID=sa;Password=x;Connect Timeout=2;", "System.Data.SqlClient");

        using (Form1 form = new Form1())
        {
            Assert.Equal("127.0.0.1,9111", Field<TextBox>(form, "txtServer").Text);
            Assert.Equal("", Field<Label>(form, "lblSchema2").Text);
        }
    }

    [Fact]
    public void SelectServerBuildsTheConnectionString()
    {
        TextBox server = new TextBox { Text = "old" };
        string current = "Data Source=old;Initial Catalog=ralvorixdb;User ID=sa;Password=x";
        using (SelectServer dialog = new SelectServer(server, ref current))
        {
            Field<TextBox>(dialog, "txtServerName").Text = "127.0.0.1,9111";
            Field<TextBox>(dialog, "txtPassword").Text = "secret";
            dialog.GetType().GetMethod("btnOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });

            Assert.Equal("Data Source=127.0.0.1,9111;Initial Catalog=ralvorixdb;Integrated Security=False;User ID=sa;Password=secret", dialog.connectionstring);
            Assert.Equal("127.0.0.1,9111", server.Text);
        }
    }
}
