#!/usr/bin/env python3
# Stand-in for the scanner server, for running and testing the MiveTo scanner client without the
# real one. From in-memory state seeded by seed.json it serves, on this machine only:
#   - the SOAP 1.1 ScannerService (12 operations) over HTTPS at
#     /BELVERIX/Soltetia.BELVERIX.MessageHandler/ScannerService/
#   - the update check under /BELVERIX/wwwservice/: scannerupdates.xml and the package it names
#   - SNTP over UDP (a stratum-1 server telling this machine's clock)
# Python 3 standard library only. One line per call is printed to stdout.
import argparse
import datetime
import json
import os
import re
import secrets
import socket
import ssl
import struct
import sys
import threading
import time
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

HERE = os.path.dirname(os.path.abspath(__file__))
SERVICE_PATH = "/BELVERIX/Soltetia.BELVERIX.MessageHandler/ScannerService"
UPDATE_PATH = "/BELVERIX/wwwservice/"
UPDATE_INFO = "scannerupdates.xml"
SOAP_NS = "http://schemas.xmlsoap.org/soap/envelope/"
TNS = "http://tempuri.org/"
XSI = "http://www.w3.org/2001/XMLSchema-instance"

ENUMS = {
    "FlightState": ["None", "Open", "ReadyToClose", "Closed", "Departed"],
    "LoadingMode": ["None", "LoadAll", "ExtaSecure"],
    "BagState": ["None", "LoadAllowed", "Loaded", "RequestUnload", "Unloaded"],
    "BaggageSource": ["None", "Transfer"],
    "BaggageType": ["None", "Mixed", "Terminating", "ShortConnection", "Transfer"],
    "LocationType": ["BagTag", "ULD"],
    "FlightType": ["Departure", "Arrival"],
}

# The members of each data class, in the order the C# class declares them, with their kind:
# int, str, bool, time (DateTime), an ENUMS name, or ?int / ?bool for a nullable (sent as xsi:nil).
FLIGHT = [("Id", "int"), ("Flight", "str"), ("DeptDate", "time"), ("Origin", "str"),
          ("Destination", "str"), ("IsArrival", "bool"), ("State", "FlightState"),
          ("LoadingMode", "LoadingMode")]
BAG = [("Id", "int"), ("FlightId", "int"), ("TagNr", "str"), ("State", "BagState"),
       ("LocationId", "?int"), ("LoadData", "str"), ("Destination", "str"), ("LastOnward", "str"),
       ("BaggageClass", "str"), ("ExceptionData", "str"), ("BaggageSource", "BaggageSource"),
       ("FromSafeCity", "?bool"), ("SecurityChecked", "bool"), ("ScannerId", "str"),
       ("ScanTime", "time"), ("ScannedBy", "str"), ("UpdateVersion", "int"), ("IsDeleted", "bool")]
LOCATION = [("Id", "int"), ("LocationType", "LocationType"), ("ULDNr", "str"),
            ("CompartmentNr", "str"), ("Destination", "str"), ("Classes", "str"),
            ("BaggageType", "BaggageType"), ("BaggageSubType", "str"), ("MaxCount", "?int"),
            ("MaxWeight", "?int"), ("State", "int"), ("Comment", "str"), ("UpdateVersion", "int"),
            ("IsDeleted", "bool")]
SETTING = [("Name", "str"), ("Value", "str")]
SUBTYPE = [("Airline", "str"), ("Types", "str"), ("IsEditable", "bool")]
KEYVALUE = [("key", "str"), ("value", "bool")]
# What an update of a known bag takes over from the client's copy.
BAG_SCAN_FIELDS = ("State", "LocationId", "LoadData", "ScannerId", "ScanTime", "ScannedBy",
                   "SecurityChecked")


PRINT_LOCK = threading.Lock()


def say(line):
    """One whole line to stdout, also when connection threads print at the same time."""
    with PRINT_LOCK:
        print(line, flush=True)


class Fault(Exception):
    def __init__(self, code, reason):
        super().__init__(reason)
        self.code, self.reason = code, reason


# ---- values: XML text <-> Python ----------------------------------------------------------------

TIME_RE = re.compile(r"(\d{4})-(\d\d)-(\d\d)(?:[T ](\d\d):(\d\d)(?::(\d\d)(?:\.(\d+))?)?)?"
                     r"\s*(Z|[+-]\d\d:?\d\d)?$")
