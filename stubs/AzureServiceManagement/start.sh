#!/bin/sh
# Starts the Azure Service Management stand-in: start.sh [PORT]   (then AZURE_MANAGEMENT_URL=https://127.0.0.1:PORT)
# Makes a self-signed certificate for 127.0.0.1 once and lets Mono trust it (cert-sync), since the client
# installs no certificate callback (a CA certificate, as Mono's store takes no other). cert-sync --user
# keeps only the certificates it is given, so the ESX stand-in's certificate, when there is one, goes with it.
# Management certificates ("uploaded" .cer files) go into $AZURE_SM_DIR/certs.
PORT=${1:-9130}
DIR=$(cd "$(dirname "$0")" && pwd)
CERTS=${AZURE_SM_DIR:-/tmp/azure-sm-stand-in}
mkdir -p "$CERTS/certs"
(
  flock 9
  if [ ! -f "$CERTS/cert.pem" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=Azure Service Management stand-in" \
      -addext "subjectAltName=IP:127.0.0.1,DNS:127.0.0.1,DNS:localhost" -addext "basicConstraints=critical,CA:TRUE" \
      -keyout "$CERTS/key.pem" -out "$CERTS/cert.pem" 2>/dev/null
  fi
  cat "$CERTS/cert.pem" $(ls /tmp/esx-stand-in/cert.pem 2>/dev/null) > "$CERTS/trust.pem"
  cert-sync --user "$CERTS/trust.pem" >/dev/null
) 9>"$CERTS/lock"
exec python3 "$DIR/azure_sm_stub.py" --port "$PORT" --certfile "$CERTS/cert.pem" --keyfile "$CERTS/key.pem" --certs-dir "$CERTS/certs"
