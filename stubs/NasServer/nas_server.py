#!/usr/bin/env python3
# Stand-in for the NAS appliance's web management CGI pages that 018 (ZENRATEC.RemoteAPI.Nas)
# talks to. A plain HTTP server on 127.0.0.1 with a small in-memory NAS: storage pools, shares,
# iSCSI LUNs and targets, FC adapters, target ports and target groups, LUN snapshots and the
# registered snapshot agents. Replies are XML as the clients read them.
#   python3 nas_server.py [--port 9190] [--model TS-1685] [--firmware 4.5.0]
#                         [--user admin] [--password admin] [--guest NAME] [--force-ssl]
# --guest names a user who logs in with the password but is no administrator: the pages other
# than the login refuse his session (authPassed 0).
# GET /state returns the in-memory NAS as JSON (to look at what the calls did).
import argparse
import json
import secrets
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit
from xml.sax.saxutils import escape

LOCK = threading.Lock()
ARGS = None
SESSIONS = set()
STATE = {
    "pools": {"1": {"name": "Storage Pool 1", "free_gb": 2048}},
    "shares": {"nfs1": {"pool": "1", "size": "50", "nfs": True, "cifs": False}},
    "luns": {},  # index -> lun
    "targets": {
        "0": {"index": 0, "name": "target0", "alias": "target0",
              "iqn": "iqn.2004-04.com.example:storage:iscsi.lun0", "status": 1,
              "initiators": [{"ip": "127.0.0.1", "iqn": "iqn.1998-01.com.vmware:esx01-4c4c4544"}]},
    },
    "fc_ports": [
        {"index": 0, "hba": 0, "port": 0, "status": 33, "wwpn": "0x214c9802020230c0",
         "fabric": ["0x201e000533339d9d"]},
        {"index": 1, "hba": 1, "port": 0, "status": 33, "wwpn": "0x214c9802020230c1", "fabric": []},
    ],
    "fc_groups": {"FC Port Group": {"index": 0, "targets": [0], "luns": [1], "status": 1}},
    "snapshots": [],  # {taskId, nasTaskId, naa, status}
    "nas_tasks": {},
    "agents": {},
}


def add_lun(name, pool, capacity, thin, target=None, naa=None):
    index = len(STATE["luns"])
    STATE["luns"][index] = {
        "index": index, "name": name, "pool": pool, "capacity": capacity, "thin": thin,
        "naa": naa or "6e843b6%025x" % (0x5c0a1 + index), "type": 1, "target": -1 if target is None else target,
        "enabled": True, "acl": [], "reverted_to": None,
    }
    return STATE["luns"][index]


# The storage the ESX stand-in (stubs/EsxServer) sees from this NAS: iSCSI LUN lun0 behind target0,
# FC LUN lun1 in the FC group, NFS share nfs1 (exported as /export/nfs1).
add_lun("lun0", "1", 100, 1, target=0, naa="6001405a0000000000000000000000a1")
add_lun("lun1", "1", 100, 1, naa="6001405a0000000000000000000000a3")


def lun_by_name(name):
    return next((l for l in STATE["luns"].values() if l["name"] == name), None)


def is_mapped(lun):
    return lun["target"] >= 0 or any(lun["index"] in g["luns"] for g in STATE["fc_groups"].values())


def lun_xml(lun):
    return ("<LUNInfo><LUNIndex>%d</LUNIndex><LUNName>%s</LUNName><LUNNAA>%s</LUNNAA><LUNType>%d</LUNType>"
            "<LUNPool>%s</LUNPool><LUNTargetIndex>%d</LUNTargetIndex><LUNMapped>%d</LUNMapped></LUNInfo>"
            % (lun["index"], escape(lun["name"]), lun["naa"], lun["type"], escape(lun["pool"]),
               lun["target"], 1 if is_mapped(lun) else 0))


def fc_group_list(p):
    groups = ""
    for name, g in STATE["fc_groups"].items():
        targets = "".join("<TargetInfo><TargetIndex>%d</TargetIndex><TargetWWPN>%s</TargetWWPN></TargetInfo>"
                          % (t, STATE["fc_ports"][t]["wwpn"]) for t in g["targets"])
        luns = "".join("<LUNIndex>%d</LUNIndex>" % l for l in g["luns"])
        groups += ("<TargetGroupInfo><TargetGroupIndex>%d</TargetGroupIndex><TargetGroupName>%s</TargetGroupName>"
                   "<TargetGroupStatus>%d</TargetGroupStatus><TargetGroupTargetNum>%d</TargetGroupTargetNum>"
                   "<TargetGroupTargetList>%s</TargetGroupTargetList><TargetGroupLUNNum>%d</TargetGroupLUNNum>"
                   "<TargetGroupLUNList>%s</TargetGroupLUNList></TargetGroupInfo>"
                   % (g["index"], escape(name), g["status"], len(g["targets"]), targets, len(g["luns"]), luns))
    return 0, "<TargetGroupList>%s</TargetGroupList>" % groups


