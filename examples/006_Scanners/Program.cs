using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SnmpSharpNet;
using TesterCore;
using TesterCore_SNMP_51;
using TesterCore_SSH;

// Usage: ScannersExample ssh HOST PORT USER PASSWORD NAME=COMMAND...
//        ScannersExample drac|algorithms HOST USER PASSWORD
//        ScannersExample mac HOST USER PASSWORD DATATYPE
//        ScannersExample snmp|snmpinfo HOST COMMUNITY
//        ScannersExample provider|interfaces HOST VERSION FLAGS LOGIN [AUTHPASS PRIVPASS]
//        ScannersExample get|walk OID HOST VERSION FLAGS LOGIN [AUTHPASS PRIVPASS]
//        ScannersExample pool THREADS HOST...
// VERSION: 1, 2 (v2c), 3, 4 (v2c, else v1); FLAGS (v3, hex): privacy high nibble, digest low nibble.
class Program
{
	const int Timeout = 2000, SshTimeout = 5000;

	static void Main(string[] a)
	{
		switch (a[0])
		{
			case "ssh":
				Print(SshScanning.scanSsh(a[1], a.Skip(5).ToDictionary(c => c.Split('=')[0], c => c.Substring(c.IndexOf('=') + 1)), a[3], a[4], int.Parse(a[2]), SshTimeout));
				break;
			case "drac":
				Console.WriteLine(SshScanning.scanDrac(a[1], a[2], a[3]));
				break;
			case "algorithms":
				SshScanning.testSshAlgorithms(a[1], a[2], a[3], SshTimeout).ForEach(Print);
				break;
			case "mac":
				MacScanning.scanMac(a[1], a[4], a[2], a[3], SshTimeout).ForEach(Print);
				break;
			case "snmp":
				Print(new TesterCore_SNMP.SnmpScanner(a[1], a[2], Timeout).getSnmpResult());
				break;
			case "provider":
				Print(new SnmpScanner(Provider(a, 1)).getSnmpResult());
				break;
			case "get":
				Console.WriteLine(a[1] + " = " + (Provider(a, 2).Get(a[1]) ?? (object)"null"));
				break;
			case "walk":
				Dictionary<Oid, AsnType> walk = Provider(a, 2).Walk(a[1]);
				foreach (KeyValuePair<Oid, AsnType> kv in walk)
					Console.WriteLine(kv.Key + " = " + kv.Value);
				Console.WriteLine(walk.Count + " objects");
				break;
			case "interfaces":
				List<InterfaceInfo> list = new SnmpInterfaceScanner(Provider(a, 1)).GetInterfaces();
				foreach (InterfaceInfo i in list)
					Console.WriteLine("{0} {1} name={2} type={3} mtu={4} speed={5} mac={6} ip={7}/{8} admin={9} oper={10} uplink={11}",
						i.Index, i.Descr, i.Name, i.Type, i.MTU, i.Speed, i.PhysAddress, i.IpAddress, i.Mask, i.AdminStatus, i.OperStatus, i.IsUplink);
				Console.WriteLine(list.Count + " interfaces");
				break;
			case "snmpinfo":
				SNMPInfo.SNMPInfo info = new SNMPInfo.Snmp().GetInfo(a[1], a[2], (t, n) => Console.WriteLine(new string(' ', 2 * n) + t), Timeout);
				foreach (SNMPInfo.DeviceInfo d in info.AllInterfaces)
					Console.WriteLine("{0} {1} type={2} mtu={3} speed={4} mac={5} ip={6}/{7} vlans={8} admin={9} oper={10}",
						d.Index, d.Descr, d.Type, d.MTU, d.Speed, d.PhysAddress, d.IpAddress, d.Mask, d.VlanNames, d.AdminStatus, d.OperStatus);
				Console.WriteLine("MAC addresses: " + string.Join(", ", info.MACAdresses));
				break;
			case "pool":
				WorkerThreadPool<string> pool = new WorkerThreadPool<string>(int.Parse(a[1]), h => Console.WriteLine(Thread.CurrentThread.Name + ": " + h + " ping " + ScanningMethods.ping(h, Timeout)));
				foreach (string h in a.Skip(2))
					pool.EnqueueTask(h);
				pool.noMoreJobs();
				pool.waitAll();
				break;
		}
	}

	static SnmpProvider Provider(string[] a, int i)
	{
		return SnmpScanner.buildProvider(a[i], byte.Parse(a[i + 1]), Convert.ToByte(a[i + 2], 16), a[i + 3], a.ElementAtOrDefault(i + 4) ?? "", a.ElementAtOrDefault(i + 5) ?? "", Timeout);
	}

	static void Print(Dictionary<string, string> res)
	{
		if (res == null)
			Console.WriteLine("null (no answer)");
		else
			foreach (KeyValuePair<string, string> kv in res)
				Console.WriteLine(kv.Key + ": " + kv.Value);
		Console.WriteLine();
	}
}
