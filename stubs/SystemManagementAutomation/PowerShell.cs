// Stand-in for Windows PowerShell's System.Management.Automation.PowerShell and the object
// properties it returns: written from the callers in 019_ZENRATECSnapAgent, with only the members
// they call. It runs the Storage module's Get-Disk and Get-Partition and Get-InitiatorPort against
// this machine's block devices and Fibre Channel/iSCSI initiators (Linux sysfs); any other
// command is not recognized.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management.Automation
{
	public class PSPropertyInfo
	{
		public PSPropertyInfo(string name, object value) { Name = name; Value = value; }

		public string Name { get; private set; }

		public object Value { get; private set; }
	}

	/// <summary>An object's properties by name; like PowerShell, names are not case sensitive.</summary>
	public class PSMemberInfoCollection
	{
		private readonly Dictionary<string, PSPropertyInfo> _items = new Dictionary<string, PSPropertyInfo>(StringComparer.OrdinalIgnoreCase);

		public PSPropertyInfo this[string name] { get { PSPropertyInfo p; return _items.TryGetValue(name, out p) ? p : null; } }

		public void Add(PSPropertyInfo property) { _items[property.Name] = property; }
	}


	public class PowerShell : IDisposable
	{
		private string _command;
		private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		public static PowerShell Create() { return new PowerShell(); }

		public PowerShell AddScript(string script) { _command = script.Trim(); return this; }

		public PowerShell AddCommand(string command) { _command = command; return this; }

		public PowerShell AddParameter(string name, object value) { _parameters[name] = value; return this; }

		public Collection<PSObject> Invoke()
		{
			switch (_command.ToLowerInvariant())
			{
				case "get-disk": return new Collection<PSObject>(Disks().ToList());
				case "get-partition":
					string disk = _parameters["DiskNumber"].ToString();
					return new Collection<PSObject>(Disks().Where(d => d.Properties["Number"].Value.ToString() == disk)
						.SelectMany(d => Partitions((string)d.Properties["Path"].Value)).ToList());
				case "get-initiatorport": return new Collection<PSObject>(InitiatorPorts().ToList());
				default: throw new Exception(string.Format("The term '{0}' is not recognized as the name of a cmdlet, function, script file, or operable program.", _command));
			}
		}

		public void Dispose() { }

		static string Read(string path) { return File.Exists(path) ? File.ReadAllText(path).Trim() : ""; }

		static PSObject Item(params object[] nameValues)
		{
			PSObject obj = new PSObject(nameValues[1]);
			for (int i = 0; i < nameValues.Length; i += 2) obj.Properties.Add(new PSPropertyInfo((string)nameValues[i], nameValues[i + 1]));
			return obj;
		}

		// Disks in /sys/block (sd*, nvme*, vd*), numbered in name order; UniqueId is the NAA from the
		// device's wwid without its "naa." prefix.
		static IEnumerable<PSObject> Disks()
		{
			if (!Directory.Exists("/sys/block")) yield break;
			string[] names = Directory.GetDirectories("/sys/block").Select(Path.GetFileName).Where(n => Regex.IsMatch(n, "^(sd|vd|nvme)")).OrderBy(n => n).ToArray();
			for (int i = 0; i < names.Length; i++)
			{
				string dir = "/sys/block/" + names[i];
				int parts = Directory.GetDirectories(dir).Count(d => Path.GetFileName(d).StartsWith(names[i]));
				yield return Item("Number", i, "Path", dir, "Manufacturer", Read(dir + "/device/vendor"), "Model", Read(dir + "/device/model"),
					"UniqueId", Regex.Replace(Read(dir + "/device/wwid"), "^naa\\.", ""), "IsReadOnly", Read(dir + "/ro") == "1", "NumberOfPartitions", parts);
			}
		}

		// A partition's DriveLetter is empty: Linux mounts volumes on paths, not drive letters.
		static IEnumerable<PSObject> Partitions(string diskDir)
		{
			foreach (string part in Directory.GetDirectories(diskDir).Where(d => Path.GetFileName(d).StartsWith(Path.GetFileName(diskDir))).OrderBy(d => d))
				yield return Item("PartitionNumber", int.Parse(Read(part + "/partition")), "DriveLetter", "");
		}

		// ConnectionType 1: Fibre Channel ports (/sys/class/fc_host), 2: the iSCSI initiator.
		static IEnumerable<PSObject> InitiatorPorts()
		{
			if (Directory.Exists("/sys/class/fc_host"))
				foreach (string host in Directory.GetDirectories("/sys/class/fc_host"))
					yield return Item("NodeAddress", Read(host + "/node_name").Replace("0x", ""), "PortAddress", Read(host + "/port_name").Replace("0x", ""), "ConnectionType", 1);
			Match iqn = Regex.Match(Read("/etc/iscsi/initiatorname.iscsi"), "InitiatorName=(\\S+)");
			if (iqn.Success)
				yield return Item("NodeAddress", iqn.Groups[1].Value, "PortAddress", "ISCSI ANY PORT", "ConnectionType", 2);
		}
	}
}
