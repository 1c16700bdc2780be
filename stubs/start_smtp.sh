#!/bin/bash
# Sets up and starts the SMTP stand-in (stubs/smtp_server.py) for the server that Email.cs names;
# safe to run again. Makes a certificate for that host name, maps the name to 127.0.0.1 in
# /etc/hosts, makes Mono trust the certificate (cert-sync), starts the server in the background
# and waits until it listens. Needs root, openssl, python3-aiosmtpd, mono (cert-sync).
# Messages land in $GIZMO_SMTP_DIR/mail (default /tmp/gizmo_smtp/mail), one file each.
set -euo pipefail
HOST=smtp-mail.outlook.com
DIR=${GIZMO_SMTP_DIR:-/tmp/gizmo_smtp}
STUBS=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$DIR/mail"

if [ ! -s "$DIR/cert.pem" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -sha256 -days 3650 -subj "/CN=$HOST" \
        -addext "subjectAltName=DNS:$HOST" -keyout "$DIR/key.pem" -out "$DIR/cert.pem" 2>/dev/null
fi
grep -q "^127\.0\.0\.1[[:space:]].*\b$HOST\b" /etc/hosts || echo "127.0.0.1 $HOST" >> /etc/hosts
cert-sync --quiet "$DIR/cert.pem" >/dev/null

listening() { (exec 3<>/dev/tcp/127.0.0.1/587) 2>/dev/null; }
if ! listening; then
    nohup /usr/bin/python3 "$STUBS/smtp_server.py" --cert "$DIR/cert.pem" --key "$DIR/key.pem" \
        --mail "$DIR/mail" >> "$DIR/server.log" 2>&1 &
    for i in $(seq 1 100); do
        listening && break
        sleep 0.2
    done
fi
listening || { echo "SMTP stand-in did not start; see $DIR/server.log" >&2; exit 1; }
echo "SMTP stand-in listening on $HOST:587 (127.0.0.1), messages in $DIR/mail"
