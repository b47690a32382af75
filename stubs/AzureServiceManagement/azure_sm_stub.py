#!/usr/bin/env python3
"""Stand-in for the Azure classic Service Management API (management.core.windows.net), which
commands machines and cannot be had. Answers the calls 003's AzureServiceManagementClient makes
(hosted services and their deployments, role instances, role, subscription, start/shutdown/restart
role, delete deployment) from a small in-memory subscription, over HTTPS on 127.0.0.1.

Like Azure, a caller is let in only with a client certificate uploaded as a management
certificate: every *.cer (DER or PEM) in --certs-dir, read again for each request.

  python3 azure_sm_stub.py --port 9131 --certfile server.crt --keyfile server.key --certs-dir DIR
"""
import argparse, base64, ctypes, glob, hashlib, http.server, os, re, ssl, socketserver, sys

NS = 'http://schemas.microsoft.com/windowsazure'
LIBSSL = ctypes.CDLL('libssl.so.3')
ACCEPT_ANY = ctypes.CFUNCTYPE(ctypes.c_int, ctypes.c_int, ctypes.c_void_p)(lambda ok, store: 1)
CORES = {'ExtraSmall': 1, 'Small': 1, 'Medium': 2, 'Large': 4, 'ExtraLarge': 8}


def vm(name, size, ip):
    return {'name': name, 'size': size, 'ip': ip, 'status': 'ReadyRole', 'power': 'Started'}


def new_subscription(sub_id):
    return {'id': sub_id, 'services': {
        'webfarm': {'location': 'West Europe', 'deployments': [
            {'name': 'webfarm-prod', 'vms': [vm('web01', 'Small', '10.0.0.4'), vm('web02', 'Medium', '10.0.0.5')]}]},
        'db01': {'location': 'North Europe', 'deployments': [
            {'name': 'db01-prod', 'vms': [vm('db01', 'Large', '10.0.1.4')]}]},
        'empty': {'location': 'West US', 'deployments': []}}}


def esc(v):
    return str(v).replace('&', '&amp;').replace('<', '&lt;').replace('>', '&gt;')


class X(str):
    """Markup already built, put in as it is."""


def E(tag, *children, **attrs):
    a = ''.join(' %s="%s"' % (k.replace('_', ':'), v) for k, v in attrs.items())
    return X('<%s%s>%s</%s>' % (tag, a, ''.join(c if isinstance(c, X) else esc(c) for c in children), tag))


def root(x):
    """Declares the namespaces on the outermost element."""
    tag = re.match(r'<(\w+)', x).group(1)
    return x.replace('<' + tag, '<%s xmlns="%s" xmlns:i="http://www.w3.org/2001/XMLSchema-instance"' % (tag, NS), 1)


def properties(name, svc):
    return E('HostedServiceProperties', E('Description', 'Cloud service ' + name), E('Location', svc['location']),
             E('Label', name), E('Status', 'Created'), E('DateCreated', '2013-01-10T09:00:00Z'),
             E('DateLastModified', '2013-01-10T09:00:00Z'),
             E('ExtendedProperties', E('ExtendedProperty', E('Name', 'Owner'), E('Value', 'ops'))))


def instance(v):
    return E('RoleInstance', E('RoleName', v['name']), E('InstanceName', v['name']), E('InstanceStatus', v['status']),
             E('InstanceUpgradeDomain', 0), E('InstanceFaultDomain', 0), E('InstanceSize', v['size']),
             E('InstanceStateDetails', ''), E('IpAddress', v['ip']),
             E('InstanceEndpoints', E('InstanceEndpoint', E('Name', 'RDP'), E('Vip', '127.0.0.2'),
                                      E('PublicPort', 3389), E('LocalPort', 3389), E('Protocol', 'tcp'))),
             E('PowerState', v['power']), E('HostName', v['name'].upper()))