# One AdptInfo per FC adapter (hba), each with its ports.
def fc_adapter_info(p):
    adapters = ""
    for hba in sorted({x["hba"] for x in STATE["fc_ports"]}):
        ports = [x for x in STATE["fc_ports"] if x["hba"] == hba]
        adapters += "<AdptInfo><Adapter>%d</Adapter><AdapterPortNum>%d</AdapterPortNum>%s</AdptInfo>" % (hba, len(ports), "".join(
            "<AdptPortInfo><AdptHBA>%d</AdptHBA><AdptPort>%d</AdptPort><AdptPortStatus>%d</AdptPortStatus>"
            "<AdptWWPN>%s</AdptWWPN>%s</AdptPortInfo>"
            % (x["hba"], x["port"], x["status"], x["wwpn"],
               "".join("<AdptFabricWWPN>%s</AdptFabricWWPN>" % f for f in x["fabric"])) for x in ports))
    return 0, adapters


def fc_target_list(p):
    return 0, "<TargetList>%s</TargetList>" % "".join(
        "<TargetInfo><TargetIndex>%d</TargetIndex><TargetWWPN>%s</TargetWWPN></TargetInfo>" % (x["index"], x["wwpn"])
        for x in STATE["fc_ports"])


def fc_add_group(p):
    name = p["trgtGName"]
    if name in STATE["fc_groups"]:
        return -1, ""
    index = max([g["index"] for g in STATE["fc_groups"].values()] + [-1]) + 1
    STATE["fc_groups"][name] = {"index": index, "targets": [], "luns": [], "status": 1}
    return 0, "<index>%d</index>" % index


def fc_remove_group(p):
    return (0, "") if STATE["fc_groups"].pop(p["trgtGName"], None) else (-1, "")


def fc_add_target(p):
    g = STATE["fc_groups"].get(p["trgtGName"])
    port = next((x for x in STATE["fc_ports"] if x["wwpn"] == p["trgtWWPN"]), None)
    if g is None or port is None:
        return -1, ""
    if port["index"] not in g["targets"]:
        g["targets"].append(port["index"])
    return 0, ""


def fc_map(p, mapped):
    g = STATE["fc_groups"].get(p["trgtGName"])
    lun = lun_by_name(p["LUNName"])
    if g is None or lun is None or (lun["index"] in g["luns"]) == mapped:
        return -1, ""
    (g["luns"].append if mapped else g["luns"].remove)(lun["index"])
    return 0, ""


def fc_lun_status(p, enabled):
    g = STATE["fc_groups"].get(p["trgtGName"])
    lun = lun_by_name(p["LUNName"])
    if g is None or lun is None or lun["index"] not in g["luns"]:
        return -1, ""
    lun["enabled"] = enabled
    return 0, ""


def fc_add_acl(p):
    lun = lun_by_name(p["LUNName"])
    if lun is None:
        return -1, ""
    lun["acl"].append({"wwpn": p["initWWPN"], "mode": p.get("accessMode")})
    return 0, ""


def lun_add(p):
    if lun_by_name(p["LUNName"]) or p["poolID"] not in STATE["pools"]:
        return -1, ""
    lun = add_lun(p["LUNName"], p["poolID"], int(p["LUNCapacity"]), int(p["LUNThinAllocate"]))
    return lun["index"], ""


def lun_list(p):
    return 0, "<LUNList>%s</LUNList>" % "".join(lun_xml(l) for l in STATE["luns"].values())


def lun_info(p):
    lun = STATE["luns"].get(int(p["LUNIndex"]))
    return (0, lun_xml(lun)) if lun else (-1, "")


def iscsi_lun_status(p, enabled):
    lun = STATE["luns"].get(int(p["LUNIndex"]))
    if lun is None or lun["target"] != int(p["targetIndex"]):
        return -1, ""
    lun["enabled"] = enabled
    return 0, ""


