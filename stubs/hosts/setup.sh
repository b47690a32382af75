#!/bin/sh
# Real hosts for the 006_Rebex/020_ConnectionTester tests on 127.0.0.1: Debian's OpenSSH server
# (ports 22 and 9150) and net-snmp's snmpd (udp 161 and 9151), with test users. The scanners call
# port 22 and 161 where the code names no port. Run as root on a new machine: sh stubs/hosts/setup.sh
# Stop again: sh stubs/hosts/setup.sh stop
set -e
HERE=$(cd "$(dirname "$0")" && pwd)
DIR=${HOSTS_DIR:-/var/tmp/tester-hosts}
if [ "$1" = stop ]; then
  [ -f "$DIR/sshd.pid" ] && kill "$(cat "$DIR/sshd.pid")" || true
  [ -f "$DIR/snmpd.pid" ] && kill "$(cat "$DIR/snmpd.pid")" || true
  exit 0
fi
command -v sshd >/dev/null && command -v snmpd >/dev/null && command -v sudo >/dev/null || \
  { apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q openssh-server snmpd sudo; }
mkdir -p "$DIR" /run/sshd

# Users: tester (shell commands), drac (a management controller's SMASH CLP prompt), mac (macOS
# system_profiler). All use the password Tester-Pass1.
install -m 755 "$HERE/system_profiler" /usr/local/bin/system_profiler
install -m 755 "$HERE/smclp-shell.sh" /usr/local/bin/smclp-shell
grep -q smclp-shell /etc/shells || echo /usr/local/bin/smclp-shell >> /etc/shells
for u in tester drac mac; do
  id "$u" >/dev/null 2>&1 || useradd -m -s /bin/bash "$u"
  echo "$u:Tester-Pass1" | chpasswd
done
usermod -s /usr/local/bin/smclp-shell drac
usermod -aG sudo tester

[ -f "$DIR/ssh_host_ed25519_key" ] || ssh-keygen -q -t ed25519 -N '' -f "$DIR/ssh_host_ed25519_key"
[ -f "$DIR/ssh_host_rsa_key" ] || ssh-keygen -q -t rsa -b 2048 -N '' -f "$DIR/ssh_host_rsa_key"
cat > "$DIR/sshd_config" <<CONF
ListenAddress 127.0.0.1:22
ListenAddress 127.0.0.1:9150
HostKey $DIR/ssh_host_ed25519_key
HostKey $DIR/ssh_host_rsa_key
PidFile $DIR/sshd.pid
PasswordAuthentication yes
KbdInteractiveAuthentication yes
UsePAM yes
Ciphers +aes128-cbc,aes192-cbc,aes256-cbc,3des-cbc
Subsystem sftp internal-sftp
CONF
[ -f "$DIR/sshd.pid" ] && kill "$(cat "$DIR/sshd.pid")" 2>/dev/null && sleep 1 || true
/usr/sbin/sshd -f "$DIR/sshd_config"

# snmpd: v1/v2c community "public", v3 users for each security level set up here.
cat > "$DIR/snmpd.conf" <<CONF
sysLocation Test rack 1
sysContact tester@example.org
sysName tester-host
rocommunity public 127.0.0.1
rouser md5des priv
rouser shaaes priv
rouser md5auth auth
createUser md5des MD5 Auth-Pass1 DES Priv-Pass1
createUser shaaes SHA Auth-Pass1 AES Priv-Pass1
createUser md5auth MD5 Auth-Pass1
CONF
[ -f "$DIR/snmpd.pid" ] && kill "$(cat "$DIR/snmpd.pid")" 2>/dev/null && sleep 1 || true
/usr/sbin/snmpd -C -c "$DIR/snmpd.conf" -p "$DIR/snmpd.pid" \
  -Lf "$DIR/snmpd.log" udp:127.0.0.1:161,udp:127.0.0.1:9151
sleep 1
echo "sshd on 127.0.0.1:22,9150 and snmpd on udp 127.0.0.1:161,9151 are running"
