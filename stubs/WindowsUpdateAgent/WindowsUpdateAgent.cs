// Stand-in for the Windows Update Agent (wuapi.dll, the WUApiLib COM classes), which Linux lacks.
// Written from the callers in 025_ELLEDEX: only the classes and members it calls. The agent's list
// of updates is a tab-separated file (path in the environment variable WUA_UPDATES_FILE, else
// wua-updates.tsv beside the program), one update a line:
//   UpdateID  RevisionNumber  MsrcSeverity(empty = none)  Hidden(0/1)  Downloaded(0/1)  Installed(0/1)  Title  Description
// Downloading and installing mark the lines in the file, as the agent keeps its state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace WUApiLib
{
	public class AutomaticUpdates
	{
		static bool serviceEnabled;

		public bool ServiceEnabled { get { return serviceEnabled; } }

		public void EnableService() { serviceEnabled = true; }

		// Detection here is reading the update list again.
		public void DetectNow() { UpdateStore.Load(); }
	}

	public class SystemInformation
	{
		// Set once an update has been installed in this process (no reboot happens here).
		internal static bool rebootRequired;

		public bool RebootRequired { get { return rebootRequired; } }
	}

	public class UpdateSession
	{
		public IUpdateSearcher CreateUpdateSearcher() { return new UpdateSearcher(); }
	}

	class UpdateSearcher : IUpdateSearcher, ISearchResult
	{
		UpdateCollection updates;

		// Only the IsInstalled=0/1 term of the criteria is applied; every update counts as software.
		public ISearchResult Search(string criteria)
		{
			Match m = Regex.Match(criteria, @"IsInstalled\s*=\s*([01])");
			updates = new UpdateCollection();
			foreach (StoredUpdate u in UpdateStore.Load())
				if (!m.Success || u.IsInstalled == (m.Groups[1].Value == "1"))
					updates.Add(u);
			return this;
		}

		public UpdateCollection Updates { get { return updates; } }
	}

	public class UpdateCollection : IEnumerable
	{
		List<IUpdate> items = new List<IUpdate>();

		public int Add(IUpdate update) { items.Add(update); return items.Count - 1; }

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public class UpdateDownloader
	{
		public UpdateCollection Updates { get; set; }
		public DownloadPriority Priority { get; set; }

		public void Download()
		{
			foreach (StoredUpdate u in Updates)
				UpdateStore.Mark(u.UpdateID, 4);
		}
	}

	public class UpdateInstaller
	{
		public UpdateCollection Updates { get; set; }

		// As the agent does, an update is installed only when downloaded and its EULA accepted.
		public void Install()
		{
			foreach (StoredUpdate u in Updates)
				if (UpdateStore.Find(u.UpdateID).IsDownloaded && u.EulaAccepted)
				{
					UpdateStore.Mark(u.UpdateID, 5);
					SystemInformation.rebootRequired = true;
				}
		}
	}

	class StoredUpdate : IUpdate, IUpdateIdentity
	{
		internal string[] f;

		public string Title { get { return f[6]; } }
		public string Description { get { return f[7]; } }
		public bool EulaAccepted { get; private set; }
		public IUpdateIdentity Identity { get { return this; } }
		public IInstallationBehavior InstallationBehavior { get { return null; } }
		public bool IsBeta { get { return false; } }
		public bool IsDownloaded { get { return f[4] == "1"; } }
		public bool IsHidden { get { return f[3] == "1"; } set { f[3] = value ? "1" : "0"; } }
		public bool IsInstalled { get { return f[5] == "1"; } }
		public bool IsMandatory { get { return false; } }
		public bool IsUninstallable { get { return false; } }
		public string MsrcSeverity { get { return f[2] == "" ? null : f[2]; } }
		public void AcceptEula() { EulaAccepted = true; }
		public int RevisionNumber { get { return int.Parse(f[1]); } }
		public string UpdateID { get { return f[0]; } }
	}

	static class UpdateStore
	{
		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("WUA_UPDATES_FILE") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wua-updates.tsv"); }
		}

		internal static List<StoredUpdate> Load()
		{
			List<StoredUpdate> list = new List<StoredUpdate>();
			foreach (string line in File.ReadAllLines(FilePath))
				if (line.Trim() != "" && !line.StartsWith("#"))
					list.Add(new StoredUpdate { f = line.Split('\t') });
			return list;
		}

		internal static StoredUpdate Find(string id)
		{
			return Load().Find(u => u.UpdateID == id);
		}

		// Sets the flag in the given column (4 downloaded, 5 installed) of the update's line.
		internal static void Mark(string id, int column)
		{
			string[] lines = File.ReadAllLines(FilePath);
			for (int i = 0; i < lines.Length; i++)
			{
				string[] f = lines[i].Split('\t');
				if (f[0] == id && f.Length > column)
				{
					f[column] = "1";
					lines[i] = string.Join("\t", f);
				}
			}
			File.WriteAllLines(FilePath, lines);
		}
	}
}