CLOCK_RE = re.compile(r"(\d{1,2}):(\d\d)(?::(\d\d))?$")


def default(kind):
    if kind.startswith("?"):
        return None
    if kind in ENUMS:
        return ENUMS[kind][0]
    return {"int": 0, "str": "", "bool": False, "time": datetime.datetime(1, 1, 1)}[kind]


def parse_time(text, today=None):
    """ISO 8601 with or without fraction and offset (an offset is turned into local time), or,
    given today (seed data), a bare time of day such as "10:30"."""
    m = CLOCK_RE.match(text) if today else None
    if m:
        return datetime.datetime.combine(today, datetime.time(*(int(g or 0) for g in m.groups())))
    m = TIME_RE.match(text)
    if not m:
        raise ValueError("bad DateTime %r" % text)
    y, mo, d, h, mi, s, frac, tz = m.groups()
    t = datetime.datetime(int(y), int(mo), int(d), int(h or 0), int(mi or 0), int(s or 0),
                          int((frac or "0")[:6].ljust(6, "0")))
    if tz and t.year > 1:
        minutes = 0 if tz == "Z" else (int(tz[1:3]) * 60 + int(tz[-2:])) * (1 if tz[0] == "+" else -1)
        utc = (t - datetime.timedelta(minutes=minutes)).replace(tzinfo=datetime.timezone.utc)
        t = utc.astimezone().replace(tzinfo=None)
    return t


def convert(kind, value, today=None):
    """Checks and converts a value from the seed or the text of a request element."""
    if value is None:
        if kind.startswith("?") or kind == "str":
            return None
        raise ValueError("no value for a %s" % kind)
    kind = kind.lstrip("?")
    if kind == "str":
        return str(value)
    if kind == "time":
        return value if isinstance(value, datetime.datetime) else parse_time(value.strip(), today)
    if kind == "bool":
        if isinstance(value, bool):
            return value
        if value.strip() in ("true", "1", "false", "0"):
            return value.strip() in ("true", "1")
        raise ValueError("bad boolean %r" % value)
    if kind == "int":
        return int(value)
    if value.strip() in ENUMS[kind]:
        return value.strip()
    raise ValueError("bad %s value %r" % (kind, value))


def local(tag):
    return tag.rsplit("}", 1)[-1]


def child(el, name):
    return next((c for c in el if local(c.tag) == name), None)


def read_value(el, name, kind):
    """The value of child element name; absent means "not specified" and gives the default."""
    c = child(el, name)
    if c is None:
        return default(kind)
    if c.get("{%s}nil" % XSI) == "true":
        return convert(kind, None)
    return convert(kind, c.text or "")


def read_object(el, fields):
    """The members the client sent (omitted ones are left out of the dict)."""
    return {name: read_value(el, name, kind) for name, kind in fields if child(el, name) is not None}


def esc(text):
    return str(text).replace("&", "&amp;").replace("<", "&lt;").replace(">", "&gt;")


def value_xml(name, kind, value):
    if value is None and kind.startswith("?"):
        return '<%s xsi:nil="true" xmlns:xsi="%s"/>' % (name, XSI)
    if value is None:
        value = default(kind)
    if isinstance(value, bool):
        text = "true" if value else "false"
    elif isinstance(value, datetime.datetime):
        text = value.isoformat(timespec="seconds")
    else:
        text = esc(value)
    return "<%s>%s</%s>" % (name, text, name)


def object_xml(tag, fields, obj):
    return "<%s>%s</%s>" % (tag, "".join(value_xml(n, k, obj.get(n)) for n, k in fields), tag)


def array_xml(tag, item, fields, objs):
    return "<%s>%s</%s>" % (tag, "".join(object_xml(item, fields, o) for o in objs), tag)


def envelope(inner):
    return '<s:Envelope xmlns:s="%s"><s:Body>%s</s:Body></s:Envelope>' % (SOAP_NS, inner)


def fault_xml(code, reason):
    return envelope('<s:Fault><faultcode>s:%s</faultcode><faultstring xml:lang="en-US">%s'
                    '</faultstring></s:Fault>' % (code, esc(reason)))


# ---- the service's state and operations ---------------------------------------------------------

class Call:
    """What one call prints: the operation, its arguments and its outcome."""
    def __init__(self, op):
        self.op, self.words, self.result, self.token = op, [], "ok", ""


