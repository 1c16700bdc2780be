#!/usr/bin/python3
# Stand-in for a Gizmo tank sensor being provisioned by GizmoProvision (the hardware device).
# Debian's /usr/bin/python3, standard library only.
#   ap:   the Gizmo in provisioning (access point) mode: listens on its AP port (28050) and takes
#         each provisioning connection of GizmoProvision (GPTcpClient.connect / send_request).
#   cell: the Gizmo on a cell network: connects to GizmoProvision's cell port (WorkingPortCell),
#         sends "GizmoID:<15-digit IMEI>" and takes the provisioning sent back on that connection.
# Provisioning arrives as JSON ({"provision":{"wifi_0":{...},...}}, one object a message) or as
# binary records (function code byte, 16-bit little-endian length, data), as send_prov writes
# them. Each object received is printed as one line: <name> <its fields as JSON>.
import argparse
import json
import socket
import sys
import time


def say(text):
    print(text, flush=True)


class JsonObjects:
    """Cuts the JSON stream into its provisioning objects (the members of "provision")."""

    def __init__(self):
        self.text = ""
        self.depth = 0
        self.in_string = False
        self.escape = False
        self.key = None
        self.start = None
        self.token = None

    def feed(self, data):
        for ch in data.decode("ascii", "replace"):
            self.text += ch
            if self.in_string:
                if self.escape:
                    self.escape = False
                elif ch == "\\":
                    self.escape = True
                elif ch == '"':
                    self.in_string = False
                    if self.depth == 2 and self.start is None:
                        self.key = self.text[self.token:-1]
                continue
            if ch == '"':
                self.in_string = True
                self.token = len(self.text)
            elif ch == "{":
                self.depth += 1
                if self.depth == 3:
                    self.start = len(self.text) - 1
            elif ch == "}":
                self.depth -= 1
                if self.depth == 2 and self.start is not None:
                    fields = json.loads(self.text[self.start:])
                    say("%s %s" % (self.key, json.dumps(fields)))
                    self.start = None
                elif self.depth == 0:
                    json.loads(self.text)
                    say("end of provisioning")


class BinaryObjects:
    """Cuts the binary record stream into its provisioning objects."""

    def __init__(self):
        self.buf = b""
        self.name = None
        self.fields = {}
        self.label = None

    def flush(self):
        if self.name is not None:
            say("%s %s" % (self.name, json.dumps(self.fields)))
        self.name, self.fields, self.label = None, {}, None

    def feed(self, data):
        self.buf += data
        while len(self.buf) >= 3:
            code = self.buf[0]
            size = int.from_bytes(self.buf[1:3], "little")
            if len(self.buf) < 3 + size:
                return
            value = self.buf[3:3 + size].rstrip(b"\0").decode("ascii", "replace")
            self.buf = self.buf[3 + size:]
            if code == 0:
                self.flush()
                self.name = value
            elif code == 1:
                self.label = value
            elif code in (2, 3):
                self.fields[self.label] = value
            elif code == 4:
                self.flush()
                say("end of provisioning")


def take_provisioning(conn, wait):
    """Reads one connection until GizmoProvision closes it (or `wait` seconds pass in silence)."""
    conn.settimeout(wait)
    parser = None
    while True:
        try:
            data = conn.recv(4096)
        except socket.timeout:
            say("no more data within %d s" % wait)
            break
        if not data:
            break
        if parser is None:
            parser = BinaryObjects() if data[0] == 0 else JsonObjects()
            say("format %s" % ("binary" if isinstance(parser, BinaryObjects) else "json"))
        parser.feed(data)
    if isinstance(parser, BinaryObjects):
        parser.flush()
    say("connection closed")
    conn.close()


def main():
    ap = argparse.ArgumentParser(description=__doc__)
    ap.add_argument("mode", choices=["ap", "cell"])
    ap.add_argument("--host", default="127.0.0.1")
    ap.add_argument("--port", type=int, help="28050 (ap) or 28051 (cell)")
    ap.add_argument("--imei", default="356938035643809")
    ap.add_argument("--count", type=int, default=0, help="ap: connections to take, 0 = no end")
    ap.add_argument("--wait", type=int, default=60, help="seconds to wait for 001")
    args = ap.parse_args()

    if args.mode == "ap":
        srv = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
        srv.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
        srv.bind((args.host, args.port or 28050))
        srv.listen(1)
        say("listening %s:%d" % (args.host, args.port or 28050))
        taken = 0
        while args.count == 0 or taken < args.count:
            conn, peer = srv.accept()
            say("connection from %s:%d" % peer)
            take_provisioning(conn, args.wait)
            taken += 1
        srv.close()
    else:
        deadline = time.time() + args.wait
        while True:
            try:
                conn = socket.create_connection((args.host, args.port or 28051), timeout=5)
                break
            except OSError:
                if time.time() > deadline:
                    say("GizmoProvision not listening")
                    sys.exit(1)
                time.sleep(0.5)
        conn.sendall(("GizmoID:%s" % args.imei).encode("ascii"))
        say("sent GizmoID:%s" % args.imei)
        take_provisioning(conn, args.wait)


if __name__ == "__main__":
    main()