def target_info(p):
    t = STATE["targets"].get(p["targetIndex"])
    if t is None:
        return -1, ""
    hosts = "".join("<initiator><initiatorIP>%s</initiatorIP><initiatorIQN>%s</initiatorIQN></initiator>"
                    % (h["ip"], h["iqn"]) for h in (t["initiators"] if t["status"] == 1 else []))
    return 0, ("<targetInfo><targetIndex>%d</targetIndex><targetName>%s</targetName><targetIQN>%s</targetIQN>"
               "<targetAlias>%s</targetAlias><targetStatus>%d</targetStatus><initiatorList>%s</initiatorList>"
               "</targetInfo>" % (t["index"], escape(t["name"]), t["iqn"], escape(t["alias"]), t["status"], hosts))


def target_status(p, enabled):
    t = STATE["targets"].get(p["targetIndex"])
    if t is None or t["name"] != p["targetName"]:
        return -1, ""
    t["status"] = 1 if enabled else -1
    return 0, ""


def share_create(p):
    pool = next((k for k, v in STATE["pools"].items() if p["pool_name"] in (k, v["name"])), None)
    if pool is None or p["vol_name"] in STATE["shares"]:
        return -1, ""
    STATE["shares"][p["vol_name"]] = {
        "pool": pool, "size": p["vol_size"], "thin": p["thin_pro"], "dedup": p["dedup"],
        "compression": p["compression"], "cache": p["cache"], "nfs": p["nfs_enable"] == "1",
        "cifs": p["cifs_enable"] == "1", "profile": p["performance_profile"]}
    return 0, ""


def agent_register(p, client):
    STATE["agents"][p["agentId"]] = {"key": p["securityKey"], "port": int(p["agentPort"]), "ip": client,
                                     "version": None}
    return 0, ""


def agent_unregister(p, client):
    return (0, "") if STATE["agents"].pop(p["agentId"], None) else (-1, "")


def agent_update(p, client):
    agent = STATE["agents"].get(p["agentId"])
    if agent is None:
        return -1, ""
    agent["version"] = p["agentVersion"]
    return 0, ""


def volumes():
    """What a snapshot can be taken of: LUNs by NAA, shares by "NFS:/export/<name>"."""
    v = {l["naa"]: l for l in STATE["luns"].values()}
    v.update({"NFS:/export/" + name: share for name, share in STATE["shares"].items()})
    return v


def snapshot_take(p, client):
    naas = [n for n in p["lunNaa"].split(",") if n]
    luns = [volumes()[n] for n in naas if n in volumes()]
    if not naas or len(luns) != len(naas):
        return -1, ""
    nas_task = "nas-task-%d" % (len(STATE["nas_tasks"]) + 1)
    for naa in naas:
        STATE["snapshots"].append({"taskId": p["taskId"], "nasTaskId": nas_task, "naa": naa,
                                   "name": "snap-%d" % (len(STATE["snapshots"]) + 1)})
    STATE["nas_tasks"][nas_task] = 1
    return 0, "<taskId>%s</taskId>" % nas_task


def snapshot_status(p, client):
    status = STATE["nas_tasks"].get(p["taskId"])
    return (-1, "") if status is None else (0, "<status>%d</status>" % status)


def snapshot_revert(p, client):
    for naa in [n for n in p["lunNaa"].split(",") if n]:
        snaps = [s for s in STATE["snapshots"] if s["naa"] == naa]
        snap = next((s for s in snaps if s["taskId"] == p["taskId"]), snaps[-1] if snaps else None)
        lun = volumes().get(naa)
        if snap is None or lun is None:
            return -1, ""
        lun["reverted_to"] = snap["name"]
    return 0, ""