class Store:
    def __init__(self, seed, today):
        self.lock = threading.Lock()
        self.version = 0  # the one global update counter
        self.tokens = {}  # security token -> user name
        self.users = {u["name"]: u for u in seed["users"]}
        self.settings = [{"Name": k, "Value": str(v)} for k, v in seed["settings"].items()]
        self.subtypes = [self.fill(SUBTYPE, s, today) for s in seed.get("baggageSubTypes", [])]
        self.flights, self.locations, self.bags = {}, {}, {}
        for f in seed["flights"]:
            flight = self.fill(FLIGHT, dict(f, DeptDate=f["Time"]), today)
            self.add(self.flights, flight, "flight")
            for loc in f.get("locations", []):
                self.add(self.locations, self.fill(LOCATION, loc, today, _flight=flight["Id"]),
                         "location")
            for bag in f.get("bags", []):
                self.add(self.bags, self.fill(BAG, bag, today, FlightId=flight["Id"]), "bag")
                loc = self.locations.get(bag.get("LocationId"))
                if bag.get("LocationId") is not None and (not loc or loc["_flight"] != flight["Id"]):
                    raise ValueError("seed: bag %s has a location not on its flight" % bag["Id"])

    def fill(self, fields, src, today, **extra):
        """A seed row with every member; rows that carry an UpdateVersion get the next one."""
        row = {n: convert(k, src[n], today) if n in src else default(k) for n, k in fields}
        row.update(extra)
        if "UpdateVersion" in row:
            row["UpdateVersion"] = self.next_version()
        return row

    @staticmethod
    def add(table, row, kind):
        if row["Id"] <= 0 or row["Id"] in table:
            raise ValueError("seed: %s Id %s is missing or used twice" % (kind, row["Id"]))
        table[row["Id"]] = row

    def next_version(self):
        self.version += 1
        return self.version

    def user_of(self, call, req):
        call.token = read_value(req, "SecurityToken", "str") or ""
        user = self.tokens.get(call.token)
        if user is None:
            raise Fault("Client.Authentication", "Not logged in")
        call.words.append("user=" + user)
        return user

    def flight_of(self, call, req, name):
        flight_id = read_value(req, name, "int")
        call.words.append("flight=%d" % flight_id)
        return flight_id

    def token_xml(self, call):
        return value_xml("SecurityToken", "str", call.token)

    def todays_flights(self, flight_type=None):
        return sorted((f for f in self.flights.values() if flight_type is None
                       or f["IsArrival"] == (flight_type == "Arrival")),
                      key=lambda f: (f["DeptDate"], f["Id"]))

    # Each operation takes the Call and the request element and returns the response's members.

    def Login(self, call, req):
        name, password = read_value(req, "userName", "str"), read_value(req, "Password", "str")
        call.words += ["user=%s" % name, "device=%s" % read_value(req, "DeviceName", "str"),
                       "version=%s" % read_value(req, "Version", "str")]
        user = self.users.get(name)
        if user is None or str(user.get("password")) != password:
            raise Fault("Client.Authentication", "Wrong user name or password")
        token = secrets.token_hex(16)
        self.tokens[token] = name
        call.result = "token %s..." % token[:8]
        return [value_xml("LoginResult", "str", token)]

    def Logout(self, call, req):
        self.user_of(call, req)
        del self.tokens[call.token]
        return []

    def GetAllowedUsers(self, call, req):
        call.words.append("device=%s" % read_value(req, "DeviceName", "str"))
        call.result = "%d users" % len(self.users)
        return ["<GetAllowedUsersResult>%s</GetAllowedUsersResult>"
                % "".join(value_xml("string", "str", u) for u in self.users)]

    def GetSecuritySettings(self, call, req):
        user = self.user_of(call, req)
        pairs = [{"key": k, "value": bool(v)} for k, v in self.users[user].get("security", {}).items()]
        call.result = ", ".join("%s=%s" % (p["key"], p["value"]) for p in pairs) or "none"
        return [array_xml("GetSecuritySettingsResult", "KeyValuePairOfstringboolean", KEYVALUE,
                          pairs), self.token_xml(call)]

    def GetSettings(self, call, req):
        self.user_of(call, req)
        call.result = "%d settings" % len(self.settings)
        return [array_xml("GetSettingsResult", "BELVERIXSettingData", SETTING, self.settings),
                self.token_xml(call)]

    def GetTodaysFlights(self, call, req):
        self.user_of(call, req)
        flights = self.todays_flights()
        call.result = "%d flights" % len(flights)
        return [array_xml("GetTodaysFlightsResult", "BELVERIXFlightData", FLIGHT, flights),
                self.token_xml(call)]

    def GetTodaysFlightsByType(self, call, req):
        self.user_of(call, req)
        flight_type = read_value(req, "FlightType", "?FlightType")
        call.words.append("type=%s" % (flight_type or "all"))
        flights = self.todays_flights(flight_type)
        call.result = "%d flights" % len(flights)
        return [array_xml("GetTodaysFlightsByTypeResult", "BELVERIXFlightData", FLIGHT, flights),
                self.token_xml(call)]

    def GetLocationsByFlightId(self, call, req):
        self.user_of(call, req)
        flight_id, since = self.flight_of(call, req, "flightId"), read_value(req, "UpdateId", "int")
        rows = [l for l in self.locations.values()
                if l["_flight"] == flight_id and l["UpdateVersion"] > since]
        call.words.append("since=%d" % since)
        call.result = "%d locations" % len(rows)
        return [array_xml("GetLocationsByFlightIdResult", "BELVERIXLocationData", LOCATION, rows),
                self.token_xml(call)]

    def GetBagsByFlightId(self, call, req):
        self.user_of(call, req)
        flight_id, since = self.flight_of(call, req, "flightId"), read_value(req, "updateId", "int")
        rows = [b for b in self.bags.values()
                if b["FlightId"] == flight_id and b["UpdateVersion"] > since]
        call.words.append("since=%d" % since)
        call.result = "%d bags" % len(rows)
        return [array_xml("GetBagsByFlightIdResult", "BELVERIXBagData", BAG, rows),
                self.token_xml(call)]

    def GetBaggageSubTypes(self, call, req):
        self.user_of(call, req)
        airline = (read_value(req, "airlineCode", "str") or "").strip().upper()
        rows = [s for s in self.subtypes if s["Airline"].upper() == airline]
        call.words.append("airline=" + airline)
        call.result = "; ".join(s["Types"] for s in rows) or "none"
        return [array_xml("GetBaggageSubTypesResult", "BELVERIXBaggageSubTypeData", SUBTYPE,
                          rows), self.token_xml(call)]

    def UpdateBagByFlightId(self, call, req):
        self.user_of(call, req)
        flight_id = self.flight_of(call, req, "flightId")
        data = read_object(child(req, "bag") if child(req, "bag") is not None else req, BAG)
        location = data.get("LocationId", "unchanged")
        call.words += ["tag=%s" % data.get("TagNr"), "state=%s" % data.get("State", "unchanged"),
                       "location=%s" % ("-" if location is None else location)]
        if flight_id not in self.flights:
            raise Fault("Server.Exception", "Unknown flight %d" % flight_id)
        on_flight = [b for b in self.bags.values() if b["FlightId"] == flight_id]
        bag_id, created = data.get("Id") or 0, False
        if bag_id:
            bag = next((b for b in on_flight if b["Id"] == bag_id), None)
            if bag is None:
                raise Fault("Server.Exception", "No bag %d on flight %d" % (bag_id, flight_id))
        else:
            bag = next((b for b in on_flight if b["TagNr"] == data.get("TagNr")), None)
        if bag is None:
            if not data.get("TagNr"):
                raise Fault("Server.Exception", "A new bag needs a TagNr")
            bag, created = {n: default(k) for n, k in BAG}, True
            bag.update(data, Id=max(self.bags, default=0) + 1, FlightId=flight_id)
            self.bags[bag["Id"]] = bag
        else:
            bag.update((n, data[n]) for n in BAG_SCAN_FIELDS if n in data)
        bag["UpdateVersion"] = self.next_version()
        call.result = "id %d v%d%s" % (bag["Id"], bag["UpdateVersion"], " (new)" if created else "")
        return [object_xml("UpdateBagByFlightIdResult", BAG, bag), self.token_xml(call)]

    def UpdateLocationByFlightId(self, call, req):
        user = self.user_of(call, req)
        flight_id = self.flight_of(call, req, "flightId")
        data = read_object(child(req, "location") if child(req, "location") is not None else req,
                           LOCATION)
        call.words += ["location=%d" % (data.get("Id") or 0),
                       "%s=%s" % (data.get("LocationType", "BagTag"),
                                  data.get("ULDNr") or data.get("CompartmentNr") or "-")]
        if not self.users[user].get("security", {}).get("IsEditLocationsAllowed"):
            raise Fault("Client.NotAuthorized", "User %s may not edit locations" % user)
        if flight_id not in self.flights:
            raise Fault("Server.Exception", "Unknown flight %d" % flight_id)
        loc_id, created = data.get("Id") or 0, False
        if loc_id:
            loc = self.locations.get(loc_id)
            if loc is None or loc["_flight"] != flight_id:
                raise Fault("Server.Exception", "No location %d on flight %d" % (loc_id, flight_id))
        else:
            loc, created = {n: default(k) for n, k in LOCATION}, True
            loc.update(Id=max(self.locations, default=0) + 1, _flight=flight_id)
            self.locations[loc["Id"]] = loc
        loc.update((n, v) for n, v in data.items() if n not in ("Id", "UpdateVersion"))
        loc["UpdateVersion"] = self.next_version()
        call.result = "id %d v%d%s" % (loc["Id"], loc["UpdateVersion"], " (new)" if created else "")
        return [self.token_xml(call)]

    OPERATIONS = ("Login", "Logout", "GetAllowedUsers", "GetSecuritySettings", "GetSettings",
                  "GetTodaysFlights", "GetTodaysFlightsByType", "GetLocationsByFlightId",
                  "GetBagsByFlightId", "GetBaggageSubTypes", "UpdateBagByFlightId",
                  "UpdateLocationByFlightId")

    def handle_soap(self, action, body):
        """Answers one SOAP request: (HTTP status, response envelope)."""
        req, problem = None, "No operation element in the SOAP body"
        try:
            body_el = ET.fromstring(body).find("{%s}Body" % SOAP_NS)
            req = body_el[0] if body_el is not None and len(body_el) else None
        except ET.ParseError as e:
            problem = "The request is not XML: %s" % e
        action = action.strip().strip('"')
        op = action.rsplit("/", 1)[-1] if action else (local(req.tag) if req is not None else "")
        call = Call(op or "?")
        try:
            if req is None:
                raise Fault("Client.BadRequest", problem)
            if op not in self.OPERATIONS:
                raise Fault("Client.UnknownOperation", "Unknown operation %s" % op)
            with self.lock:
                members = getattr(self, op)(call, req)
            status = 200
            reply = envelope('<%sResponse xmlns="%s">%s</%sResponse>' % (op, TNS, "".join(members), op))
        except Fault as f:
            status, reply, call.result = 500, fault_xml(f.code, f.reason), "fault %s: %s" % (f.code, f.reason)
        except (ValueError, TypeError) as e:
            status, reply = 500, fault_xml("Client.BadRequest", "Bad request: %s" % e)
            call.result = "fault Client.BadRequest: %s" % e
        except Exception as e:  # a bug in this stand-in: say so rather than hang up
            status, reply = 500, fault_xml("Server.Exception", "%s: %s" % (type(e).__name__, e))
            call.result = "fault Server.Exception: %r" % e
        say(" ".join([call.op] + call.words + ["->", call.result]))
        return status, reply


