using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Windows.Forms;
using DatabaseMaintenance;
using Mono.Data.Sqlite;
using Xunit;

public class DatabaseSqlCeTests
{
    private readonly string file = Path.Combine(Path.GetTempPath(), "dm-" + Guid.NewGuid().ToString("N") + ".sdf");
    private readonly DatabaseSqlCe db;

    public DatabaseSqlCeTests()
    {
        // The database file, made from the shipped schema with two event-log rows.
        using (var conn = new SqliteConnection("Data Source=" + file))
        {
            conn.Open();
            new SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ralvorix.sql")) +
                "INSERT INTO TsysConfig (Schemaversion, MassEditInfo) VALUES (20, NULL); INSERT INTO tblNtlogMessage VALUES (1, 'started'), (2, 'stopped');" +
                "INSERT INTO tblNtlog (AssetID, MessageID) VALUES (1, 1), (1, 2);", conn).ExecuteNonQuery();
        }
        db = new DatabaseSqlCe("Data Source=" + file + ";Max Database Size=4000;");
    }

    private object Scalar(string sql)
    {
        using (var conn = new SqlCeConnection("Data Source=" + file + ";"))
        {
            conn.Open();
            SqlCeCommand cmd = new SqlCeCommand(sql, conn);
            return sql.StartsWith("SELECT") ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
        }
    }

    [Fact]
    public void InfoShowsFileAndSize()
    {
        DatabaseInfo info = db.getInfo();
        Assert.Equal(file, info.connection);
        Assert.Equal(Math.Round(new FileInfo(file).Length / 1024d, 2) + " KB", info.size);
    }

    [Fact]
    public void VerifiesRepairsAndCompactsKeepingRows()
    {
        Assert.True(db.verify());
        db.repair();
        db.compact();
        Assert.True(db.verify());
        Assert.Equal(2, Scalar("SELECT COUNT(*) FROM tblNtlog"));
    }

    // A zeroed table page and a zeroed index page: Repair keeps the rows of the other pages and
    // rebuilds the index.
    [Fact]
    public void RepairRecoversTheReadableRowsOfADamagedFile()
    {
        Scalar("CREATE INDEX IX_Message ON tblNtlogMessage (Message)");
        Scalar("WITH RECURSIVE n(i) AS (SELECT 3 UNION ALL SELECT i + 1 FROM n WHERE i < 3000) INSERT INTO tblNtlogMessage SELECT i, 'message ' || i FROM n");
        int lost = 0;
        using (var conn = new SqliteConnection("Data Source=" + file))
        {
            conn.Open();
            using (var pages = new SqliteCommand("SELECT name, pageno, ncell FROM dbstat WHERE name IN ('tblNtlogMessage', 'IX_Message') AND path = '/005/'", conn).ExecuteReader())
            using (var stream = File.OpenWrite(file))
            {
                while (pages.Read())
                {
                    lost += pages.GetString(0) == "tblNtlogMessage" ? pages.GetInt32(2) : 0;
                    stream.Position = (pages.GetInt64(1) - 1) * 4096;
                    stream.Write(new byte[4096], 0, 4096);
                }
            }
        }
        Assert.False(db.verify());
        db.repair();
        Assert.True(db.verify());
        Assert.Equal(3000 - lost, Scalar("SELECT COUNT(*) FROM tblNtlogMessage"));
        Assert.Equal(3000 - lost, Scalar("SELECT COUNT(*) FROM tblNtlogMessage INDEXED BY IX_Message WHERE Message > ''"));
    }

    [Fact]
    public void ShrinkGivesBackFreedSpace()
    {
        Scalar("INSERT INTO tsysDBobjects VALUES ('big', '" + new string('x', 500000) + "')");
        Scalar("DELETE FROM tsysDBobjects");
        long before = new FileInfo(file).Length;
        db.shrink();
        Assert.True(new FileInfo(file).Length < before - 400000);
    }

    [Fact]
    public void BackupCopiesTheFile()
    {
        string copy = file + ".bak";
        db.backup(copy);
        Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(copy));
    }

    [Fact]
    public void TruncateLogsEmptiesBothTablesAndKeepsTheForeignKey()
    {
        db.truncateLogs();
        Assert.Equal(0, Scalar("SELECT COUNT(*) FROM tblNtlog"));
        Assert.Equal(0, Scalar("SELECT COUNT(*) FROM tblNtlogMessage"));
        Assert.Throws<SqlCeException>(() => Scalar("INSERT INTO tblNtlog (AssetID, MessageID) VALUES (1, 9)"));
    }

    [Fact]
    public void TruncateLogsRestoresAMissingForeignKey()
    {
        Scalar("ALTER TABLE [tblNtlog] DROP CONSTRAINT [FK_tblntlog_tblntlogmessage]");
        Assert.Throws<SqlCeException>(() => db.truncateLogs());
        Assert.Equal(2, Scalar("SELECT COUNT(*) FROM tblNtlogMessage"));
        Assert.Throws<SqlCeException>(() => Scalar("INSERT INTO tblNtlog (AssetID, MessageID) VALUES (1, 9)"));
    }

    // A missing .sdf: the window opens and logs each failed operation (needs an X display).
    [Fact]
    public void MissingSdfIsLoggedByTheWindow()
    {
        string missing = file + ".missing";
        using (var form = new MainForm(new DatabaseSqlCe("Data Source=" + missing + ";")))
        {
            form.Show();
            ((Button)form.Controls.Find("btnVerify", true)[0]).PerformClick();
            string log = form.Controls.Find("txtLog", true)[0].Text;
            Assert.Contains("Info failed: Could not find file", log);
            Assert.Contains("Verify failed: Unable to open the database file", log);
            Assert.False(File.Exists(missing));
        }
    }
}