HANDLERS = {
    ("/cgi-bin/wizReq.cgi", "share_create"): share_create,
    ("/cgi-bin/disk/fc_target.cgi", "get_target_group_list"): fc_group_list,
    ("/cgi-bin/disk/fc_target.cgi", "get_fc_adapter_info"): fc_adapter_info,
    ("/cgi-bin/disk/fc_target.cgi", "get_target_list"): fc_target_list,
    ("/cgi-bin/disk/fc_target.cgi", "add_target_group"): fc_add_group,
    ("/cgi-bin/disk/fc_target.cgi", "remove_target_group"): fc_remove_group,
    ("/cgi-bin/disk/fc_target.cgi", "add_target_to_group"): fc_add_target,
    ("/cgi-bin/disk/fc_target.cgi", "map_lun_target_group"): lambda p: fc_map(p, True),
    ("/cgi-bin/disk/fc_target.cgi", "unmap_lun_target_group"): lambda p: fc_map(p, False),
    ("/cgi-bin/disk/fc_target.cgi", "enable_lun"): lambda p: fc_lun_status(p, True),
    ("/cgi-bin/disk/fc_target.cgi", "disable_lun"): lambda p: fc_lun_status(p, False),
    ("/cgi-bin/disk/fc_target.cgi", "add_lun_acl"): fc_add_acl,
    ("/cgi-bin/disk/iscsi_lun_setting.cgi", "add_lun"): lun_add,
    ("/cgi-bin/disk/iscsi_lun_setting.cgi", "get_lun_list"): lun_list,
    ("/cgi-bin/disk/iscsi_lun_setting.cgi", "get_lun_info"): lun_info,
    ("/cgi-bin/disk/iscsi_lun_setting.cgi", "enable_lun"): lambda p: iscsi_lun_status(p, True),
    ("/cgi-bin/disk/iscsi_lun_setting.cgi", "disable_lun"): lambda p: iscsi_lun_status(p, False),
    ("/cgi-bin/disk/iscsi_target_setting.cgi", "get_target_info"): target_info,
    ("/cgi-bin/disk/iscsi_target_setting.cgi", "enable_target"): lambda p: target_status(p, True),
    ("/cgi-bin/disk/iscsi_target_setting.cgi", "disable_target"): lambda p: target_status(p, False),
}
AGENT_HANDLERS = {
    "register_agent": agent_register, "unregister_agent": agent_unregister, "update_agent": agent_update,
    "take_snapshot": snapshot_take, "get_snapshot_status": snapshot_status,
    "post_take_snapshot": lambda p, c: (0, ""), "revert_snapshot": snapshot_revert,
}


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        self.handle_request("")

    def do_POST(self):
        self.handle_request(self.rfile.read(int(self.headers.get("Content-Length", 0))).decode())

    def reply(self, body, ctype="text/xml"):
        data = body.encode()
        self.send_response(200)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def handle_request(self, body):
        url = urlsplit(self.path)
        # Form values are taken as sent: the clients put names into forms without URL encoding.
        p = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
        p.update({k: v[0] for k, v in parse_qs(body, keep_blank_values=True).items()})
        with LOCK:
            if url.path == "/state":
                return self.reply(json.dumps(STATE, indent=1), "application/json")
            if url.path == "/cgi-bin/authLogin.cgi":
                return self.reply(self.login(p))
            if p.get("sid") not in SESSIONS:
                return self.reply("<QDocRoot><authPassed>0</authPassed></QDocRoot>")
            key = p.get("wiz_func") or p.get("func")
            try:
                if url.path == "/cgi-bin/disk/snapshot_agent.cgi" and key in AGENT_HANDLERS:
                    result, xml = AGENT_HANDLERS[key](p, self.client_address[0])
                elif (url.path, key) in HANDLERS:
                    result, xml = HANDLERS[(url.path, key)](p)
                else:
                    return self.send_error(404)
            except (KeyError, ValueError):
                result, xml = -1, ""
        self.reply("<QDocRoot><authPassed>1</authPassed>%s<result>%d</result></QDocRoot>" % (xml, result))

    def login(self, p):
        head = ("<QDocRoot><model><modelName>%s</modelName></model><firmware><version>%s</version></firmware>"
                "<forceSSL>%d</forceSSL>" % (ARGS.model, ARGS.firmware, 1 if ARGS.force_ssl else 0))
        if p.get("user") == ARGS.user and p.get("pwd") == ARGS.password:
            sid = secrets.token_hex(8)
            SESSIONS.add(sid)
            return head + "<authPassed>1</authPassed><authSid>%s</authSid></QDocRoot>" % sid
        if ARGS.guest and p.get("user") == ARGS.guest and p.get("pwd") == ARGS.password:
            return head + "<authPassed>1</authPassed><authSid>%s</authSid></QDocRoot>" % secrets.token_hex(8)
        return head + "<authPassed>0</authPassed></QDocRoot>"

    def log_message(self, fmt, *args):
        pass


if __name__ == "__main__":
    ap = argparse.ArgumentParser()
    ap.add_argument("--port", type=int, default=9190)
    ap.add_argument("--model", default="TS-1685")
    ap.add_argument("--firmware", default="4.5.0")
    ap.add_argument("--user", default="admin")
    ap.add_argument("--password", default="admin")
    ap.add_argument("--guest")
    ap.add_argument("--force-ssl", action="store_true")
    ARGS = ap.parse_args()
    ThreadingHTTPServer(("127.0.0.1", ARGS.port), Handler).serve_forever()