# ---- HTTPS ---------------------------------------------------------------------------------------

class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"  # keep-alive, and "Expect: 100-continue" as .NET sends it
    server_version = "ScannerServerStandIn/1.0"

    def log_message(self, fmt, *args):
        pass  # each call prints its own line

    def send(self, status, content_type, data):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def read_body(self):
        if "chunked" in self.headers.get("Transfer-Encoding", "").lower():
            chunks = []
            while True:
                size = int(self.rfile.readline().split(b";")[0].strip() or b"0", 16)
                if size == 0:
                    while self.rfile.readline().strip():
                        pass
                    return b"".join(chunks)
                chunks.append(self.rfile.read(size))
                self.rfile.readline()
        return self.rfile.read(int(self.headers.get("Content-Length") or 0))

    def do_POST(self):
        body = self.read_body()
        if self.path.split("?")[0].rstrip("/") != SERVICE_PATH:
            say("POST %s -> 404" % self.path)
            return self.send(404, "text/plain", b"Not found\n")
        status, reply = self.server.store.handle_soap(self.headers.get("SOAPAction", ""), body)
        self.send(status, "text/xml; charset=utf-8", reply.encode("utf-8"))

    def do_GET(self):
        path = self.path.split("?")[0]
        name = path[len(UPDATE_PATH):] if path.startswith(UPDATE_PATH) else None
        file = os.path.join(HERE, name) if name in (UPDATE_INFO, update_package()) else None
        if not file or not os.path.isfile(file):
            say("GET %s -> 404" % path)
            return self.send(404, "text/plain", b"Not found\n")
        with open(file, "rb") as f:
            data = f.read()
        say("GET %s -> 200 (%d bytes)" % (path, len(data)))
        self.send(200, "text/xml" if name.endswith(".xml") else "application/octet-stream", data)


