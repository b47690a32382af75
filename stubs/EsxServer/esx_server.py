#!/usr/bin/env python3
# Stand-in for a VMware ESX host / vCenter server (vSphere Web Services API, SOAP urn:vim25,
# document/literal on https://127.0.0.1:PORT/sdk). It keeps a small inventory in memory, loaded
# from inventory.json: one datacenter, one host, two datastores (VMFS, NFS), two VMs. It answers
# the property collector (traversal specs, dotted paths, filters and WaitForUpdates), runs tasks
# synchronously (a datastore search's task still shows running for half a second, as a server's
# asynchronous task does) and applies what the methods do to the inventory.
# GET /folder/<path>?dsName=... serves the datastores' files. Usage: esx_server.py PORT CERT KEY [--role host|vcenter] [--inventory FILE]
import argparse, base64, copy, fnmatch, http.server, json, os, ssl, sys, threading, time, uuid
import urllib.parse
import xml.etree.ElementTree as ET
from xml.sax.saxutils import escape

XSI = "http://www.w3.org/2001/XMLSchema-instance"
SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
VIM = "urn:vim25"

# Managed object types and their base types, for PropertySpec/TraversalSpec type matching.
KIND_BASE = {"Folder": "ManagedEntity", "Datacenter": "ManagedEntity", "ComputeResource": "ManagedEntity",
             "ClusterComputeResource": "ComputeResource", "HostSystem": "ManagedEntity",
             "ResourcePool": "ManagedEntity", "VirtualMachine": "ManagedEntity", "Datastore": "ManagedEntity"}
# Typing the XML needs where JSON cannot tell: enums, longs, dates, polymorphic array bases.
ENUMS = {("VirtualMachineRuntimeInfo", "powerState"): "VirtualMachinePowerState",
         ("VirtualMachineRuntimeInfo", "connectionState"): "VirtualMachineConnectionState",
         ("VirtualMachineSnapshotTree", "state"): "VirtualMachinePowerState",
         ("HostRuntimeInfo", "powerState"): "HostSystemPowerState",
         ("HostRuntimeInfo", "connectionState"): "HostSystemConnectionState",
         ("TaskInfo", "state"): "TaskInfoState"}
LONGS = {"capacity", "freeSpace", "size", "fileSize", "capacityInKB", "capacityKb", "portWorldWideName",
         "nodeWorldWideName", "startOffset", "length", "start"}
DATES = {"createTime", "modification", "lastHeartbeatTime"}
ARRAY_BASE = {"device": "VirtualDevice", "hostBusAdapter": "HostHostBusAdapter", "scsiLun": "ScsiLun",
              "extensionList": "Extension", "rootSnapshotList": "VirtualMachineSnapshotTree",
              "defaultDevice": "VirtualDevice", "licenses": "LicenseManagerLicenseInfo"}
# Types of request elements that arrive without xsi:type.
PARAM_TYPES = {"extension": "Extension", "description": "Description", "client": "ExtensionClientInfo",
               "server": "ExtensionServerInfo"}


class Fault(Exception):
    def __init__(self, kind, message):
        Exception.__init__(self, message)
        self.kind = kind


def is_mor(v):
    return isinstance(v, str) and v.startswith("@") and ":" in v


def mor(kind, value):
    return "@%s:%s" % (kind, value)


def mor_id(m):
    return m.split(":", 1)[1]


def aslist(v):
    if v is None:
        return []
    return v if isinstance(v, list) else [v]


def now():
    return time.strftime("%Y-%m-%dT%H:%M:%SZ", time.gmtime())


# ---------------------------------------------------------------- XML out
def ser(name, v, typed=False, owner=None, field=None):
    """One element for value v; typed adds xsi:type (fields declared object/anyType)."""
    if v is None:
        return ""
    if is_mor(v):
        kind, val = v[1:].split(":", 1)
        t = ' xsi:type="ManagedObjectReference"' if typed else ""
        return '<%s%s type="%s">%s</%s>' % (name, t, kind, escape(val), name)
    if isinstance(v, dict):
        t = v.get("_type")
        out = ['<%s%s>' % (name, ' xsi:type="%s"' % t if t else "")]
        for k, fv in v.items():
            if k.startswith("_"):
                continue
            if k in ("val", "result") or (t == "KeyAnyValue" and k == "value"):
                out.append(ser(k, fv, True, t, k))
            elif isinstance(fv, list):
                out.extend(ser(k, x, False, t) for x in fv)
            else:
                out.append(ser(k, fv, False, t))
        out.append("</%s>" % name)
        return "".join(out)
    if isinstance(v, list):
        if typed:
            if v and all(is_mor(x) for x in v):
                base = "ManagedObjectReference"
            elif v and all(isinstance(x, str) for x in v):
                base = "string"
            elif v and all(isinstance(x, bool) is False and isinstance(x, int) for x in v):
                base = "int"
            else:
                base = ARRAY_BASE.get(field or name, v[0]["_type"] if v and isinstance(v[0], dict) else "ManagedObjectReference")
            return '<%s xsi:type="ArrayOf%s%s">%s</%s>' % (
                name, base[0].upper(), base[1:], "".join(ser(base, x) for x in v), name)
        return "".join(ser(name, x, False, owner) for x in v)
    if isinstance(v, bool):
        return '<%s%s>%s</%s>' % (name, ' xsi:type="xsd:boolean"' if typed else "", "true" if v else "false", name)
    if isinstance(v, int):
        t = "xsd:long" if (field or name) in LONGS else "xsd:int"
        return '<%s%s>%d</%s>' % (name, ' xsi:type="%s"' % t if typed else "", v, name)
    t = ""
    if typed:
        t = ENUMS.get((owner, field or name)) or ("xsd:dateTime" if (field or name) in DATES else "xsd:string")
        t = ' xsi:type="%s"' % t
    return "<%s%s>%s</%s>" % (name, t, escape(str(v)), name)


def envelope(body):
    return ('<?xml version="1.0" encoding="UTF-8"?>\n<soapenv:Envelope xmlns:soapenc="http://schemas.xmlsoap.org/soap/encoding/"'
            ' xmlns:soapenv="%s" xmlns:xsd="http://www.w3.org/2001/XMLSchema" xmlns:xsi="%s"><soapenv:Body>%s'
            '</soapenv:Body></soapenv:Envelope>' % (SOAP, XSI, body)).encode("utf-8")


# ---------------------------------------------------------------- XML in
def local(tag):
    return tag.split("}", 1)[-1]


def parse(e):
    """Request element to value: MoRef "@Type:id", dict with _type, list for repeats, or text."""
    xt = e.get("{%s}type" % XSI)
    xt = xt.split(":")[-1] if xt else None
    kids = list(e)
    if not kids:
        if e.get("type") is not None:
            return mor(e.get("type"), (e.text or "").strip())
        return e.text or ""
    d = {"_type": xt or PARAM_TYPES.get(local(e.tag))}
    for k in kids:
        n, v = local(k.tag), parse(k)
        if n in d:
            d[n] = aslist(d[n]) + [v]
        else:
            d[n] = v
    return d


def truth(v):
    return str(v).lower() == "true"


