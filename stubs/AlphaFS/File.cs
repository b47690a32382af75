// Stand-in for AlphaFS's Alphaleonis.Win32.Filesystem.File, FileMode and FileAccess: only the
// members 021_Uranium calls, opening files through System.IO.
namespace Alphaleonis.Win32.Filesystem
{
  public enum FileMode
  {
    CreateNew = 1,
    Create = 2,
    Open = 3,
    OpenOrCreate = 4,
    Truncate = 5,
    Append = 6,
  }

  public enum FileAccess
  {
    Read = 1,
    Write = 2,
    ReadWrite = 3,
  }

  public static class File
  {
    public static System.IO.FileStream Open(string path, FileMode mode)
    {
      return System.IO.File.Open(path, (System.IO.FileMode) mode);
    }

    public static System.IO.FileStream Open(string path, FileMode mode, FileAccess access)
    {
      return System.IO.File.Open(path, (System.IO.FileMode) mode, (System.IO.FileAccess) access);
    }
  }
}