def update_package():
    """The package file that scannerupdates.xml names, when it is one of ours (a relative href)."""
    try:
        update = ET.parse(os.path.join(HERE, UPDATE_INFO)).getroot().find("update")
        href = update.get("href") if update is not None else None
    except (OSError, ET.ParseError):
        return None
    return href if href and "/" not in href else None


class TLSServer(ThreadingHTTPServer):
    daemon_threads = True

    def __init__(self, address, context, store):
        super().__init__(address, Handler)
        self.context, self.store = context, store

    def finish_request(self, request, client_address):
        # The TLS handshake runs here, in the connection's own thread, not in the accept loop.
        request.settimeout(60)
        with self.context.wrap_socket(request, server_side=True) as tls:
            super().finish_request(tls, client_address)

    def handle_error(self, request, client_address):
        say("connection from %s:%s failed: %s" % (client_address + (sys.exc_info()[1],)))


# ---- SNTP ----------------------------------------------------------------------------------------

NTP_EPOCH = 2208988800  # seconds from 1900-01-01 to 1970-01-01


def ntp_time(t):
    seconds = int(t)
    return struct.pack("!II", (seconds + NTP_EPOCH) & 0xFFFFFFFF, int((t - seconds) * 2 ** 32))


def serve_sntp(port):
    sock = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    try:
        sock.bind(("127.0.0.1", port))
    except OSError as e:
        sock.close()
        say("SNTP on udp/%d is not served: %s" % (port, e))
        return

    def loop():
        while True:
            try:
                data, peer = sock.recvfrom(512)
            except OSError:
                continue
            received = time.time()
            if len(data) < 48 or data[0] & 7 != 3:
                continue  # only client requests (mode 3)
            version = (data[0] >> 3) & 7
            # leap 0, the client's version, mode 4 (server); stratum 1, the client's poll,
            # precision 2^-20 s, no root delay or dispersion, reference id LOCL
            head = struct.pack("!BBBbII4s", (version << 3) | 4, 1, data[2], -20, 0, 0, b"LOCL")
            reply = head + ntp_time(received) + data[40:48] + ntp_time(received) + ntp_time(time.time())
            sock.sendto(reply, peer)
            say("SNTP request from %s:%d -> answered" % peer)

    threading.Thread(target=loop, name="sntp", daemon=True).start()
    say("SNTP on udp/127.0.0.1:%d" % port)