# ---------------------------------------------------------------- inventory
class Esx:
    def __init__(self, inventory, role):
        inv = json.load(open(inventory))
        self.users = inv["users"]
        self.objs = inv["objects"]
        self.about = inv["about_vcenter"] if role == "vcenter" else inv["about"]
        self.sc = dict(inv["serviceContent"], _type="ServiceContent", about=self.about)
        for o in self.objs.values():
            if o["_kind"] == "HostSystem":
                o["config"]["product"] = o["summary"]["config"]["product"] = inv["about"]
        self.sessions = {}
        self.filters = {}
        self.lock = threading.RLock()
        self.seq = 0
        self.gone = {}
        # Files live on the NFS export: a datastore made again for an export gets them back.
        self.exports = {(o["info"]["nas"]["remoteHost"], o["info"]["nas"]["remotePath"]): o["_files"]
                        for o in self.objs.values() if o["_kind"] == "Datastore" and o["info"]["_type"] == "NasDatastoreInfo"}
        # Every LUN the host could see; a rescan shows those whose iSCSI target is configured.
        for o in self.objs.values():
            if o["_kind"] == "HostSystem":
                sd = o["config"]["storageDevice"]
                o["_luns"] = [(d, l) for d in sd["scsiLun"] for l in sd["multipathInfo"]["lun"] if l["id"] == d["uuid"]]

    def new_id(self, prefix):
        self.seq += 1
        while "%s-%d" % (prefix, self.seq) in self.objs:
            self.seq += 1
        return "%s-%d" % (prefix, self.seq)

    def obj(self, m):
        o = self.objs.get(mor_id(m)) if is_mor(m) else None
        if o is None:
            raise Fault("ManagedObjectNotFound", "The object '%s' has already been deleted or has not been completely created" % m)
        return o

    def kind_of(self, m):
        return m[1:].split(":", 1)[0]

    def matches(self, kind, want):
        while kind:
            if kind == want:
                return True
            kind = KIND_BASE.get(kind)
        return False

    # ---- properties
    def datastore_file_path(self, path):
        """"[ds] a/b" to (datastore object id, "a/b")."""
        name, rest = path[1:].split("]", 1)
        for oid, o in self.objs.items():
            if o["_kind"] == "Datastore" and o["name"] == name:
                return oid, rest.strip()
        raise Fault("FileNotFound", "File %s was not found" % path)

    def layout_ex(self, o):
        dsid, vmx = self.datastore_file_path(o["config"]["files"]["vmPathName"])
        ds = self.objs[dsid]
        folder = vmx.rsplit("/", 1)[0] + "/"
        out = []
        for key, (p, f) in enumerate(sorted(ds["_files"].items())):
            if not p.startswith(folder):
                continue
            t = ("config" if p.endswith(".vmx") else "nvram" if p.endswith(".nvram") else "log" if p.endswith(".log")
                 else "snapshotData" if p.endswith(".vmsn") else "swap" if p.endswith(".vswp")
                 else "diskExtent" if p.endswith(("-flat.vmdk", "-delta.vmdk")) else "diskDescriptor" if p.endswith(".vmdk")
                 else "extendedConfig")
            out.append({"_type": "VirtualMachineFileLayoutExFileInfo", "key": key, "name": "[%s] %s" % (ds["name"], p),
                        "type": t, "size": self.file_size(f)})
        keys = {f["name"]: f["key"] for f in out}
        disks = []
        for d in self.disks(o["config"]):
            chain, b = [], d["backing"]
            while b:
                names = (b["fileName"], b["fileName"][:-5] + "-flat.vmdk", b["fileName"][:-5] + "-delta.vmdk")
                chain.insert(0, {"_type": "VirtualMachineFileLayoutExDiskUnit", "fileKey": [keys[n] for n in names if n in keys]})
                b = b.get("parent")
            disks.append({"_type": "VirtualMachineFileLayoutExDiskLayout", "key": d["key"], "chain": chain})
        return {"_type": "VirtualMachineFileLayoutEx", "file": out, "disk": disks}

    def layout(self, o):
        """VirtualMachineFileLayout: the files of layoutEx grouped the older way."""
        files = self.layout_ex(o)["file"]
        pick = lambda t: [f["name"] for f in files if f["type"] == t]
        disks = []
        for d in self.disks(o["config"]):
            chain, b = [], d["backing"]
            while b:
                chain.insert(0, b["fileName"])
                b = b.get("parent")
            disks.append({"_type": "VirtualMachineFileLayoutDiskLayout", "key": d["key"], "diskFile": chain})
        snaps = [{"_type": "VirtualMachineFileLayoutSnapshotLayout", "key": n["snapshot"],
                  "snapshotFile": [f["name"] for f in files if f["type"] == "snapshotData"]}
                 for n in self.snapshot_nodes((o.get("snapshot") or {}).get("rootSnapshotList"))]
        return {"configFile": [f.split("/")[-1] for f in pick("config")], "logFile": [f.split("/")[-1] for f in pick("log")],
                "disk": disks, "snapshot": snaps}

    def file_size(self, f):
        return len(f["content"].encode("latin-1" if f.get("binary") else "utf-8")) if "content" in f else f["size"]

    def prop(self, m, path, session):
        o = self.obj(m)
        first, _, rest = path.partition(".")
        if o["_kind"] == "SessionManager" and first == "currentSession":
            v = {"_type": "UserSession", "key": session["key"], "userName": session["user"]} if session else None
        elif o["_kind"] == "VirtualMachine" and first == "layoutEx":
            v = self.layout_ex(o)
        elif o["_kind"] == "VirtualMachine" and first == "layout":
            v = self.layout(o)
        elif o["_kind"] == "VirtualMachine" and first == "summary":
            v = {"runtime": o["runtime"], "config": {"name": o["name"], "vmPathName": o["config"]["files"]["vmPathName"],
                                                      "template": o["config"].get("template", False),
                                                      "guestFullName": o["config"].get("guestFullName")}}
        elif o["_kind"] == "VirtualMachine" and first == "guest":
            v = {"guestState": "running" if o["runtime"]["powerState"] == "poweredOn" else "notRunning"}
        elif o["_kind"] == "Datastore" and first in ("summary", "info"):
            used = sum(self.file_size(f) for f in o["_files"].values())
            o["summary"]["freeSpace"] = o["info"]["freeSpace"] = o["summary"]["capacity"] - used
            v = o.get(first)
        elif o["_kind"] == "ServiceInstance" and first == "content":
            v = self.sc
        elif o["_kind"] == "Task" and first == "info" and time.time() < o["_until"]:
            v = dict(((k, x) for k, x in o["info"].items() if k not in ("result", "error")), state="running")
        else:
            v = o.get(first)
        owner = None
        for part in rest.split(".") if rest else []:
            if not isinstance(v, dict):
                return None, None
            owner, v = v.get("_type"), v.get(part)
        return v, owner

    def all_props(self, m):
        return [k for k in self.obj(m) if not k.startswith("_")]

    # ---- property collector
    def collect(self, spec):
        """Objects a PropertyFilterSpec reaches: obj, then its traversal specs."""
        named = {}

        def index(sels):
            for s in aslist(sels):
                if isinstance(s, dict) and s.get("path"):
                    if s.get("name"):
                        named[s["name"]] = s
                    index(s.get("selectSet"))
        for os_ in aslist(spec.get("objectSet")):
            index(os_.get("selectSet"))
        found, seen = [], set()

        def add(m):
            if m not in found:
                found.append(m)

        def walk(m, sels):
            for s in aslist(sels):
                ts = s if isinstance(s, dict) and s.get("path") else named.get(s.get("name") if isinstance(s, dict) else None)
                if ts is None or (m, ts.get("name"), ts["path"]) in seen:
                    continue
                seen.add((m, ts.get("name"), ts["path"]))
                if m[1:].split(":")[0] == ts["type"] or self.matches(self.kind_of(m), ts["type"]):
                    v, _ = self.prop(m, ts["path"], None)
                    for child in aslist(v):
                        if is_mor(child) and mor_id(child) in self.objs:
                            if not truth(ts.get("skip", "false")):
                                add(child)
                            walk(child, ts.get("selectSet"))
        for os_ in aslist(spec.get("objectSet")):
            if not truth(os_.get("skip", "false")):
                add(os_["obj"])
            walk(os_["obj"], os_.get("selectSet"))
        return found

    def retrieve(self, spec, session):
        out = []
        for m in self.collect(spec):
            self.obj(m)
            props, hit = [], False
            for ps in aslist(spec.get("propSet")):
                if not self.matches(self.kind_of(m), ps["type"]):
                    continue
                hit = True
                paths = self.all_props(m) if truth(ps.get("all", "false")) else aslist(ps.get("pathSet"))
                for p in paths:
                    v, owner = self.prop(m, p, session)
                    if v is not None and p not in [x[0] for x in props]:
                        props.append((p, v, owner))
            if hit:
                out.append((m, sorted(props, key=lambda x: x[0])))
        return out

    def object_content(self, found):
        return "".join('<returnval>%s%s</returnval>' % (
            ser("obj", m), "".join('<propSet><name>%s</name>%s</propSet>' % (escape(p), ser("val", v, True, owner, p.split(".")[-1]))
                                   for p, v, owner in props)) for m, props in found)

    # ---- tasks
    def task(self, entity, name, fn, running=0):
        tid = self.new_id("task")
        info = {"_type": "TaskInfo", "key": tid, "task": mor("Task", tid), "name": name, "state": "running"}
        self.objs[tid] = {"_kind": "Task", "info": info, "_until": time.time() + running}
        try:
            result = fn()
            info["state"] = "success"
            if result is not None:
                info["result"] = result
        except Fault as f:
            info["state"] = "error"
            info["error"] = {"_type": "LocalizedMethodFault", "fault": {"_type": None, "faultMessage": [
                {"_type": "LocalizableMessage", "key": f.kind, "message": str(f)}]}, "localizedMessage": str(f)}
        return mor("Task", tid)

    # ---- VM helpers
    def vm_by(self, m):
        o = self.obj(m)
        if o["_kind"] != "VirtualMachine":
            raise Fault("InvalidArgument", "A specified parameter was not correct: %s" % m)
        return o

    def files_of(self, vm):
        dsid, vmx = self.datastore_file_path(vm["config"]["files"]["vmPathName"])
        return self.objs[dsid], vmx

    def disks(self, cfg):
        return [d for d in cfg["hardware"]["device"] if d["_type"] == "VirtualDisk"]

    def detach(self, vmid):
        m = mor("VirtualMachine", vmid)
        for o in self.objs.values():
            for k in ("childEntity", "vm"):
                if isinstance(o.get(k), list) and m in o[k]:
                    o[k].remove(m)
        del self.objs[vmid]

    def snapshot_nodes(self, tree):
        for n in aslist(tree):
            yield n
            yield from self.snapshot_nodes(n.get("childSnapshotList"))


