#!/usr/bin/env python3
"""Stand-in for the vendor's RemoteDesktop relay web service (SOAP 1.1, document/literal, namespace
http://service.example/RemoteDesktop), which the RemoteDesktop client of
013_ELLEDEXMonitorCommandTasksWSRemo calls. Written from that client's calls.

It relays what an agent sends to the viewers (clients) that subscribed to it, and the viewers'
input events back to the agent. Each call's payload is kept as the XML it came in and handed out
as-is, one item per pull, oldest first; a pull with nothing waiting answers no value.
Every call carries a username and password; others are refused with a SOAP fault.

Usage: python3 remote_desktop_service.py PORT USERNAME PASSWORD   (listens on 127.0.0.1)
"""
import sys
import threading
import xml.etree.ElementTree as ET
from collections import deque
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

NS = "http://service.example/RemoteDesktop"
SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
ET.register_namespace("soap", SOAP)
ET.register_namespace("", NS)


class Fault(Exception):
    pass


class Relay:
    def __init__(self, username, password):
        self.username, self.password = username, password
        self.lock = threading.Lock()
        self.agents = {}        # agent id -> RDAgent element
        self.agent_events = {}  # agent id -> deque of RDAgentEvents elements
        self.clients = {}       # client id -> agent id
        self.client_queues = {} # (client id, kind) -> deque of elements

    def agent(self, agent_id):
        if agent_id not in self.agents:
            raise Fault("Unknown agent: %s" % agent_id)
        return self.agents[agent_id]

    def client_agent(self, client_id):
        if client_id not in self.clients:
            raise Fault("Unknown client: %s" % client_id)
        return self.clients[client_id]

    def to_clients(self, agent_id, kind, item):
        self.agent(agent_id)
        for client_id, subscribed in self.clients.items():
            if subscribed == agent_id:
                self.client_queues.setdefault((client_id, kind), deque()).append(item)

    def pull(self, client_id, kind):
        self.client_agent(client_id)
        queue = self.client_queues.get((client_id, kind))
        return queue.popleft() if queue else None

    def call(self, op, p):
        """Runs one operation; p maps parameter names to elements. Returns the result element or None."""
        text = lambda name: (p[name].text or "") if name in p else ""
        if text("username") != self.username or text("password") != self.password:
            raise Fault("Invalid username or password.")
        if op == "SendAgentInfo":
            agent_id = p["agent"].findtext("{%s}Id" % NS)
            if not agent_id:
                raise Fault("The agent has no Id.")
            self.agents[agent_id] = p["agent"]
            self.agent_events.setdefault(agent_id, deque())
        elif op == "SendAgentFrameBufferUpdate":
            self.to_clients(text("agentId"), "buffer", p["update"])
        elif op == "SendAgentCursorUpdate":
            self.to_clients(text("agentId"), "cursor", p["update"])
        elif op == "SendAgentUpdateToClients":
            self.to_clients(text("agentId"), "updates", p["updates"])
        elif op == "GetAgentEvents":
            self.agent(text("agentId"))
            queue = self.agent_events[text("agentId")]
            return queue.popleft() if queue else None
        elif op == "SendClientEventsToAgent":
            self.agent_events[self.client_agent(text("clientId"))].append(p["events"])
        elif op == "SubscribeClient":
            agent = self.agent(text("agentId"))
            client_id = p["client"].findtext("{%s}Id" % NS)
            if not client_id:
                raise Fault("The client has no Id.")
            self.clients[client_id] = text("agentId")
            return agent
        elif op == "UnsubscribeClient":
            self.client_agent(text("clientId"))
            del self.clients[text("clientId")]
            for key in [k for k in self.client_queues if k[0] == text("clientId")]:
                del self.client_queues[key]
        elif op == "GetClientCursorUpdates":
            return self.pull(text("clientId"), "cursor")
        elif op == "GetClientBufferUpdate":
            return self.pull(text("clientId"), "buffer")
        elif op == "GetClientUpdates":
            return self.pull(text("clientId"), "updates")
        else:
            raise Fault("Unknown operation: %s" % op)
        return None


def envelope(content):
    env = ET.Element("{%s}Envelope" % SOAP)
    ET.SubElement(env, "{%s}Body" % SOAP).append(content)
    return b'<?xml version="1.0" encoding="utf-8"?>' + ET.tostring(env)


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        try:
            request = ET.fromstring(body).find("{%s}Body" % SOAP)[0]
            op = request.tag.split("}")[1]
            params = {child.tag.split("}")[1]: child for child in request}
            with relay.lock:
                result = relay.call(op, params)
            response = ET.Element("{%s}%sResponse" % (NS, op))
            if result is not None:
                wrapped = ET.SubElement(response, "{%s}%sResult" % (NS, op))
                wrapped.extend(list(result))
            self.answer(200, envelope(response))
        except Exception as e:
            fault = ET.Element("{%s}Fault" % SOAP)
            ET.SubElement(fault, "faultcode").text = "soap:Server"
            ET.SubElement(fault, "faultstring").text = str(e) if isinstance(e, Fault) else "Server error: %r" % e
            ET.SubElement(fault, "detail")
            self.answer(500, envelope(fault))

    def answer(self, status, data):
        self.send_response(status)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    relay = Relay(sys.argv[2], sys.argv[3])
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
