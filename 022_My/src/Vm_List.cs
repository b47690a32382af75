/*
 * Collects virtual machines through Program.Session.Accessor.FindAll and writes pipe-separated
 * rows with IniFile.WriteValue. Each row is keyed by an ancestor object's name and Value. Each
 * FindAll entry is indexed late-bound: element 0 is read as a ManagedObjectReference and element 1
 * is written as the first field. Both reports run two passes. The first pass builds a list
 * parallel to the VM list, and the second pass pairs them by index i, so both lists must keep the
 * same order. Every field goes through getChkBxdata before pipes are added as separators.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Vim25Api;

public sealed class InventoryReporter
{
public InventoryReporter()
{
}
/// <summary>
/// Turns "True" and "False" into "Yes" and "No" anywhere in the text, so "False" becomes "No". It
/// then applies two table-driven substitutions, the second replacing every "|" so a value cannot
/// add extra fields to a row.
/// </summary>
private string getChkBxdata(string Var)
{
	string Tempvar = Var;
	Tempvar = Tempvar.Replace("True", "Yes").Replace("False", "No");
	Tempvar = Tempvar.Replace(StringTable.Get(-514703216), StringTable.Get(-514703338));
	Tempvar = Tempvar.Replace("|", StringTable.Get(-514703318));
	return Tempvar;
}
/// <summary>
/// Two parent lookups always happen before the first type check, so the object's direct parent is
/// never returned. The loop stops at the first higher ancestor whose type is exactly "Datacenter".
/// </summary>
public ManagedObjectReference FindAncestorDatacenter(ManagedObjectReference objMOR)
{
	ManagedObjectReference mors;
	mors = (ManagedObjectReference)Program.Session.Accessor.GetProperty(objMOR, "parent");
	do
	{
		mors = (ManagedObjectReference)Program.Session.Accessor.GetProperty(mors, "parent");
	}
	while (!mors.type.Equals("Datacenter"));
	return mors;
}
/// <summary>
/// The comparison is binary, so case must match exactly. Any other string maps to Unknown (-1).
/// </summary>
private InventoryReporter.ItemKind getPowerState(ManagedObjectReference vmmor)
{
	string Tempvar = Program.Session.Accessor.GetProperty(vmmor, "summary.runtime.powerState").ToString();
	if (Operators.CompareString(Tempvar, "poweredOn", false) == 0) {
		return InventoryReporter.ItemKind.Powered_ON;
	}
	if (Operators.CompareString(Tempvar, "poweredOff", false) == 0) {
		return InventoryReporter.ItemKind.Powered_OFF;
	}
	if (Operators.CompareString(Tempvar, "suspended", false) == 0) {
		return InventoryReporter.ItemKind.Suspended;
	}
	return InventoryReporter.ItemKind.Unknown;
}
/// <summary>
/// Reads guest.gueststate and matches it case-sensitively. Unmatched values give None (-1).
/// </summary>
private InventoryReporter.HealthStatus getPowerload(ManagedObjectReference vmmor)
{
	string Tempvar = Program.Session.Accessor.GetProperty(vmmor, "guest.gueststate").ToString();
	if (Operators.CompareString(Tempvar, "running", false) == 0) {
		return InventoryReporter.HealthStatus.Running;
	}
	if (Operators.CompareString(Tempvar, "shuttingdown", false) == 0) {
		return InventoryReporter.HealthStatus.ShuttingDown;
	}
	if (Operators.CompareString(Tempvar, "notRunning", false) == 0) {
		return InventoryReporter.HealthStatus.Stopped;
	}
	return InventoryReporter.HealthStatus.None;
}
/// <summary>
/// Reads backing.thinProvisioned late-bound, calls a table-named member on it with one argument,
/// and returns 0 when that result is true and 1 otherwise.
/// </summary>
private int getThinProvDisk(Vim25Api.VirtualDisk vd)
{
	object TmpBacking = ((Vim25Api.VirtualDevice)vd).backing;
	object ThinValue = NewLateBinding.LateGet(TmpBacking, null, "thinProvisioned", new object[0], null, null, null);
	if (Conversions.ToBoolean(NewLateBinding.LateGet(ThinValue, null, StringTable.Get(-514702869), new object[] { StringTable.Get(-514702854) }, null, null, null))) {
		return 0;
	} else
		return 1;
}
public void WriteVmDiskReport()
{
	ArrayList VMarr = new ArrayList();
	ArrayList ChkPtLists = new ArrayList();
	ReportLog.LogMessage("Start of getChkPntdetails() in Vm_list.cs");
	VMarr = Program.Session.Accessor.FindAll((ManagedObjectReference)null, StringTable.Get(-514703074));
	// ChkPtLists[i] must stay aligned with VMarr[i] for the second loop.
	foreach (object TmpVM in VMarr) {
		ChkPtLists.Add(RuntimeHelpers.GetObjectValue(Program.Session.Accessor.GetProperty((ManagedObjectReference)NewLateBinding.LateIndexGet(TmpVM, new object[] { 0 }, null), "vmChkPtSummary.vmChkpts")));
	}
	int loopTo = VMarr.Count - 1;
	for (int i = 0; i <= loopTo; i++) {
		ManagedObjectReference DcMor = FindAncestorDatacenter((ManagedObjectReference)NewLateBinding.LateIndexGet(VMarr[i], new object[] { 0 }, null));
		string OutVal = string.Empty;
		foreach (ManagedObjectReference row in (IEnumerable)ChkPtLists[i]) {
			string tmpString = Conversions.ToString(Program.Session.Accessor.GetProperty(row, "vm"));
			// Rows whose "vm" property converts to null add nothing to OutVal and write no entry.
			if (Information.IsNothing(tmpString)) {
				continue;
			}
			OutVal = OutVal + getChkBxdata(tmpString) + "|";
			// The enum is written as its integer, so Running gives "0" and None gives "-1".
			OutVal = OutVal + getChkBxdata(Conversions.ToString((int)getPowerload(row))) + "|";

			string snapinfo = string.Empty;
			foreach (Vim25Api.VirtualDevice vm in (IEnumerable)Program.Session.Accessor.GetProperty(row, "config.hardware.device")) {

				if (vm is Vim25Api.VirtualDisk) {
					object TmpBacking = vm.backing;
					// The empty loop follows backing.parent until it is null, so displayName comes
					// from the last backing in the chain.
					for (; NewLateBinding.LateGet(TmpBacking, null, "parent", new object[0], null, null, null) != null; TmpBacking = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(TmpBacking, null, "parent", new object[0], null, null, null))) {
					}
					string[] temp = new string[5];
					temp[0] = snapinfo;
					temp[1] = getChkBxdata(Conversions.ToString(NewLateBinding.LateGet(TmpBacking, null, "displayName", new object[0], null, null, null)));
					temp[2] = "|";
					temp[3] = Conversions.ToString(
						getThinProvDisk((Vim25Api.VirtualDisk)vm)
					);
					temp[4] = "|";
					// Each disk appends "name|flag|". Two disks a and b with flags 0 and 1 give
					// "a|0|b|1|", and the Trim below makes it "a|0|b|1".
					snapinfo = string.Concat(temp);
				}

			}

			string MyVMKey = getChkBxdata(Program.Session.Accessor.GetProperty(DcMor, "name").ToString()) + "|" + getChkBxdata(DcMor.Value);
			// One entry is written per row, under the datacenter key, with "|" plus the row's vm
			// string as the name.
			IniFile.WriteValue(
				MyVMKey,
				"|" + getChkBxdata(tmpString),
				snapinfo.Trim('|')
			);
		}
		string DcKey = getChkBxdata(Program.Session.Accessor.GetProperty(DcMor, "name").ToString()) + "|" + getChkBxdata(DcMor.Value);
		string[] temp2 = new string[5];
		temp2[0] = getChkBxdata(Conversions.ToString(NewLateBinding.LateIndexGet(VMarr[i], new object[] { 1 }, null)));
		temp2[1] = "|";
		temp2[2] = getChkBxdata(Conversions.ToString(NewLateBinding.LateGet(NewLateBinding.LateIndexGet(VMarr[i], new object[] { 0 }, null), null, "Value", new object[0], null, null, null)));
		temp2[3] = "|";
		temp2[4] = getChkBxdata(Conversions.ToString((int)
			getPowerState((ManagedObjectReference)NewLateBinding.LateIndexGet(VMarr[i], new object[] { 0 }, null))
		));
		// Writes one line per VM: element 1, the reference's Value, and the power state integer.
		// The value is the accumulated row data with its outer pipes trimmed.
		IniFile.WriteValue(DcKey, string.Concat(temp2), OutVal.Trim('|'));
	}
}
public void WriteSnapshotReport()
{
	ArrayList vms = new ArrayList();
	ManagedObjectReference[] TmpMOR = null;
	ArrayList TmpMOr = new ArrayList();
	ArrayList ChkVmMor = new ArrayList();

	ReportLog.LogMessage("Start of getVMdetails() in Vm_list.cs");
	vms = (ArrayList)Program.Session.Accessor.FindAll((ManagedObjectReference)null, StringTable.Get(-514703074));
	foreach (object TmpVM in vms) {
		// Every entry from "collector" becomes "host|Value", sanitized on both sides.
		TmpMOR = (ManagedObjectReference[])Program.Session.Accessor.GetProperty((ManagedObjectReference)NewLateBinding.LateIndexGet(TmpVM, new object[] { 0 }, null), "collector");
		foreach (ManagedObjectReference row in TmpMOR) {
			TmpMOr.Add(getChkBxdata(Conversions.ToString(Program.Session.Accessor.GetProperty(row, "host"))) + "|" + getChkBxdata(row.Value));
		}
		// The array is copied before Clear, so each ChkVmMor entry keeps its own strings while
		// TmpMOr is reused for the next VM.
		ChkVmMor.Add(TmpMOr.ToArray().Clone());
		TmpMOr.Clear();
	}
	int loopTo = vms.Count - 1;
	for (int i = 0; i <= loopTo; i++) {
		// This climbs exactly three parent levels with no type check, and the third ancestor
		// supplies the key.
		ManagedObjectReference vmmor = (ManagedObjectReference)Program.Session.Accessor.GetProperty((ManagedObjectReference)NewLateBinding.LateIndexGet(vms[i], new object[] { 0 }, null), "parent");
		vmmor = (ManagedObjectReference)Program.Session.Accessor.GetProperty(vmmor, "parent");
		vmmor = (ManagedObjectReference)Program.Session.Accessor.GetProperty(vmmor, "parent");
		string VirtualDisks = string.Empty;
		// The upper bound is a table-named member of the stored array minus one. The loop joins
		// every entry with a trailing pipe, which is trimmed at write time.
		int lastEntry = Conversions.ToInteger(Operators.SubtractObject(NewLateBinding.LateGet(ChkVmMor[i], null, StringTable.Get(-514702687), new object[0], null, null, null), 1));
		for (int j = 0; j <= lastEntry; j++) {
			VirtualDisks = VirtualDisks + Conversions.ToString(NewLateBinding.LateIndexGet(ChkVmMor[i], new object[] { j }, null)) + "|";
		}
		string MyVMKey = getChkBxdata(Conversions.ToString(Program.Session.Accessor.GetProperty(vmmor, "name"))) + "|" + getChkBxdata(vmmor.Value);
		string[] temp2 = new string[5];
		temp2[0] = getChkBxdata(Conversions.ToString(NewLateBinding.LateIndexGet(vms[i], new object[] { 1 }, null)));
		temp2[1] = "|";
		temp2[2] = getChkBxdata(Conversions.ToString(NewLateBinding.LateGet(NewLateBinding.LateIndexGet(vms[i], new object[] { 0 }, null), null, "Value", new object[0], null, null, null)));
		temp2[3] = "|";
		temp2[4] = getChkBxdata(Conversions.ToString((int)
			getPowerState((ManagedObjectReference)NewLateBinding.LateIndexGet(vms[i], new object[] { 0 }, null))
		));
		IniFile.WriteValue(
			MyVMKey,
			string.Concat(temp2),
			VirtualDisks.Trim('|')
		);


	}
}
/// <summary>
/// These integers, not the names, are what the reports store. -1 marks a state string that was not
/// recognised.
/// </summary>
public enum ItemKind
{
	Unknown = -1,
	Powered_OFF = 0,
	Suspended = 1,
	Powered_ON = 2
}

/// <summary>
/// Written as integers as well, with -1 for an unmatched guest state.
/// </summary>
public enum HealthStatus
{
	None = -1,
	Running = 0,
	Stopped = 1,
	ShuttingDown = 2
}
}
