#!/usr/bin/python3
# Stand-in for a Gizmo tank sensor reporting to MultiTankApp (the hardware device).
# Debian's /usr/bin/python3 with the standard library and python3-paho-mqtt (MQTT only).
# It reports a reading (an "Event" JSON) over TCP, TLS or MQTT and answers the app's requests
# as shared/gaps/datacomm.md section 3 describes (conventions in shared/DESIGN.md):
#   TCP/TLS: connects to the app's channel, sends "GizmoID:<id>" then the event, then answers
#            each request that arrives on that connection during its listen window.
#   MQTT:    publishes the event on <owner>/<group>/<id>/data and answers requests published to
#            <owner>/<group>/<id>/<write|command|config|waveform|history> on .../data.
# Requests: Config -> its settings; Write -> the written settings back; WaveformPing ->
# WaveformDetails + WaveformData packets; History -> TotalEvents records; Command -> an answer.
# It prints everything it sends and receives.
import argparse
import datetime
import json
import socket
import ssl
import sys
import time

EPOCH = datetime.datetime(2000, 1, 1, tzinfo=datetime.timezone.utc)
COMM_TYPE = {"tcp": 2, "tls": 3, "mqtt": 0}


def log(text):
    print(time.strftime("%H:%M:%S"), text, flush=True)


