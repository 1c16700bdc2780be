#!/usr/bin/python3
# Stand-in for the SMTP server that Email.cs names (smtp-mail.outlook.com, port 587, STARTTLS,
# user name and password): Debian's /usr/bin/python3 with python3-aiosmtpd. It listens on
# 127.0.0.1:587 (the host name is mapped to 127.0.0.1 in /etc/hosts by start_smtp.sh), offers
# STARTTLS with the given certificate (TLS 1.0 allowed, the only version Mono's SmtpClient
# offers), accepts any user name and password once TLS is on, and stores each message it is
# given as one file <folder>/<time>_<n>.eml: the envelope sender and recipients as
# X-Envelope-From / X-Envelope-To lines, then the message as received.
import argparse
import os
import ssl
import threading
import time

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult


class StoreMessages:
    def __init__(self, folder):
        self.folder = folder
        self.count = 0

    async def handle_DATA(self, server, session, envelope):
        self.count += 1
        name = os.path.join(self.folder, "%d_%04d.eml" % (time.time_ns(), self.count))
        head = "X-Envelope-From: %s\r\nX-Envelope-To: %s\r\n" % (envelope.mail_from, ", ".join(envelope.rcpt_tos))
        with open(name + ".part", "wb") as f:
            f.write(head.encode("ascii") + envelope.original_content)
        os.rename(name + ".part", name)
        print("stored %s from %s to %s" % (name, envelope.mail_from, envelope.rcpt_tos), flush=True)
        return "250 Message accepted for delivery"


def any_login(server, session, envelope, mechanism, auth_data):
    return AuthResult(success=True)


def main():
    ap = argparse.ArgumentParser()
    ap.add_argument("--host", default="127.0.0.1")
    ap.add_argument("--port", type=int, default=587)
    ap.add_argument("--name", default="smtp-mail.outlook.com", help="host name the server greets with")
    ap.add_argument("--cert", required=True)
    ap.add_argument("--key", required=True)
    ap.add_argument("--mail", required=True, help="folder for the stored messages")
    args = ap.parse_args()
    os.makedirs(args.mail, exist_ok=True)

    tls = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    tls.minimum_version = ssl.TLSVersion.TLSv1
    tls.set_ciphers("DEFAULT:@SECLEVEL=0")
    tls.load_cert_chain(args.cert, args.key)

    controller = Controller(StoreMessages(args.mail), hostname=args.host, port=args.port,
                            server_hostname=args.name, tls_context=tls, require_starttls=True,
                            authenticator=any_login, auth_require_tls=True)
    controller.start()
    print("listening %s:%d, messages in %s" % (args.host, args.port, args.mail), flush=True)
    threading.Event().wait()


if __name__ == "__main__":
    main()