class Handler(http.server.BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"
    esx = None

    def log_message(self, fmt, *args):
        sys.stderr.write("esx-stand-in: " + fmt % args + "\n")

    def session(self):
        c = self.headers.get("Cookie", "")
        for part in c.split(";"):
            k, _, v = part.strip().partition("=")
            if k == "vmware_soap_session":
                return self.esx.sessions.get(v.strip('"'))
        return None

    def send(self, code, body, ctype="text/xml; charset=utf-8", headers=()):
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        for k, v in headers:
            self.send_header(k, v)
        self.end_headers()
        self.wfile.write(body)

    # ---- datastore files
    def do_GET(self):
        self.file_op(False)

    def do_PUT(self):
        self.file_op(True)

    def file_op(self, put):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        u = urllib.parse.urlparse(self.path)
        q = urllib.parse.parse_qs(u.query)
        esx = self.esx
        auth = self.headers.get("Authorization", "")
        ok = self.session() is not None
        if auth.startswith("Basic "):
            user, _, pw = base64.b64decode(auth[6:]).decode().partition(":")
            ok = esx.users.get(user) == pw
        if not ok:
            return self.send(401, b"", headers=[("WWW-Authenticate", 'Basic realm="VMware HTTP server"')])
        if not u.path.startswith("/folder/"):
            return self.send(404, b"")
        path = urllib.parse.unquote(u.path[len("/folder/"):])
        with esx.lock:
            ds = [o for o in esx.objs.values() if o["_kind"] == "Datastore" and o["name"] == q.get("dsName", [""])[0]]
            if put and ds:
                ds[0]["_files"][path] = {"content": body.decode("latin-1"), "binary": True, "mtime": now()}
                return self.send(201, b"")
            f = ds[0]["_files"].get(path) if ds else None
            if f is None:
                return self.send(404, b"")
            data = f["content"].encode("latin-1" if f.get("binary") else "utf-8") if "content" in f else bytes(i % 251 for i in range(f["size"]))
        rng = self.headers.get("Range", "")
        if rng.startswith("bytes=") and rng[6:].split("-")[0].isdigit():
            start = int(rng[6:].split("-")[0])
            return self.send(206, data[start:], "application/octet-stream",
                             [("Content-Range", "bytes %d-%d/%d" % (start, len(data) - 1, len(data)))])
        self.send(200, data, "application/octet-stream")

    # ---- SOAP
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        self.extra_headers = []
        try:
            call = next(iter(ET.fromstring(body).find("{%s}Body" % SOAP)))
            name = local(call.tag)
            args = {}
            for k in call:
                n, v = local(k.tag), parse(k)
                args[n] = aslist(args[n]) + [v] if n in args else v
            with self.esx.lock:
                out = self.dispatch(name, args)
            self.send(200, envelope('<%sResponse xmlns="%s">%s</%sResponse>' % (name, VIM, out or "", name)),
                      headers=self.extra_headers)
        except Fault as f:
            self.send(500, envelope('<soapenv:Fault><faultcode>ServerFaultCode</faultcode><faultstring>%s</faultstring>'
                                    '<detail><%sFault xmlns="%s" xsi:type="%s"/></detail></soapenv:Fault>'
                                    % (escape(str(f)), f.kind, VIM, f.kind)))

    def dispatch(self, name, a):
        esx = self.esx
        s = self.session()
        this = a.get("_this")
        if name not in ("RetrieveServiceContent", "Login") and s is None:
            raise Fault("NotAuthenticated", "The session is not authenticated.")
        fn = getattr(self, "m_" + name, None)
        if fn is None:
            raise Fault("MethodNotFound", "Method %s not supported by this stand-in" % name)
        if this is not None and name != "RetrieveServiceContent":
            esx.obj(this)
        return fn(esx, this, a, s)

    # session
    def m_RetrieveServiceContent(self, esx, this, a, s):
        return ser("returnval", esx.sc)

    def m_Login(self, esx, this, a, s):
        if esx.users.get(a.get("userName")) != a.get("password"):
            raise Fault("InvalidLogin", "Cannot complete login due to an incorrect user name or password.")
        key = str(uuid.uuid4())
        esx.sessions[key] = {"key": key, "user": a["userName"]}
        self.extra_headers = [("Set-Cookie", 'vmware_soap_session="%s"; Path=/; HttpOnly; Secure;' % key)]
        return ser("returnval", {"_type": "UserSession", "key": key, "userName": a["userName"]})

    def m_Logout(self, esx, this, a, s):
        esx.sessions.pop(s["key"], None)

    # property collector
    def m_RetrieveProperties(self, esx, this, a, s):
        found = []
        for spec in aslist(a.get("specSet")):
            found += esx.retrieve(spec, s)
        return esx.object_content(found)

    def m_CreateFilter(self, esx, this, a, s):
        fid = esx.new_id("session[%s]filter" % s["key"][:8])
        esx.filters[fid] = {"spec": a["spec"], "session": s["key"]}
        esx.objs[fid] = {"_kind": "PropertyFilter"}
        return ser("returnval", mor("PropertyFilter", fid))

    def m_DestroyPropertyFilter(self, esx, this, a, s):
        esx.filters.pop(mor_id(this), None)
        esx.objs.pop(mor_id(this), None)

    def m_WaitForUpdates(self, esx, this, a, s):
        """Tasks run synchronously, so the first call reports the final values (a search task's
        may still show running); later calls report the current values again after a short pause."""
        version = a.get("version") or "0"
        if version != "0":
            esx.lock.release()
            time.sleep(1)
            esx.lock.acquire()
        out = []
        for fid, f in esx.filters.items():
            if f["session"] != s["key"]:
                continue
            objs = "".join('<objectSet><kind>%s</kind>%s%s</objectSet>' % (
                "enter" if version == "0" else "modify", ser("obj", m),
                "".join('<changeSet><name>%s</name><op>assign</op>%s</changeSet>' % (escape(p), ser("val", v, True, o, p.split(".")[-1]))
                        for p, v, o in props)) for m, props in esx.retrieve(f["spec"], s))
            out.append('<filterSet>%s%s</filterSet>' % (ser("filter", mor("PropertyFilter", fid)), objs))
        return '<returnval><version>%d</version>%s</returnval>' % (int(version) + 1, "".join(out))

    def m_CreateContainerView(self, esx, this, a, s):
        types = aslist(a.get("type"))
        seen, todo, view = set(), [a["container"]], []
        while todo:
            m = todo.pop(0)
            if m in seen or not is_mor(m) or mor_id(m) not in esx.objs:
                continue
            seen.add(m)
            if m != a["container"] and (not types or any(esx.matches(esx.kind_of(m), t) for t in types)):
                view.append(m)
            if m == a["container"] or truth(a.get("recursive")):
                o = esx.obj(m)
                for k in ("childEntity", "vmFolder", "hostFolder", "host", "resourcePool", "vm"):
                    todo += aslist(o.get(k)) if esx.kind_of(m) != "HostSystem" else []
        vid = esx.new_id("session[%s]view" % s["key"][:8])
        esx.objs[vid] = {"_kind": "ContainerView", "view": view, "container": a["container"]}
        return ser("returnval", mor("ContainerView", vid))

    # snapshots
    def m_CreateSnapshot_Task(self, esx, this, a, s):
        vm = esx.vm_by(this)

        def run():
            ds, vmx = esx.files_of(vm)
            folder = vmx.rsplit("/", 1)[0]
            n = sum(1 for _ in esx.snapshot_nodes((vm.get("snapshot") or {}).get("rootSnapshotList"))) + 1
            sid = esx.new_id("snapshot")
            snap_cfg = copy.deepcopy(vm["config"])
            # The VM goes on in new delta disks; the snapshot keeps the disks it had.
            for d in esx.disks(vm["config"]):
                b = d["backing"]
                base = b["fileName"].rsplit("/", 1)[1][:-len(".vmdk")].split("-0000")[0]
                delta = "%s-%06d" % (base, n)
                old = b["fileName"].rsplit("/", 1)[1]
                ds["_files"]["%s/%s.vmdk" % (folder, delta)] = {"content": (
                    '# Disk DescriptorFile\nversion=1\nencoding="UTF-8"\nCID=fffffffe\nparentCID=3bc59b3e\n'
                    'createType="vmfsSparse"\nparentFileNameHint="%s"\n\n# Extent description\nRW 128 VMFSSPARSE "%s-delta.vmdk"\n'
                    % (old, delta)), "mtime": now()}
                ds["_files"]["%s/%s-delta.vmdk" % (folder, delta)] = {"size": 4096, "mtime": now()}
                f = ds["_files"][vmx]
                f["content"] = f["content"].replace('"%s"' % old, '"%s.vmdk"' % delta)
                b["parent"] = copy.deepcopy(b)
                b["fileName"] = "[%s] %s/%s.vmdk" % (ds["name"], folder, delta)
            ds["_files"]["%s/%s-Snapshot%d.vmsn" % (folder, folder, n)] = {"size": 1024, "mtime": now()}
            esx.objs[sid] = {"_kind": "VirtualMachineSnapshot", "config": snap_cfg, "vm": this}
            node = {"_type": "VirtualMachineSnapshotTree", "snapshot": mor("VirtualMachineSnapshot", sid), "vm": this,
                    "name": a.get("name", ""), "description": a.get("description", ""), "createTime": now(),
                    "state": vm["runtime"]["powerState"], "childSnapshotList": []}
            info = vm.get("snapshot")
            if info is None:
                vm["snapshot"] = {"_type": "VirtualMachineSnapshotInfo", "rootSnapshotList": [node]}
            else:
                cur = [x for x in esx.snapshot_nodes(info["rootSnapshotList"]) if x["snapshot"] == info["currentSnapshot"]]
                (cur[0]["childSnapshotList"] if cur else info["rootSnapshotList"]).append(node)
            vm["snapshot"]["currentSnapshot"] = node["snapshot"]
            vm["config"]["changeVersion"] = now()
            return node["snapshot"]
        return ser("returnval", esx.task(this, "CreateSnapshot_Task", run))

    def m_RemoveSnapshot_Task(self, esx, this, a, s):
        snap = esx.obj(this)
        vm = esx.obj(snap["vm"])

        def run():
            info = vm["snapshot"]
            ds, vmx = esx.files_of(vm)
            folder = vmx.rsplit("/", 1)[0]

            def cut(lst, parent):
                for i, nd in enumerate(lst):
                    if nd["snapshot"] == this:
                        kids = [] if truth(a.get("removeChildren")) else nd["childSnapshotList"]
                        lst[i:i + 1] = kids
                        return nd, parent
                    r = cut(nd["childSnapshotList"], nd)
                    if r:
                        return r
            node, parent = cut(info["rootSnapshotList"], None) or (None, None)
            # Consolidation: the VM goes back to the disks the snapshot kept.
            for d, sd in zip(esx.disks(vm["config"]), esx.disks(snap["config"])):
                cur = d["backing"]["fileName"].rsplit("/", 1)[1]
                keep = sd["backing"]["fileName"].rsplit("/", 1)[1]
                if cur != keep:
                    ds["_files"].pop("%s/%s" % (folder, cur), None)
                    ds["_files"].pop("%s/%s" % (folder, cur.replace(".vmdk", "-delta.vmdk")), None)
                    f = ds["_files"][vmx]
                    f["content"] = f["content"].replace('"%s"' % cur, '"%s"' % keep)
                    d["backing"] = sd["backing"]
            n = len([p for p in ds["_files"] if p.endswith(".vmsn") and p.startswith(folder + "/")])
            ds["_files"].pop("%s/%s-Snapshot%d.vmsn" % (folder, folder, n), None)
            del esx.objs[mor_id(this)]
            if not info["rootSnapshotList"]:
                vm.pop("snapshot")
            elif info.get("currentSnapshot") == this:
                # As ESX does: the removed snapshot's parent becomes current (none for a root).
                info["currentSnapshot"] = parent and parent["snapshot"]
        return ser("returnval", esx.task(this, "RemoveSnapshot_Task", run))

    def m_RevertToSnapshot_Task(self, esx, this, a, s):
        snap = esx.obj(this)
        vm = esx.obj(snap["vm"])

        def run():
            node = [x for x in esx.snapshot_nodes(vm["snapshot"]["rootSnapshotList"]) if x["snapshot"] == this][0]
            vm["snapshot"]["currentSnapshot"] = this
            state = node["state"]
            if state == "poweredOn" and truth(a.get("suppressPowerOn")):
                state = "poweredOff"
            vm["runtime"]["powerState"] = state
        return ser("returnval", esx.task(this, "RevertToSnapshot_Task", run))

    # power
    def power(self, esx, this, name, want, allowed):
        vm = esx.vm_by(this)

        def run():
            if vm["runtime"]["powerState"] not in allowed:
                raise Fault("InvalidPowerState", "The attempted operation cannot be performed in the current state (%s)."
                            % vm["runtime"]["powerState"])
            vm["runtime"]["powerState"] = want
        return esx.task(this, name, run)

    def m_PowerOnVM_Task(self, esx, this, a, s):
        return ser("returnval", self.power(esx, this, "PowerOnVM_Task", "poweredOn", ("poweredOff", "suspended")))

    def m_PowerOffVM_Task(self, esx, this, a, s):
        return ser("returnval", self.power(esx, this, "PowerOffVM_Task", "poweredOff", ("poweredOn", "suspended")))

    def m_SuspendVM_Task(self, esx, this, a, s):
        return ser("returnval", self.power(esx, this, "SuspendVM_Task", "suspended", ("poweredOn",)))

    def m_ShutdownGuest(self, esx, this, a, s):
        vm = esx.vm_by(this)
        if vm["runtime"]["powerState"] != "poweredOn":
            raise Fault("InvalidPowerState", "The attempted operation cannot be performed in the current state.")
        vm["runtime"]["powerState"] = "poweredOff"

    # register / unregister / destroy
    def m_UnregisterVM(self, esx, this, a, s):
        vm = esx.vm_by(this)
        if vm["runtime"]["powerState"] != "poweredOff":
            raise Fault("InvalidPowerState", "The attempted operation cannot be performed in the current state.")
        esx.detach(mor_id(this))

    def destroy(self, esx, m):
        vm = esx.vm_by(m)
        if vm["runtime"]["powerState"] != "poweredOff":
            raise Fault("InvalidPowerState", "The attempted operation cannot be performed in the current state.")
        ds, vmx = esx.files_of(vm)
        folder = vmx.rsplit("/", 1)[0] + "/"
        for p in [p for p in ds["_files"] if p.startswith(folder)]:
            del ds["_files"][p]
        esx.detach(mor_id(m))

    def m_Destroy_Task(self, esx, this, a, s):
        return ser("returnval", esx.task(this, "Destroy_Task", lambda: self.destroy(esx, this)))

    def m_UnregisterAndDestroy_Task(self, esx, this, a, s):
        if esx.kind_of(this) != "Folder":
            raise Fault("MethodNotFound", "UnregisterAndDestroy_Task is a Folder method")

        def run():
            for child in list(esx.obj(this).get("childEntity", [])):
                if esx.kind_of(child) == "VirtualMachine":
                    self.destroy(esx, child)
        return ser("returnval", esx.task(this, "UnregisterAndDestroy_Task", run))

    def add_vm(self, esx, folder, pool, host, cfg):
        vid = esx.new_id("vm")
        cfg.setdefault("template", False)
        dsid, _ = esx.datastore_file_path(cfg["files"]["vmPathName"])
        m = mor("VirtualMachine", vid)
        host = host or "@HostSystem:ha-host"
        esx.objs[vid] = {"_kind": "VirtualMachine", "name": cfg["name"], "parent": folder, "resourcePool": pool,
                         "datastore": [mor("Datastore", dsid)], "config": cfg,
                         "runtime": {"_type": "VirtualMachineRuntimeInfo", "host": host, "connectionState": "connected",
                                     "powerState": "poweredOff"}}
        for o, k in ((folder, "childEntity"), (pool, "vm"), (host, "vm"), (mor("Datastore", dsid), "vm")):
            if o and mor_id(o) in esx.objs:
                esx.objs[mor_id(o)].setdefault(k, []).append(m)
        return m

    def m_RegisterVM_Task(self, esx, this, a, s):
        def run():
            dsid, vmx = esx.datastore_file_path(a["path"])
            ds = esx.objs[dsid]
            f = ds["_files"].get(vmx)
            if f is None or "content" not in f:
                raise Fault("NotFound", "The object or item referred to could not be found: %s" % a["path"])
            kv = {}
            for line in f["content"].splitlines():
                k, _, v = line.partition("=")
                kv[k.strip()] = v.strip().strip('"')
            folder = vmx.rsplit("/", 1)[0]
            devs = [{"_type": "VirtualLsiLogicController", "key": 1000, "deviceInfo": {"_type": "Description", "label": "SCSI controller 0",
                     "summary": "LSI Logic"}, "busNumber": 0, "sharedBus": "noSharing", "scsiCtlrUnitNumber": 7}]
            for k, v in kv.items():
                if k.startswith("scsi0:") and k.endswith(".fileName"):
                    unit = int(k[6:].split(".")[0])
                    devs.append({"_type": "VirtualDisk", "key": 2000 + unit, "deviceInfo": {"_type": "Description", "label": "Hard disk %d" % (unit + 1),
                                 "summary": ""}, "backing": {"_type": "VirtualDiskFlatVer2BackingInfo",
                                 "fileName": "[%s] %s/%s" % (ds["name"], folder, v), "datastore": mor("Datastore", dsid), "diskMode": "persistent"},
                                 "controllerKey": 1000, "unitNumber": unit, "capacityInKB": 64})
            cfg = {"_type": "VirtualMachineConfigInfo", "changeVersion": now(), "name": a.get("name") or kv.get("displayName", folder),
                   "guestId": "otherGuest", "files": {"_type": "VirtualMachineFileInfo", "vmPathName": a["path"]},
                   "changeTrackingEnabled": False, "hardware": {"_type": "VirtualHardware", "numCPU": int(kv.get("numvcpus", 1)),
                   "memoryMB": int(kv.get("memSize", 256)), "device": devs}}
            return self.add_vm(esx, this, a.get("pool"), a.get("host"), cfg)
        return ser("returnval", esx.task(this, "RegisterVM_Task", run))

    def m_CreateVM_Task(self, esx, this, a, s):
        def run():
            spec = a["config"]
            dsid, vmx = esx.datastore_file_path(spec["files"]["vmPathName"])
            ds = esx.objs[dsid]
            folder = (vmx.rsplit("/", 1)[0] if "/" in vmx else spec["name"])
            path = "%s/%s.vmx" % (folder, spec["name"])
            ds["_files"][path] = {"content": 'displayName = "%s"\nguestOS = "%s"\n' % (spec["name"], spec.get("guestId", "")), "mtime": now()}
            cfg = {"_type": "VirtualMachineConfigInfo", "changeVersion": now(), "name": spec["name"], "guestId": spec.get("guestId"),
                   "files": {"_type": "VirtualMachineFileInfo", "vmPathName": "[%s] %s" % (ds["name"], path)},
                   "changeTrackingEnabled": truth(spec.get("changeTrackingEnabled")),
                   "hardware": {"_type": "VirtualHardware", "numCPU": int(spec.get("numCPUs", 1)),
                                "memoryMB": int(spec.get("memoryMB", 256)), "device": []}}
            added = {str(ch["device"].get("key")) for ch in aslist(spec.get("deviceChange")) if isinstance(ch, dict) and ch.get("device")}
            cfg["hardware"]["device"] = [d for d in self.default_devices() if str(d["key"]) not in added]
            m = self.add_vm(esx, this, a.get("pool"), a.get("host"), cfg)
            self.apply_devices(esx, esx.objs[mor_id(m)], spec.get("deviceChange"))
            return m
        return ser("returnval", esx.task(this, "CreateVM_Task", run))

    def apply_devices(self, esx, vm, changes):
        devs = vm["config"]["hardware"]["device"]
        for ch in aslist(changes):
            d = ch.get("device")
            if ch.get("operation") == "add":
                n = 1 + sum(1 for x in devs if x["_type"] == d["_type"])
                label = {"VirtualDisk": "Hard disk", "VirtualCdrom": "CD/DVD drive", "VirtualFloppy": "Floppy drive",
                         "VirtualIDEController": "IDE", "VirtualPCNet32": "Network adapter"}.get(d["_type"], "SCSI controller")
                d.setdefault("deviceInfo", {"_type": "Description", "label": "%s %d" % (label, n),
                                            "summary": "%s KB" % d.get("capacityInKB", 0) if d["_type"] == "VirtualDisk" else label})
                for k in ("key", "controllerKey", "unitNumber", "busNumber", "capacityInKB", "scsiCtlrUnitNumber"):
                    if k in d:
                        d[k] = int(d[k])
                if d.get("_type") == "VirtualDisk" and ch.get("fileOperation") == "create":
                    b = d["backing"]
                    if not b.get("fileName") or b["fileName"].endswith("]"):
                        ds, vmx = esx.files_of(vm)
                        b["fileName"] = "[%s] %s/%s_%d.vmdk" % (ds["name"], vmx.rsplit("/", 1)[0], vm["name"], len(esx.disks(vm["config"])))
                    dsid, p = esx.datastore_file_path(b["fileName"])
                    esx.objs[dsid]["_files"][p] = {"content": "# Disk DescriptorFile\n", "mtime": now()}
                    esx.objs[dsid]["_files"][p.replace(".vmdk", "-flat.vmdk")] = {"size": d.get("capacityInKB", 0) * 1024, "mtime": now()}
                devs.append(d)
            elif ch.get("operation") == "remove":
                devs[:] = [x for x in devs if x["key"] != int(d["key"])]

    def copy_files(self, esx, vm, target, name, move):
        """Copies (or moves) the VM's folder to folder `name` on datastore `target`; returns the new
        folder and the path rewrite for the VM's file names."""
        ds, vmx = esx.files_of(vm)
        old = vmx.rsplit("/", 1)[0]
        dst = esx.obj(target) if target else ds
        if dst is ds and name == old:
            return lambda p: p
        old_base = vm["config"]["files"]["vmPathName"].rsplit("/", 1)[1][:-4]
        for p in [p for p in ds["_files"] if p.startswith(old + "/")]:
            f = copy.deepcopy(ds["_files"][p])
            if "content" in f and not f.get("binary"):
                f["content"] = f["content"].replace(old_base, name)
            dst["_files"][name + "/" + p[len(old) + 1:].replace(old_base, name)] = f
            if move:
                del ds["_files"][p]

        def rewrite(path):
            return "[%s] %s/%s" % (dst["name"], name, path.rsplit("/", 1)[1].replace(old_base, name))
        return rewrite

    def retarget(self, esx, cfg, rewrite, dsm):
        cfg["files"]["vmPathName"] = rewrite(cfg["files"]["vmPathName"])
        for d in esx.disks(cfg):
            b = d["backing"]
            while b:
                b["fileName"] = rewrite(b["fileName"])
                b["datastore"] = dsm
                b = b.get("parent")

    def m_RelocateVM_Task(self, esx, this, a, s):
        vm = esx.vm_by(this)

        def run():
            spec = a["spec"] if isinstance(a.get("spec"), dict) else {}
            if spec.get("datastore"):
                ds, vmx = esx.files_of(vm)
                old = mor("Datastore", [k for k, o in esx.objs.items() if o is ds][0])
                rewrite = self.copy_files(esx, vm, spec["datastore"], vmx.rsplit("/", 1)[0], True)
                self.retarget(esx, vm["config"], rewrite, spec["datastore"])
                esx.objs[mor_id(old)]["vm"].remove(this)
                esx.obj(spec["datastore"])["vm"].append(this)
                vm["datastore"] = [spec["datastore"]]
            if spec.get("host"):
                esx.obj(spec["host"])
                vm["runtime"]["host"] = spec["host"]
        return ser("returnval", esx.task(this, "RelocateVM_Task", run))

    def m_CloneVM_Task(self, esx, this, a, s):
        vm = esx.vm_by(this)

        def run():
            spec = a["spec"] if isinstance(a.get("spec"), dict) else {}
            loc = spec.get("location") if isinstance(spec.get("location"), dict) else {}
            if any(o["_kind"] == "VirtualMachine" and o["name"] == a["name"] for o in esx.objs.values()):
                raise Fault("DuplicateName", "The name '%s' already exists." % a["name"])
            src = esx.obj(spec["snapshot"]) if spec.get("snapshot") else vm
            cfg = copy.deepcopy(src["config"])
            cfg["name"] = a["name"]
            dsm = loc.get("datastore") or vm["datastore"][0]
            rewrite = self.copy_files(esx, vm, dsm, a["name"], False)
            self.retarget(esx, cfg, rewrite, dsm)
            for d in esx.disks(cfg):
                d["backing"].pop("parent", None)
            return self.add_vm(esx, a["folder"], vm["resourcePool"], loc.get("host") or vm["runtime"]["host"], cfg)
        return ser("returnval", esx.task(this, "CloneVM_Task", run))

    def m_ReconfigVM_Task(self, esx, this, a, s):
        vm = esx.vm_by(this)

        def run():
            spec = a["spec"] if isinstance(a.get("spec"), dict) else {}
            if "changeTrackingEnabled" in spec:
                vm["config"]["changeTrackingEnabled"] = truth(spec["changeTrackingEnabled"])
            for k in ("name", "guestId"):
                if spec.get(k):
                    vm["config"][k] = spec[k]
            self.apply_devices(esx, vm, spec.get("deviceChange"))
            vm["config"]["changeVersion"] = now()
        return ser("returnval", esx.task(this, "ReconfigVM_Task", run))

    def m_CreateVirtualDisk_Task(self, esx, this, a, s):
        def run():
            dsid, p = esx.datastore_file_path(a["name"])
            files = esx.objs[dsid]["_files"]
            if p in files:
                raise Fault("FileAlreadyExists", "Cannot complete the operation because the file or folder %s already exists" % a["name"])
            files[p] = {"content": "# Disk DescriptorFile\n", "mtime": now()}
            files[p.replace(".vmdk", "-flat.vmdk")] = {"size": int(a["spec"].get("capacityKb", 0)) * 1024, "mtime": now()}
        return ser("returnval", esx.task(this, "CreateVirtualDisk_Task", run))

    def default_devices(self):
        return [{"_type": "VirtualIDEController", "key": 200 + i, "deviceInfo": {"_type": "Description", "label": "IDE %d" % i,
                 "summary": "IDE %d" % i}, "busNumber": i} for i in (0, 1)]

    def m_QueryConfigOption(self, esx, this, a, s):
        return ser("returnval", {"_type": "VirtualMachineConfigOption", "defaultDevice": self.default_devices()})

    def m_QueryConfigTarget(self, esx, this, a, s):
        dss = [o for o in esx.objs.values() if o["_kind"] == "Datastore"]
        return ser("returnval", {"_type": "ConfigTarget",
            "datastore": [{"_type": "VirtualMachineDatastoreInfo", "name": o["name"], "datastore": o["summary"]} for o in dss],
            "network": [{"_type": "VirtualMachineNetworkInfo", "name": "VM Network", "network": {"_type": "NetworkSummary",
                         "network": "@Network:HaNetwork-VM Network", "name": "VM Network", "accessible": True}}]})

    def m_QueryChangedDiskAreas(self, esx, this, a, s):
        vm = esx.vm_by(this)
        if not vm["config"].get("changeTrackingEnabled"):
            raise Fault("FileFault", "Error caused by file: change tracking is not enabled on this virtual machine")
        disk = [d for d in esx.disks(vm["config"]) if d["key"] == int(a["deviceKey"])]
        if not disk:
            raise Fault("InvalidArgument", "A specified parameter was not correct: deviceKey")
        size = disk[0]["capacityInKB"] * 1024
        start = int(a.get("startOffset", 0))
        areas = [{"_type": "DiskChangeExtent", "start": start, "length": size - start}] if a.get("changeId") == "*" and size > start else []
        return ser("returnval", {"_type": "DiskChangeInfo", "startOffset": start, "length": size - start, "changedArea": areas})

    def m_RefreshStorageInfo(self, esx, this, a, s):
        esx.vm_by(this)

    def m_RefreshDatastoreStorageInfo(self, esx, this, a, s):
        esx.prop(this, "summary", s)

    # datastore browser
    def search(self, esx, this, a, sub):
        path = a["datastorePath"]
        dsid, folder = esx.datastore_file_path(path)
        ds = esx.objs[dsid]
        spec = a.get("searchSpec") or {}
        pats = aslist(spec.get("matchPattern")) or ["*"]
        det = spec.get("details") or {}
        folder = folder.strip("/")
        dirs = {folder}
        if sub:
            for p in ds["_files"]:
                parts = p.split("/")[:-1]
                for i in range(len(parts)):
                    d = "/".join(parts[:i + 1])
                    if d.startswith(folder):
                        dirs.add(d)
        results = []
        for d in sorted(dirs):
            entries, subdirs = [], set()
            for p, f in sorted(ds["_files"].items()):
                parent, _, base = p.rpartition("/")
                if parent == d and any(fnmatch.fnmatch(base, x) for x in pats):
                    e = {"_type": "FileInfo", "path": base}
                    if truth(det.get("fileSize", "false")):
                        e["fileSize"] = esx.file_size(f)
                    if truth(det.get("modification", "false")):
                        e["modification"] = f["mtime"]
                    entries.append(e)
                elif p.startswith(d + "/" if d else "") and "/" in p[len(d) + 1 if d else 0:]:
                    subdirs.add(p[len(d) + 1 if d else 0:].split("/")[0])
            entries = [{"_type": "FolderFileInfo", "path": x} for x in sorted(subdirs)] + entries
            results.append({"_type": "HostDatastoreBrowserSearchResults", "datastore": mor("Datastore", dsid),
                            "folderPath": "[%s]%s" % (ds["name"], " " + d if d else ""), "file": entries})
        if not results[0]["file"] and folder and not any(p.startswith(folder + "/") for p in ds["_files"]):
            raise Fault("FileNotFound", "File %s was not found" % path)
        return results if sub else results[0]

    def m_SearchDatastore_Task(self, esx, this, a, s):
        return ser("returnval", esx.task(this, "SearchDatastore_Task", lambda: self.search(esx, this, a, False), 0.5))

    def m_SearchDatastoreSubFolders_Task(self, esx, this, a, s):
        return ser("returnval", esx.task(this, "SearchDatastoreSubFolders_Task", lambda: self.search(esx, this, a, True), 0.5))

    # host storage
    def host_of(self, esx, this):
        return esx.objs[esx.obj(this)["_host"]]

    def storage(self, esx, this):
        return self.host_of(esx, this)["config"]["storageDevice"]

    def new_datastore(self, esx, this, name, kind, info, url, dsid, files):
        host = self.host_of(esx, this)
        if any(o["_kind"] == "Datastore" and o["name"] == name for o in esx.objs.values()):
            raise Fault("DuplicateName", "The name '%s' already exists." % name)
        m = mor("Datastore", dsid)
        cap = 10737418240
        info.update(name=name, url=url, freeSpace=cap)
        esx.objs[dsid] = {"_kind": "Datastore", "name": name, "parent": "@Datacenter:ha-datacenter",
                          "browser": "@HostDatastoreBrowser:ha-host-datastorebrowser",
                          "summary": {"_type": "DatastoreSummary", "datastore": m, "name": name, "url": "ds://" + url + "/",
                                      "capacity": cap, "freeSpace": cap, "accessible": True, "type": kind},
                          "info": info, "vm": [], "_files": files,
                          "host": [{"_type": "DatastoreHostMount", "key": "@HostSystem:ha-host", "mountInfo": {"_type": "HostMountInfo",
                                    "path": url, "accessMode": "readWrite", "mounted": True, "accessible": True}}]}
        for o in (host, esx.objs["ha-datacenter"]):
            o["datastore"].append(m)
        return m

    def m_CreateNasDatastore(self, esx, this, a, s):
        sp = a["spec"]
        vol = uuid.uuid4().hex[:8] + "-" + uuid.uuid4().hex[:8]
        return ser("returnval", self.new_datastore(esx, this, sp["localPath"], "NFS", {"_type": "NasDatastoreInfo", "nas": {
            "_type": "HostNasVolume", "type": "NFS", "name": sp["localPath"], "capacity": 10737418240,
            "remoteHost": sp["remoteHost"], "remotePath": sp["remotePath"]}}, "/vmfs/volumes/" + vol, vol,
            esx.exports.setdefault((sp["remoteHost"], sp["remotePath"]), {})))

    def disk_by(self, esx, this, key, value):
        for d in self.storage(esx, this)["scsiLun"]:
            if d.get(key) == value:
                return d
        raise Fault("NotFound", "The object or item referred to could not be found: %s" % value)

    def used_disks(self, esx):
        return {e["diskName"] for o in esx.objs.values() if o["_kind"] == "Datastore" and o["info"]["_type"] == "VmfsDatastoreInfo"
                for e in aslist(o["info"]["vmfs"].get("extent"))}

    def m_CreateVmfsDatastore(self, esx, this, a, s):
        vmfs = a["spec"]["vmfs"]
        ext = vmfs["extent"]
        disk = self.disk_by(esx, this, "canonicalName", ext["diskName"])
        if disk["canonicalName"] in self.used_disks(esx):
            raise Fault("HostConfigFault", "The disk %s is already in use." % disk["canonicalName"])
        u = "%s-%s-%s-%s" % (uuid.uuid4().hex[:8], uuid.uuid4().hex[:8], uuid.uuid4().hex[:4], uuid.uuid4().hex[:12])
        return ser("returnval", self.new_datastore(esx, this, vmfs["volumeName"], "VMFS", {"_type": "VmfsDatastoreInfo", "vmfs": {
            "_type": "HostVmfsVolume", "type": "VMFS", "name": vmfs["volumeName"], "capacity": 10737418240,
            "majorVersion": int(vmfs.get("majorVersion") or 6), "version": "%s.82" % (vmfs.get("majorVersion") or 6), "uuid": u,
            "extent": [{"_type": "HostScsiDiskPartition", "diskName": disk["canonicalName"], "partition": 1}]}}, "/vmfs/volumes/" + u, u, {}))

    def m_QueryVmfsDatastoreCreateOptions(self, esx, this, a, s):
        disk = self.disk_by(esx, this, "devicePath", a["devicePath"])
        major = int(a.get("vmfsMajorVersion") or 6)
        return ser("returnval", {"_type": "VmfsDatastoreOption", "spec": {"_type": "VmfsDatastoreCreateSpec", "diskUuid": disk["uuid"],
            "vmfs": {"_type": "HostVmfsSpec", "extent": {"_type": "HostScsiDiskPartition", "diskName": disk["canonicalName"], "partition": 1},
                     "majorVersion": major, "volumeName": ""},
            "extent": [{"_type": "HostScsiDiskPartition", "diskName": disk["canonicalName"], "partition": 1}]}})

    def m_QueryAvailableDisksForVmfs(self, esx, this, a, s):
        used = self.used_disks(esx)
        return "".join(ser("returnval", d) for d in self.storage(esx, this)["scsiLun"]
                       if d["_type"] == "HostScsiDisk" and d["canonicalName"] not in used)

    def m_RemoveDatastore(self, esx, this, a, s):
        ds = esx.obj(a["datastore"])
        if ds.get("vm"):
            raise Fault("ResourceInUse", "The resource '%s' is in use." % ds["name"])
        del esx.objs[mor_id(a["datastore"])]
        for o in esx.objs.values():
            if isinstance(o.get("datastore"), list) and a["datastore"] in o["datastore"]:
                o["datastore"].remove(a["datastore"])

    def rescan(self, esx, this):
        """LUNs show as their iSCSI targets are configured; VMFS datastores go and come back with
        their disks (and keep their files)."""
        host = self.host_of(esx, this)
        sd = host["config"]["storageDevice"]
        targets = {t["iScsiName"] for h in sd["hostBusAdapter"] for t in h.get("configuredStaticTarget", [])}
        seen = [(d, l) for d, l in host["_luns"] if not isinstance(l["path"][0]["transport"].get("iScsiName"), str)
                or l["path"][0]["transport"]["iScsiName"] in targets]
        sd["scsiLun"] = [d for d, l in seen] + [d for d in sd["scsiLun"] if all(d is not x for x, _ in host["_luns"])]
        sd["multipathInfo"]["lun"] = [l for d, l in seen]
        names = {d["canonicalName"] for d in sd["scsiLun"]}
        lists = (host["datastore"], esx.objs["ha-datacenter"]["datastore"])
        for dsid, o in list(esx.objs.items()):
            if o["_kind"] == "Datastore" and o["info"]["_type"] == "VmfsDatastoreInfo" and \
                    any(e["diskName"] not in names for e in aslist(o["info"]["vmfs"].get("extent"))):
                esx.gone[dsid] = esx.objs.pop(dsid)
                for l in lists:
                    l.remove(mor("Datastore", dsid))
        for dsid, o in list(esx.gone.items()):
            if all(e["diskName"] in names for e in aslist(o["info"]["vmfs"].get("extent"))):
                esx.objs[dsid] = esx.gone.pop(dsid)
                for l in lists:
                    l.append(mor("Datastore", dsid))

    def m_RescanVmfs(self, esx, this, a, s):
        self.rescan(esx, this)

    def hba(self, esx, this, device):
        for h in self.storage(esx, this)["hostBusAdapter"]:
            if h["device"] == device:
                return h
        raise Fault("NotFound", "The object or item referred to could not be found: %s" % device)

    def m_RescanHba(self, esx, this, a, s):
        self.hba(esx, this, a["hbaDevice"])
        self.rescan(esx, this)

    def mount(self, esx, this, a, mounted):
        for o in esx.objs.values():
            if o["_kind"] == "Datastore" and o["info"].get("vmfs", {}).get("uuid") == a["vmfsUuid"]:
                for h in o["host"]:
                    h["mountInfo"]["mounted"] = h["mountInfo"]["accessible"] = mounted
                o["summary"]["accessible"] = mounted
                return
        raise Fault("NotFound", "The object or item referred to could not be found: %s" % a["vmfsUuid"])

    def m_MountVmfsVolume(self, esx, this, a, s):
        self.mount(esx, this, a, True)

    def m_UnmountVmfsVolume(self, esx, this, a, s):
        self.mount(esx, this, a, False)

    def m_AddInternetScsiStaticTargets(self, esx, this, a, s):
        h = self.hba(esx, this, a["iScsiHbaDevice"])
        for t in aslist(a.get("targets")):
            t = {"_type": "HostInternetScsiHbaStaticTarget", "address": t["address"], "port": int(t.get("port") or 3260),
                 "iScsiName": t["iScsiName"]}
            if t not in h["configuredStaticTarget"]:
                h["configuredStaticTarget"].append(t)

    def m_RemoveInternetScsiStaticTargets(self, esx, this, a, s):
        h = self.hba(esx, this, a["iScsiHbaDevice"])
        for t in aslist(a.get("targets")):
            h["configuredStaticTarget"] = [x for x in h["configuredStaticTarget"] if not (
                x["address"] == t["address"] and x["iScsiName"] == t["iScsiName"] and str(x["port"]) == str(t.get("port") or x["port"]))]

    # extensions
    def m_RegisterExtension(self, esx, this, a, s):
        lst = esx.obj(this)["extensionList"]
        if any(e["key"] == a["extension"]["key"] for e in lst):
            raise Fault("InvalidArgument", "A specified parameter was not correct: extension.key")
        lst.append(a["extension"])

    def m_UpdateExtension(self, esx, this, a, s):
        lst = esx.obj(this)["extensionList"]
        for i, e in enumerate(lst):
            if e["key"] == a["extension"]["key"]:
                lst[i] = a["extension"]
                return
        raise Fault("NotFound", "The object or item referred to could not be found.")

    def m_UnregisterExtension(self, esx, this, a, s):
        o = esx.obj(this)
        before = len(o["extensionList"])
        o["extensionList"] = [e for e in o["extensionList"] if e["key"] != a["extensionKey"]]
        if len(o["extensionList"]) == before:
            raise Fault("NotFound", "The object or item referred to could not be found.")

    def m_FindExtension(self, esx, this, a, s):
        for e in esx.obj(this)["extensionList"]:
            if e["key"] == a["extensionKey"]:
                return ser("returnval", e)


def main():
    ap = argparse.ArgumentParser()
    ap.add_argument("port", type=int)
    ap.add_argument("cert")
    ap.add_argument("key")
    ap.add_argument("--role", choices=("host", "vcenter"), default="host")
    ap.add_argument("--inventory", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "inventory.json"))
    o = ap.parse_args()
    Handler.esx = Esx(o.inventory, o.role)
    srv = http.server.ThreadingHTTPServer(("127.0.0.1", o.port), Handler)
    ctx = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    ctx.load_cert_chain(o.cert, o.key)
    srv.socket = ctx.wrap_socket(srv.socket, server_side=True)
    print("ESX stand-in (%s) on https://127.0.0.1:%d/sdk" % (o.role, o.port), flush=True)
    srv.serve_forever()


if __name__ == "__main__":
    main()
