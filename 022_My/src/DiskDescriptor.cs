using System.IO;

/// <summary>
/// A virtual disk descriptor file (text): its extent lines name the data file, e.g.
/// RW 16777216 VMFS "vm-flat.vmdk".
/// </summary>
public sealed class DiskDescriptor
{
    private readonly string path;

    public DiskDescriptor(string path)
    {
        this.path = path;
    }

    /// <summary>The file named by the first extent line, or an empty string when there is none.</summary>
    public string GetDataFileName()
    {
        foreach (string line in File.ReadAllLines(path))
        {
            string text = line.Trim();
            if ((text.StartsWith("RW ") || text.StartsWith("RDONLY ") || text.StartsWith("NOACCESS ")) && text.IndexOf('"') >= 0)
            {
                int start = text.IndexOf('"') + 1;
                return text.Substring(start, text.LastIndexOf('"') - start);
            }
        }
        return string.Empty;
    }
}
