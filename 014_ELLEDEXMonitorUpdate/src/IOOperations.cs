/*
 * Static helpers over System.IO used by the updater: existence checks, read-only attribute
 * handling, whole-file UTF-8 read and write, path splitting on backslashes, folder create and
 * delete, and an MD5 digest of a file. Delete and DeleteFolder clear the read-only flag first,
 * through MakeReadWrite and MakeFolderContentReadWrite. Both Write overloads call Delete before
 * creating the file, so an existing read-only target can be replaced. Errors other than the
 * missing-file checks are rethrown to the caller.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace MonitorAgent.Framework.Utils
{
	public class IOOperations
	{
		public static bool FileExists(string FileName)
		{
			return File.Exists(FileName);
		}

		public static bool FileIsReadOnly(string FileName)
		{
			if (!FileExists(FileName))
				return true;	//all non-existing files are ReadOnly!!

			return (File.GetAttributes(FileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
		}

		/// <summary>
		/// A missing file is a no-op, not an error.
		/// </summary>
		public static void Delete(string FileName)
		{
			if (!File.Exists(FileName))
				return;

			try
			{
				/* we need to make it write in order to possibly be able to kedete it*/
				MakeReadWrite(FileName);
				File.Delete(FileName);
			}
			catch (Exception exc)
			{
				throw exc;
			}
		}

		/// <summary>
		/// Matches SearchPatern in the top level of Path only. Each match goes through Delete, so
		/// read-only files are removed too. The first failure stops the loop and leaves the later
		/// files in place.
		/// </summary>
		public static void DeleteFiles(string Path, string SearchPatern)
		{
			try
			{
				string[] files = Directory.GetFiles(Path, SearchPatern);
				foreach (string file in files)
				{
					Delete(file);
				}
			}
			catch (Exception exc)
			{
				throw exc;
			}
		}


		/// <summary>
		/// Sets only the read-only bit, and the OR keeps the other attributes. A missing file
		/// throws a plain Exception rather than FileNotFoundException.
		/// </summary>
		public static void MakeReadOnly(string FileName)
		{
			if (!File.Exists(FileName))
			{
				throw new Exception("File not found");
			}

			try
			{
				FileInfo fi = new FileInfo(FileName);
				fi.Attributes |= FileAttributes.ReadOnly;
			}
			catch (Exception exc)
			{
				throw exc;
			}
		}

		/// <summary>
		/// Clears only the read-only bit with AND-NOT, keeping the other attributes.
		/// </summary>
		public static void MakeReadWrite(string FileName)
		{
			if (!File.Exists(FileName))
			{
				throw new Exception("File not found");
			}

			try
			{
				FileInfo fi = new FileInfo(FileName);
				fi.Attributes &= ~FileAttributes.ReadOnly;
			}
			catch (Exception exc)
			{
				throw exc;
			}
		}


		/// <summary>
		/// Sizes the buffer from the file length and decodes the bytes as UTF-8. A missing file
		/// throws before anything is opened.
		/// </summary>
		public static string Read(string FileName)
		{
			string FileContent = "";

			if (!File.Exists(FileName))
			{
				throw new Exception("File not found");
			}

			try
			{
				FileStream fs = File.OpenRead(FileName);
				if (fs == null)
				{
					throw new Exception("Error opening file");
				}

				byte[] bts = new byte[fs.Length];
				fs.Read(bts, 0, Convert.ToInt32(fs.Length));
				fs.Close();

				UTF8Encoding enc = new UTF8Encoding();
				FileContent = enc.GetString(bts);
			}
			catch (Exception exc)
			{
				throw exc;
			}
			return FileContent;
		}

		/// <summary>
		/// Replaces the whole file. Delete removes the old copy even if it is read-only, then
		/// File.Create writes the UTF-8 bytes of FileContent with no byte-order mark.
		/// </summary>
		public static void Write(string FileName, string FileContent)
		{
			/* first we make sure it is read/write*/
			Delete(FileName);

			try
			{
				FileStream fs = File.Create(FileName);
				if (fs == null)
				{
					throw new Exception("Error creating file");
				}

				UTF8Encoding enc = new UTF8Encoding();
				byte[] bts = enc.GetBytes(FileContent);
				fs.Write(bts, 0, bts.Length);

				fs.Close();
			}
			catch (Exception exc)
			{
				throw exc;
			}
		}

		/// <summary>
		/// StreamWriter.Write(object) stores the text returned by Writer.ToString(), encoded as
		/// UTF-8 without a byte-order mark.
		/// </summary>
		public static void Write(string FileName, TextWriter Writer)
		{
			/* first we make sure it is read/write*/
			Delete(FileName);

			FileStream fs = null;
			try
			{

				if (fs != null)
				{
					fs.Close();
				}

				fs = new FileStream(FileName, FileMode.Create, FileAccess.Write);
				StreamWriter w = new StreamWriter(fs, new UTF8Encoding());
				w.Write(Writer);
				w.Flush();
				fs.Close();
			}
			catch (Exception exc)
			{
				if (fs != null)
				{
					fs.Close();
				}
				throw exc;
			}

		}


		/// <summary>
		/// Appends a backslash when it is missing: "C:\temp" becomes "C:\temp\". An already
		/// terminated path is returned unchanged, and an empty string stays empty.
		/// </summary>
		public static string CorrectPath(string Path)
		{
			if (Path.Length == 0)
				return Path;

			if (Path.Substring(Path.Length - 1, 1) != "\\")
				return Path + "\\";
			else
				return Path;
		}

		/// <summary>
		/// Cuts at the last backslash and keeps it, so "C:\dir\a.txt" gives "C:\dir\". A name with
		/// no backslash yields an empty string.
		/// </summary>
		public static string ExtractPath(string FileNameAndPath)
		{
			if (FileNameAndPath.Length == 0)
			{
				return FileNameAndPath;
			}

			if (FileNameAndPath.IndexOf("\\") < 0)
			{
				return "";
			}

			int idx = FileNameAndPath.LastIndexOf("\\");
			return FileNameAndPath.Substring(0, idx) + "\\";
		}

		/// <summary>
		/// Returns the text after the last backslash: "C:\dir\a.txt" gives "a.txt" and "C:\dir\"
		/// gives "". A bare name with no backslash also yields "", not the name itself.
		/// </summary>
		public static string ExtractFileName(string FileNameAndPath)
		{
			if (FileNameAndPath.Length == 0)
			{
				return FileNameAndPath;
			}
			if (FileNameAndPath.IndexOf("\\") < 0)
			{
				return "";
			}

			int idx = FileNameAndPath.LastIndexOf("\\");
			if (FileNameAndPath.Length <= idx)
			{
				return "";
			}

			return FileNameAndPath.Substring(idx + 1);
		}

		/// <summary>
		/// Any exception from the check is reported as a missing folder.
		/// </summary>
		public static bool FolderExist(string Path)
		{
			try
			{
				return Directory.Exists(Path);
			}
			catch
			{
				return false;
			}
		}

		public static void CreateFolder(string Path)
		{
			if (FolderExist(Path))
			{
				return;
			}

			try
			{
				Directory.CreateDirectory(Path);
			}
			catch (Exception exc)
			{
				throw exc;
			}
		}

		/// <summary>
		/// Read-only files are cleared throughout the tree first so they do not block the delete.
		/// With Recursive false, a folder that still has content makes Directory.Delete throw.
		/// </summary>
		public static void DeleteFolder(string Path, bool Recursive)
		{
			if (!FolderExist(Path))
				return;

			try
			{
				/* we need to make it write in order to possibly be able to kedete it*/
				MakeFolderContentReadWrite(Path);
				Directory.Delete(Path, Recursive);
			}
			catch (Exception exc)
			{
				throw exc;
			}
		}


		/// <summary>
		/// Depth-first: recurses into the subfolders before clearing the read-only bit on this
		/// folder's own files. The attributes of the folders themselves are not changed.
		/// </summary>
		public static void MakeFolderContentReadWrite(string Path)
		{
			if (!FolderExist(Path))
				return;

			try
			{
				foreach (string subPath in Directory.GetDirectories(Path))
				{
					MakeFolderContentReadWrite(subPath);
				}

				foreach (string file in Directory.GetFiles(Path))
				{
					MakeReadWrite(file);
				}
			}
			catch (Exception exc)
			{
				throw exc;
			}
		}



		/// <summary>
		/// Hashes the file stream and renders each of the 16 digest bytes as two lowercase hex
		/// digits, giving a 32-character string. For example, a byte of 10 becomes "0a".
		/// </summary>
		public static string CalculateMD5(string fileName)
		{
			FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
			MD5 md5 = new MD5CryptoServiceProvider();
			byte[] retVal = md5.ComputeHash(file);
			file.Close();

			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			for (int i = 0; i < retVal.Length; i++)
			{
				sb.Append(retVal[i].ToString("x2"));
			}
			return sb.ToString();
		}

	}
}