def role(v, tag='Role', **attrs):
    return E(tag, E('RoleName', v['name']), E('OperatingSystemVersion', ''), E('RoleType', 'PersistentVMRole'),
             E('ConfigurationSets', E('ConfigurationSet', E('ConfigurationSetType', 'NetworkConfiguration'),
                                      E('InputEndpoints', E('InputEndpoint', E('LocalPort', 3389), E('Name', 'RDP'),
                                                            E('Port', 3389), E('Protocol', 'tcp'), E('Vip', '127.0.0.2'))),
                                      i_type='NetworkConfigurationSet')),
             E('AvailabilitySetName', v['name'] + '-set'),
             E('DataVirtualHardDisks', E('DataVirtualHardDisk', E('HostCaching', 'None'),
                                         E('DiskLabel', base64.b64encode((v['name'] + ' data').encode()).decode()),
                                         E('DiskName', v['name'] + '-data'), E('Lun', 0), E('LogicalDiskSizeInGB', 50),
                                         E('MediaLink', 'https://storage.invalid/vhds/%s-data.vhd' % v['name']))),
             E('OSVirtualHardDisk', E('HostCaching', 'ReadWrite'), E('DiskLabel', base64.b64encode((v['name'] + ' os').encode()).decode()),
               E('DiskName', v['name'] + '-os'), E('MediaLink', 'https://storage.invalid/vhds/%s-os.vhd' % v['name']),
               E('SourceImageName', 'Windows-Server-2012-Datacenter')),
             E('RoleSize', v['size']), **attrs)


def deployment(d):
    return E('Deployment', E('Name', d['name']), E('DeploymentSlot', 'Production'), E('PrivateID', d['name'] + 'id'),
             E('Status', 'Running'), E('Label', d['name']), E('Url', 'http://%s.cloudapp.invalid/' % d['name']),
             E('Configuration', ''), E('RoleInstanceList', *[instance(v) for v in d['vms']]), E('UpgradeDomainCount', 1),
             E('RoleList', *[role(v, i_type='PersistentVMRole') for v in d['vms']]), E('SdkVersion', ''), E('Locked', 'false'),
             E('RollbackAllowed', 'false'), E('CreatedTime', '2013-01-10T09:00:00Z'),
             E('LastModifiedTime', '2013-01-10T09:00:00Z'), E('VirtualIPs', E('VirtualIP', E('Address', '127.0.0.2'))))


def service(name, svc, detail):
    parts = [E('Url', 'https://127.0.0.1/services/hostedservices/' + name), E('ServiceName', name), properties(name, svc)]
    if detail:
        parts.append(E('Deployments', *[deployment(d) for d in svc['deployments']]))
    return E('HostedService', *parts)


def subscription(sub):
    vms = [v for s in sub['services'].values() for d in s['deployments'] for v in d['vms']]
    return E('Subscription', E('SubscriptionID', sub['id']), E('SubscriptionName', 'Stand-in subscription'),
             E('SubscriptionStatus', 'Active'), E('AccountAdminLiveEmailId', 'admin@example.invalid'),
             E('ServiceAdminLiveEmailId', 'service@example.invalid'), E('MaxCoreCount', 20), E('MaxStorageAccounts', 20),
             E('MaxHostedServices', 6), E('CurrentCoreCount', sum(CORES[v['size']] for v in vms)),
             E('CurrentHostedServices', len(sub['services'])), E('CurrentStorageAccounts', 1))


OPERATIONS = {'StartRoleOperation': ('ReadyRole', 'Started'), 'ShutdownRoleOperation': ('StoppedVM', 'Stopped'),
              'RestartRoleOperation': ('ReadyRole', 'Started')}


