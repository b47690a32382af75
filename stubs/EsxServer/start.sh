#!/bin/sh
# Starts the ESX/vCenter stand-in: start.sh [PORT] [host|vcenter]
# Makes a self-signed certificate for 127.0.0.1 once and lets Mono trust it (cert-sync), since the
# clients install no certificate callback.
PORT=${1:-9100}
ROLE=${2:-host}
DIR=$(cd "$(dirname "$0")" && pwd)
CERTS=${ESX_CERT_DIR:-/tmp/esx-stand-in}
mkdir -p "$CERTS"
(
  flock 9
  if [ ! -f "$CERTS/cert.pem" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=127.0.0.1" \
      -addext "subjectAltName=IP:127.0.0.1,DNS:127.0.0.1,DNS:localhost" -addext "basicConstraints=critical,CA:TRUE" \
      -keyout "$CERTS/key.pem" -out "$CERTS/cert.pem" 2>/dev/null
  fi
  cert-sync --user "$CERTS/cert.pem" >/dev/null
) 9>"$CERTS/lock"
exec python3 "$DIR/esx_server.py" "$PORT" "$CERTS/cert.pem" "$CERTS/key.pem" --role "$ROLE"