class Gizmo:
    def __init__(self, args):
        self.args = args
        self.events = 0
        self.settings = {
            "SensorInfo": {"Model": "M5110-95kHz", "SN": 123456, "SensorFmwrVer": 1.25, "GizmoID": args.id},
            "OpsControl": {"SleepInterval": 3600, "OpMode": 0, "TimeZone": -5, "AlarmLow": 15.0,
                           "AlarmHigh": 85.0, "Description": args.description, "InterMessageTO": args.intermessage},
            "Ping1": {"TxCycles_1": 1, "Threshold_1A": [75, 65, 55, 40], "ThreshDistance_1A": [48.0, 96.0, 144.0]},
        }

    def event(self, etype=None, rng=None):
        a = self.args
        self.events += 1
        now = int((datetime.datetime.now(datetime.timezone.utc) - EPOCH).total_seconds())
        status = (COMM_TYPE[a.mode] << 4) | (0x04 if a.volts < 3.4 else 0)
        return {"Type": a.type if etype is None else etype, "EventTime": now,
                "Range": a.range if rng is None else rng, "Temp": a.temp, "Volts": a.volts,
                "RSSI": a.rssi, "PingUsed": 1, "Status": "0x%04X" % status, "SigStrength": 80,
                "LastEventIndex": self.events, "EventCount": self.events, "Diag": 0}

    def report(self):
        return json.dumps({"Event": self.event()})

    def answers(self, text):
        """The messages answering one request."""
        try:
            req = json.loads(text)
        except ValueError:
            log("request is not JSON: " + text)
            return []
        req.pop("Action", None)
        if "Config" in req:
            return [json.dumps(self.settings)]
        if "WaveformPing" in req:
            ping = int(req["WaveformPing"].get("WFPing", 1))
            out = []
            for p in (range(1, 5) if ping == 5 else [ping]):
                samples = [(128 + 100 * ((i * p) % 7) // 7) % 256 for i in range(12)]
                out.append(json.dumps({"WaveformDetails": {
                    "WFPingUsed": p, "WFRange": self.args.range, "WFTemp": self.args.temp, "WFStatus": 0,
                    "WFSampleRate": 26.0, "WFSampleCount": len(samples), "WFBase": 128,
                    "WFPacketCount": 2, "BatV": self.args.volts, "PacketsOut": 0}}))
                for start in (0, 6):
                    out.append('{"WaveformData":{"WFSampleIndex":%d,"WFData":[%s]}}'
                               % (start, ", ".join(str(v) for v in samples[start:start + 6])))
            return out
        if "History" in req:
            count = max(1, min(int(req["History"].get("RequestCount", 1)), 20))
            evs = [self.event(2, self.args.range + i) for i in range(count)]
            body = ",".join(json.dumps(e) for e in evs)
            return ['{"TotalEvents":%d,"Event":[%s]}' % (count, body)]
        if "empty" in req or "Command" in req:
            return [json.dumps({"CommandResult": "OK"})]
        # a write: store the values and send them back
        for label, value in req.items():
            for section in self.settings.values():
                if label in section:
                    section[label] = value
        return [json.dumps(req)]


def split_messages(buf):
    """Whole JSON objects (braces balanced) off the front of buf."""
    msgs = []
    while True:
        buf = buf.lstrip()
        if not buf.startswith("{"):
            return msgs, buf
        depth, quoted = 0, False
        for i, c in enumerate(buf):
            if c == '"':
                quoted = not quoted
            elif not quoted and c == "{":
                depth += 1
            elif not quoted and c == "}":
                depth -= 1
                if depth == 0:
                    msgs.append(buf[:i + 1])
                    buf = buf[i + 1:]
                    break
        else:
            return msgs, buf


def run_tcp(g, args):
    host, port = args.host, args.port
    sock = socket.create_connection((host, port), timeout=10)
    if args.mode == "tls":
        ctx = ssl.SSLContext(ssl.PROTOCOL_TLS_CLIENT)
        ctx.check_hostname = False
        ctx.verify_mode = ssl.CERT_NONE
        sock = ctx.wrap_socket(sock, server_hostname=host)
        log("TLS %s %s" % (sock.version(), sock.cipher()[0]))
    log("connected to %s:%d (%s)" % (host, port, args.mode))

    def send(text):
        sock.sendall(text.encode("ascii"))
        log("sent: " + text)

    if not args.no_greeting:
        send("GizmoID:" + args.id)
        time.sleep(0.2)
    if args.junk:
        send(args.junk + "\r\n")
        time.sleep(0.2)
    send(g.report())
    sock.settimeout(0.5)
    buf = ""
    end = time.time() + args.listen
    while time.time() < end:
        try:
            data = sock.recv(16384)
        except (socket.timeout, ssl.SSLError):
            continue
        if not data:
            log("connection closed by the app")
            break
        buf += data.decode("ascii", "replace")
        msgs, buf = split_messages(buf)
        for m in msgs:
            log("received: " + m)
            if args.no_reply:
                continue
            for a in g.answers(m):
                send(a)
                time.sleep(0.1)
            end = time.time() + args.listen
    sock.close()


def run_mqtt(g, args):
    import paho.mqtt.client as mqtt
    base = "%s/%s/%s" % (args.owner, args.group, args.id)
    client = mqtt.Client(client_id="gizmo-" + args.id)

    def send(text):
        client.publish(base + "/data", text, qos=1)
        log("published %s/data: %s" % (base, text))

    def on_message(c, userdata, msg):
        kind = msg.topic.rsplit("/", 1)[-1]
        if kind == "data":
            return
        text = msg.payload.decode("utf-8", "replace")
        log("received %s: %s" % (msg.topic, text))
        if args.no_reply:
            return
        for a in g.answers(text):
            send(a)

    client.on_message = on_message
    client.connect(args.host, args.port)
    client.subscribe(base + "/+", qos=1)
    client.loop_start()
    time.sleep(0.5)
    if args.junk:
        send(args.junk)
    send(g.report())
    time.sleep(args.listen)
    client.loop_stop()
    client.disconnect()


def main():
    p = argparse.ArgumentParser(description=__doc__)
    p.add_argument("mode", choices=["tcp", "tls", "mqtt"])
    p.add_argument("--host", default="127.0.0.1")
    p.add_argument("--port", type=int, required=True, help="app channel port, or broker port for mqtt")
    p.add_argument("--id", required=True, help="Gizmo id (hex of the sensor ID bytes, or the IMEI)")
    p.add_argument("--owner", default="owner")
    p.add_argument("--group", default="group")
    p.add_argument("--range", type=float, default=42.5)
    p.add_argument("--temp", type=float, default=21.25)
    p.add_argument("--volts", type=float, default=3.61)
    p.add_argument("--rssi", type=int, default=-67)
    p.add_argument("--type", type=int, default=1, help="event type, 4 = alarm")
    p.add_argument("--description", default="Gizmo stand-in")
    p.add_argument("--intermessage", type=int, default=5, help="InterMessageTO it reports")
    p.add_argument("--listen", type=float, default=10, help="seconds to wait for requests after the last message")
    p.add_argument("--count", type=int, default=1, help="reports to send")
    p.add_argument("--interval", type=float, default=5, help="seconds between reports")
    p.add_argument("--no-greeting", action="store_true", help="TCP: send no GizmoID: line")
    p.add_argument("--no-reply", action="store_true", help="print requests but answer none")
    p.add_argument("--junk", default="", help="text that isn't JSON, sent before the report")
    args = p.parse_args()
    g = Gizmo(args)
    for n in range(args.count):
        if n:
            time.sleep(args.interval)
            args.range -= 1.0
        (run_mqtt if args.mode == "mqtt" else run_tcp)(g, args)


if __name__ == "__main__":
    main()