class Handler(http.server.BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'
    timeout = 30

    def reply(self, code, body=''):
        data = ('<?xml version="1.0" encoding="utf-8"?>' + body).encode() if body else b''
        self.send_response(code)
        self.send_header('Content-Type', 'application/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def error(self, code, error_code, message):
        self.reply(code, root(E('Error', E('Code', error_code), E('Message', message))))

    def route(self, method):
        body = self.rfile.read(int(self.headers.get('Content-Length') or 0)).decode('utf-8', 'replace')
        if not self.headers.get('x-ms-version'):
            return self.error(400, 'MissingOrInvalidRequiredHeader', 'The x-ms-version header is missing.')
        path, _, query = self.path.partition('?')
        p = [s for s in path.split('/') if s]
        sub = self.server.subscription
        cert = self.connection.getpeercert(binary_form=True)
        if not p or p[0] != sub['id'] or hashlib.sha1(cert).hexdigest() not in self.server.uploaded():
            return self.error(403, 'ForbiddenError', 'The server failed to authenticate the request.')
        if method == 'GET' and len(p) == 1:
            return self.reply(200, root(subscription(sub)))
        if p[1:3] != ['services', 'hostedservices']:
            return self.error(404, 'ResourceNotFound', 'The requested resource does not exist.')
        if method == 'GET' and len(p) == 3:
            return self.reply(200, root(E('HostedServices', *[service(n, s, False) for n, s in sub['services'].items()])))
        svc = sub['services'].get(p[3])
        if svc is None:
            return self.error(404, 'ResourceNotFound', 'The hosted service does not exist.')
        if method == 'GET' and len(p) == 4:
            return self.reply(200, root(service(p[3], svc, 'embed-detail=true' in query.lower())))
        dep = next((d for d in svc['deployments'] if len(p) > 5 and d['name'] == p[5]), None)
        if dep is None:
            return self.error(404, 'ResourceNotFound', 'The deployment does not exist.')
        if len(p) == 6:
            return self.reply(200, root(deployment(dep)))
        v = next((v for v in dep['vms'] if len(p) > 7 and v['name'] == p[7]), None)
        if v is None:
            return self.error(404, 'ResourceNotFound', 'The role does not exist.')
        if method == 'GET' and p[6] == 'roles' and len(p) == 8:
            return self.reply(200, root(role(v, 'PersistentVMRole')))
        if method == 'DELETE' and p[6] == 'roles' and len(p) == 8:
            dep['vms'].remove(v)
            return self.reply(202)
        op = re.search(r'<OperationType>(\w+)</OperationType>', body)
        if method == 'POST' and p[6:] == ['roleinstances', v['name'], 'Operations'] and op and op.group(1) in OPERATIONS:
            v['status'], v['power'] = OPERATIONS[op.group(1)]
            return self.reply(202)
        return self.error(400, 'BadRequest', 'The request is not supported.')

    def do_GET(self):
        self.route('GET')

    def do_POST(self):
        self.route('POST')

    def do_DELETE(self):
        self.route('DELETE')


class Server(socketserver.ThreadingMixIn, http.server.HTTPServer):
    daemon_threads = True

    def get_request(self):
        sock, addr = self.socket.accept()
        # The handshake is made by the request's own thread, when it first reads.
        return self.context.wrap_socket(sock, server_side=True, do_handshake_on_connect=False), addr

    def uploaded(self):
        """SHA-1 thumbprints of the management certificates (*.cer, DER or PEM) in --certs-dir."""
        result = set()
        for f in glob.glob(os.path.join(self.args.certs_dir, '*.cer')):
            data = open(f, 'rb').read()
            der = ssl.PEM_cert_to_DER_cert(data.decode()) if b'-----BEGIN' in data else data
            result.add(hashlib.sha1(der).hexdigest())
        return result


def main():
    ap = argparse.ArgumentParser()
    ap.add_argument('--port', type=int, default=9131)
    ap.add_argument('--certfile', required=True)
    ap.add_argument('--keyfile', required=True)
    ap.add_argument('--certs-dir', required=True)
    ap.add_argument('--subscription', default='0a1b2c3d-4e5f-4a6b-8c7d-9e0f1a2b3c4d')
    args = ap.parse_args()
    server = Server(('127.0.0.1', args.port), Handler)
    server.args = args
    server.context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    server.context.load_cert_chain(args.certfile, args.keyfile)
    # Azure matches the client certificate with the uploaded ones by thumbprint (see route), not by a
    # chain or key usage: OpenSSL is told to ask for a certificate and to take any.
    LIBSSL.SSL_CTX_set_verify(ctypes.c_void_p.from_address(id(server.context) + object.__basicsize__), 3, ACCEPT_ANY)
    server.subscription = new_subscription(args.subscription)
    print('Azure Service Management stand-in on https://127.0.0.1:%d' % args.port, flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