# ---- main ----------------------------------------------------------------------------------------

def main():
    p = argparse.ArgumentParser(description="Stand-in for the scanner server (SOAP over HTTPS, "
                                            "update files, SNTP), seeded from a JSON file.")
    p.add_argument("--port", type=int, default=8733, help="HTTPS port (default 8733)")
    p.add_argument("--seed", default=os.path.join(HERE, "seed.json"), help="seed data (JSON)")
    p.add_argument("--cert", default=os.path.join(HERE, "cert.pem"), help="TLS certificate (PEM)")
    p.add_argument("--key", default=os.path.join(HERE, "key.pem"), help="TLS private key (PEM)")
    p.add_argument("--sntp-port", type=int, default=123, help="SNTP UDP port (default 123, 0 = off)")
    args = p.parse_args()

    with open(args.seed, encoding="utf-8") as f:
        store = Store(json.load(f), datetime.date.today())
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(args.cert, args.key)
    server = TLSServer(("localhost", args.port), context, store)
    say("Scanner server stand-in: https://localhost:%d%s/ and %s (seed %s: %d users, %d flights, "
        "%d locations, %d bags, update counter at %d)"
        % (args.port, SERVICE_PATH, UPDATE_PATH, os.path.basename(args.seed), len(store.users),
           len(store.flights), len(store.locations), len(store.bags), store.version))
    if args.sntp_port:
        serve_sntp(args.sntp_port)
    else:
        say("SNTP is off (--sntp-port 0)")
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        server.server_close()


if __name__ == "__main__":
    main()
