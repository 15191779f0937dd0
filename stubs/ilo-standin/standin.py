#!/usr/bin/env python3
"""Stand-in for the management controller (iLO) of a ProLiant server.

These machines have no such device. This is a plain stand-in for it, for tests and hand runs on
loopback only: it binds 127.0.0.1, speaks HTTPS with a self-signed certificate made at start, and
answers from the stored data in data/ beside it. One run is one device; changes made by requests
last as long as the process.

    python3 standin.py --port 0 --generation 5 --firmware 2.50 --username admin --password pw

prints one line "LISTENING <port>" when ready. SIGTERM or Ctrl-C stops it.

Endpoints
  GET  /xmldata?item=All    anonymous discovery document, data/xmldata.xml
  POST /ribcl               RIBCL; LOGIN must match, commands answered from data/ribcl.xml
  /redfish/v1/..., /rest/v1/...   one JSON tree, data/redfish.json (REST shows the same tree with
                            /rest/v1 links). Sessions: POST .../SessionService/Sessions (201,
                            X-Auth-Token, Location), GET/DELETE of the session. Every other request
                            needs X-Auth-Token or Basic auth, except GET of the service root.
                            GET/HEAD (+ $select, $expand, $filter), PATCH (deep merge), PUT,
                            POST (collection: new member, with the first member's Actions; .../Actions/...:
                            accepted, see "_Actions"; GenerateCSR, ImportCertificate, SimpleUpdate, an
                            install set's Invoke (its Sequence joins the task queue, with the options sent),
                            the install sets' DeleteAll (recovery sets only with IncludeRecoverySet) and
                            DeleteUnlockedComponents act on the stored data),
                            DELETE.
  POST /cgi-bin/uploadRibclFiles, /cgi-bin/uploadFile   file uploads, listed in /standin/asked (RIBCL answers a session
                            cookie; Redfish marks the UpdateService Complete, as SimpleUpdate does, and
                            with UpdateRepository adds the image to the ComponentRepository). A file or image named
                            lang_<id>... adds language <id> (RIBCL: the following UPDATE_LANG_PACK).
  GET  /standin/asked       JSON list of the RIBCL write commands and Redfish action paths asked for.
  GET/POST /standin/files/<name>  (session) backup download: the stored Redfish resources as a file,
                            locked with the multipart "password" part if one is sent. A POST with a
                            "file" part is a restore upload (listed in /standin/asked): that file's
                            resources replace the stored ones (the sessions stay) if the password sent
                            is the one it was made with, else 403 Base.1.4.AccessDenied.
Wrong credentials: RIBCL answers STATUS 0x005F 'Login failed.'; a Redfish login gets 401 with
MessageId iLO.2.14.UnauthorizedLoginAttempt, a missing or dead token 401 Base.1.4.NoValidSession.

Data files (data/)
  device.json    per generation the persona values; with firmware, fw_major, fw_minor, generation
                 and username from the command line they fill {{name}} placeholders in all data
                 files (a JSON string that is only one placeholder takes the value's own type).
  xmldata.xml    the RIMP document.
  ribcl.xml      <REPLY COMMAND=...> replies and <WRITE COMMAND=... GET=...> write commands; its
                 header comment tells how.
  redfish.json   {"<@odata.id>": resource, ...}. A resource with Members is a collection. Top-level
                 keys starting with "_" are not served: "_HttpMethods" gives the methods listed in
                 the resource directory (default GET,HEAD,POST for collections, GET,HEAD,PATCH
                 else); "_Count" names a property of a collection (Oem.Draroro.ComponentCount) that
                 holds its number of members, as Members@odata.count does. A resource whose
                 @odata.type ends in ResourceDirectory gets its Instances
                 built on each GET from all stored resources, in file order (href without the
                 trailing slash, the way REST links are written). "_Actions" maps an
                 action name (after its last dot) to a change of a list: {"In": <@odata.id>,
                 "List": name, "Add": record, "Key": name} appends the record numbered by Key to
                 the list of resource In (default: the resource itself), a "$Name" value in it
                 taken from the request; {"List", "Key", "Remove": Name} drops the record whose
                 Key is the request's Name; {"Set": {...}} merges the values into the resource ("$Name"
                 taken from the request at any depth, left out when not sent; "$now" the time
                 of the action); else the list is emptied. A Password sent is never
                 stored; sent to the login user's account, it becomes the login password.
                 {"Merge": {...}} merges the body and these values into resource In
                 instead; with "By": name, only the values under the body's value of name. A rule
                 may also hold "MessageId" and "Code" (the
                 answer, default Base.1.0.Success and 200), "Needs": a property of In that, when
                 empty, refuses the action with 400 and the "Otherwise" message id, and "Down":
                 seconds the device answers 503 to everything, from half a second after it was
                 asked (a reset). "_Post" on a resource is such a rule for a plain POST to it.
                 PATCH merges objects deeply and lists of objects item by item.
"""

import argparse
import base64
import copy
import hashlib
import json
import re
import secrets
import signal
import ssl
import subprocess
import sys
import tempfile
import threading
import time
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from pathlib import Path
from urllib.parse import parse_qsl, urlsplit
from xml.sax.saxutils import escape

DATA = Path(__file__).resolve().parent / "data"
PLACEHOLDER = re.compile(r"\{\{(\w+)\}\}")
SESSIONS = "/redfish/v1/sessionservice/sessions"
NL = "\r\n"


# ---------------------------------------------------------------- stored data and placeholders

def fill_text(text, values, quote=lambda s: s):
    def one(m):
        if m.group(1) not in values:
            raise KeyError("unknown placeholder " + m.group(0))
        return quote(str(values[m.group(1)]))
    return PLACEHOLDER.sub(one, text)


def fill_json(node, values):
    if isinstance(node, dict):
        return {k: fill_json(v, values) for k, v in node.items()}
    if isinstance(node, list):
        return [fill_json(v, values) for v in node]
    if isinstance(node, str):
        m = PLACEHOLDER.fullmatch(node)
        return values[m.group(1)] if m and m.group(1) in values else fill_text(node, values)
    return node


def xml_quote(s):
    return escape(s, {'"': "&quot;"})


LANGUAGES = {"en": "English", "ja": "Japanese", "ch": "Chinese"}


def language_of(name):
    m = re.search(r"lang_([a-z]{2})", name or "", re.I)
    return m and m.group(1).lower()


def make_csr(subject):
    """A certificate signing request (a fresh key each time) whose subject is the given (field, value) pairs."""
    subj = "".join("/%s=%s" % (k, v.replace("/", r"\/")) for k, v in subject if v) or "/CN=stand-in"
    return subprocess.run(["openssl", "req", "-new", "-newkey", "rsa:2048", "-nodes", "-keyout", "/dev/null",
                           "-subj", subj], check=True, capture_output=True, text=True).stdout.strip()


def settings_values(args):
    devices = json.loads((DATA / "device.json").read_text())
    values = dict(devices[args.generation])
    if args.model:
        values["server_product_name"] = args.model
    major, _, minor = args.firmware.partition(".")
    values.update(generation=int(args.generation), firmware=args.firmware, username=args.username,
                  fw_major=int(major) if major.isdigit() else 0,
                  fw_minor=int(minor) if minor.isdigit() else 0)
    return values


# ---------------------------------------------------------------- RIBCL

def ribcl_document(elements=(), status="0x0000", message="No error"):
    lines = ['<?xml version="1.0"?>', '<RIBCL VERSION="2.23">', "<RESPONSE",
             '    STATUS="%s"' % status, "    MESSAGE='%s'" % message.replace("'", ""), "     />"]
    for e in elements:
        render_element(e, lines)
    lines.append("</RIBCL>")
    return NL.join(lines) + NL


def render_element(e, lines):
    """One element per line, the way the controller writes it (the client parses line by line)."""
    attrs = ['%s="%s"' % (k, xml_quote(v)) for k, v in e.attrib.items()]
    head = "<" + e.tag
    if len(attrs) == 1:
        head += " " + attrs[0]
    elif attrs:
        head += "".join(NL + "    " + a for a in attrs) + NL + "    "
    text = (e.text or "").strip()
    if len(e) == 0:
        lines.append("%s>%s</%s>" % (head, escape(text), e.tag) if text else head + "/>")
        return
    lines.append(head + ">")
    if text:
        lines.append(escape(text))
    for c in e:
        render_element(c, lines)
    lines.append("</%s>" % e.tag)


def parse_tolerant(text):
    """The client HTML-decodes its request, so values may hold a bare & or <."""
    try:
        return ET.fromstring(text)
    except ET.ParseError:
        text = re.sub(r"&(?!(?:amp|lt|gt|quot|apos|#\d+|#x[0-9a-fA-F]+);)", "&amp;", text)
        text = re.sub(r"""(=\s*)("[^"]*"|'[^']*')""",
                      lambda m: m.group(1) + m.group(2).replace("<", "&lt;"), text)
        return ET.fromstring(text)


def attr(e, name):
    for k, v in e.attrib.items():
        if k.upper() == name:
            return v
    return None


def sent(command, name):
    """What a command sent as name: its attribute, or the VALUE of its child of that tag."""
    return attr(command, name) or next((attr(c, "VALUE") for c in command if c.tag.upper() == name), None)


def set_attrs(target, attrib, translate):
    for k, v in attrib.items():
        key = next((t for t in target.attrib if t.upper() == k.upper()), k)
        target.set(key, translate.get(v, v))


def downtime(seconds):
    """A reset: the device stops answering half a second after it was asked, for the seconds given."""
    start = time.monotonic() + 0.5
    return start, start + float(seconds)


class Ribcl:
    def __init__(self, values, username, password):
        root = ET.fromstring(fill_text((DATA / "ribcl.xml").read_text(), values, xml_quote))
        self.replies = {r.get("COMMAND").upper(): list(r) for r in root.iter("REPLY")}
        self.keys = {r.get("COMMAND").upper(): r.get("KEY") for r in root.iter("REPLY")}
        self.writes = {w.get("COMMAND").upper(): w for w in root.iter("WRITE")}
        self.parts = {p.get("COMMAND").upper(): p.get("ELEMENT") for p in root.findall("PART")}
        self.items = {i.get("COMMAND").upper(): i for i in root.iter("ITEM")}
        self.finds = {r.get("COMMAND").upper(): r for r in root.iter("REPLY") if r.get("MATCH")}
        self.username, self.password, self.asked, self.down = username, password, [], (0, 0)
        self.host_name, self.csr, self.certificate = values["host_name"], None, None

    def answer(self, body):
        try:
            request = parse_tolerant(body)
        except ET.ParseError as e:
            return ribcl_document(status="0x0001", message="Syntax error: %s" % e)
        login = next((e for e in request.iter() if e.tag.upper() == "LOGIN"), None)
        if login is None:
            return ribcl_document(status="0x0001", message="Syntax error: missing LOGIN element.")
        if attr(login, "USER_LOGIN") != self.username or attr(login, "PASSWORD") != self.password:
            return ribcl_document(status="0x005F", message="Login failed.")
        out = [ribcl_document()]
        for block in login:
            for command in block:
                out.append(self.command(command, block.tag.upper()))
        return "".join(out)

    def command(self, command, block=""):
        name = command.tag.upper()
        if name == "CERTIFICATE_SIGNING_REQUEST":
            return self.signing_request(command)
        if name == "IMPORT_CERTIFICATE" and block == "RIB_INFO":
            self.certificate = (command.text or "").strip()
        if name == "UPDATE_LANG_PACK" and language_of(attr(command, "IMAGE_LOCATION")):
            lang = language_of(attr(command, "IMAGE_LOCATION"))
            ET.SubElement(self.replies["GET_ALL_LANGUAGES"][0], "LANGUAGE_SELECTION",
                          LANG_ID=lang, LANGUAGE=LANGUAGES.get(lang, lang))
        name = block + "/" + name if block + "/" + name in self.replies or block + "/" + name in self.writes else name
        if name in self.items:
            answer = self.item(command, self.items[name])
            if answer:
                return answer
        entry = self.writes.get(name, self.finds.get(name))
        if entry is not None and entry.get("MATCH"):
            found = self.match(entry, command)
            if found is None:
                return ribcl_document(status="0x000A", message=entry.get("MISSING", "Not found."))
            if entry.tag == "REPLY":
                return ribcl_document([found])
        if name in self.writes:
            entry = self.writes[name]
            self.asked.append(name)
            self.write(command, entry)
            self.down = downtime(entry.get("DOWN")) if entry.get("DOWN") else self.down
            if entry.get("NEEDS") and attr(self.replies[entry.get("GET").upper()][0].find(entry.get("NEEDS")), "VALUE"):
                return ribcl_document()
            return ribcl_document(status=entry.get("STATUS", "0x0000"), message=entry.get("MESSAGE", "No error"))
        if name in self.replies:
            key = self.keys[name]
            reply = [copy.deepcopy(e) for e in self.replies[name]
                     if not key or attr(command, key) in (None, attr(e, key))]
            parts = [self.parts[c.tag.upper()] for c in command if c.tag.upper() in self.parts]
            for top in reply:
                for section in [s for s in top if parts and s.tag not in parts]:
                    top.remove(section)
            return ribcl_document(reply)
        return ribcl_document(status="0x0001", message="Syntax error: unknown command %s." % name)

    def signing_request(self, command):
        """With CSR_* fields a new request is made and the controller says it is generating one; without,
        the stored request is sent (or one for the host name is started)."""
        fields = {c.tag.upper(): attr(c, "VALUE") for c in command}
        if fields or self.csr is None:
            self.csr = make_csr([(k, fields.get("CSR_" + f)) for k, f in (
                ("C", "COUNTRY"), ("ST", "STATE"), ("L", "LOCALITY"), ("O", "ORGANIZATION"),
                ("OU", "ORGANIZATIONAL_UNIT"))] + [("CN", fields.get("CSR_COMMON_NAME", self.host_name))])
            return ribcl_document(message="The iLO subsystem is currently generating a Certificate Signing "
                                          "Request(CSR), run script after 10 minutes or more to receive the CSR.")
        reply = ET.Element("CERTIFICATE_SIGNING_REQUEST")
        reply.text = self.csr
        return ribcl_document([reply])

    def item(self, command, entry):
        """One of the ELEMENT entries of reply GET: the one whose child NAMED has the VALUE of the
        command's attribute NAMED. DO="get" answers it wrapped in an element named like the command,
        "add" appends a new one, "change" (the default) sets its children's attributes from the
        command's children, "delete" removes it, "use" only refuses a missing one and leaves the command
        to its WRITE. The ITEM's children are the defaults of one added."""
        top, key, do = self.replies[entry.get("GET").upper()][0], entry.get("NAMED"), entry.get("DO", "change")
        name = sent(command, key)
        if do not in ("get", "use"):
            self.asked.append(command.tag.upper())
        found = next((e for e in top.findall(entry.get("ELEMENT"))
                      if any(c.tag == key and attr(c, "VALUE") == name for c in e)), None)
        if do == "add":
            found = ET.SubElement(top, entry.get("ELEMENT"))
            ET.SubElement(found, key, VALUE=name)
            found.extend(copy.deepcopy(list(entry)))
        elif found is None:
            return ribcl_document(status="0x0001", message=entry.get("MISSING", "Not found."))
        if do == "use":
            return None
        if do == "get":
            wrapper = ET.Element(command.tag.upper())
            wrapper.append(found)
            return ribcl_document([wrapper])
        if do == "delete":
            top.remove(found)
        for child in command:
            old = found.find(child.tag)
            if old is not None:
                set_attrs(old, child.attrib, {})
            elif do == "add":
                found.append(copy.deepcopy(child))
        return ribcl_document()

    def write(self, command, entry):
        reply = self.replies.get((entry.get("GET") or "").upper())
        if not reply:
            return
        maps = lambda tag=None: {m.get("FROM"): m.get("TO") for m in entry.iter("MAP") if m.get("TAG", tag) == tag}
        translate = maps()
        if entry.get("MATCH") or entry.get("ADD"):
            return self.write_listed(command, entry, reply, translate)
        tags = {t.get("FROM").upper(): t.get("TO") for t in entry.iter("TAG")}
        if entry.get("CLEAR"):
            for top in reply:
                for e in top.findall(entry.get("CLEAR")):
                    top.remove(e)
            return
        if entry.get("ORDER"):
            named = [attr(c, entry.get("ORDER")) for c in command]
            reply[0][:] = sorted(reply[0], key=lambda e: named.index(attr(e, entry.get("ORDER")))
                                 if attr(e, entry.get("ORDER")) in named else len(named))
            return

        def find(tag, scope=reply, key=None):
            return next((e for top in scope for e in top.iter() if e.tag.upper() == tag.upper()
                         and (key is None or e.attrib == key)), None)

        def apply(command, scope, target):
            for child in command:
                if tags.get(child.tag.upper(), "").startswith("@") and target is not None:
                    for v in child.attrib.values():
                        target.set(tags[child.tag.upper()][1:], translate.get(v, v))
                    continue
                found = find(tags.get(child.tag.upper(), child.tag), scope, child.attrib if len(child) else None)
                if found is None and "PASSWORD" in child.tag.upper():
                    continue
                if found is None:
                    if target is not None:
                        target.append(copy.deepcopy(child))
                elif len(child):
                    apply(child, [found], found)
                else:
                    set_attrs(found, child.attrib, maps(child.tag))
                    if (child.text or "").strip():
                        found.text = child.text

        puts = [p for p in entry.iter("PUT") if re.fullmatch(p.get("WHEN", ".*"), attr(command, "VALUE") or "")]
        for put in map(copy.deepcopy, puts):
            for e in put.iter():
                e.text = e.text and self.filled(e.text, command)
                e.attrib = {k: self.filled(v, command) for k, v in e.attrib.items()}
            if (put.text or "").strip():
                reply[0].text = put.text.strip()
            if len(put):
                reply[0][:] = list(put)
        if puts:
            return
        target = find(entry.get("ELEMENT")) if entry.get("ELEMENT") else reply[0]
        if entry.get("KEY"):
            target = next((e for e in reply if attr(e, entry.get("KEY")) == attr(command, entry.get("KEY"))), None)
        if target is not None:
            set_attrs(target, {**command.attrib, **{k: v for f in entry.iter("FIX") if not f.get("TAG")
                                                    for k, v in f.attrib.items()}}, translate)
        for fixed in entry:
            if fixed.tag not in ("MAP", "TAG", "FIX") and find(fixed.tag) is not None:
                set_attrs(find(fixed.tag), fixed.attrib, {})
        apply(command, reply, target)
        for fix in (f for f in entry.iter("FIX") if f.get("TAG")):
            set_attrs(find(fix.get("TAG")), {k: v for k, v in fix.attrib.items() if k != "TAG"}, {})

    def filled(self, text, command):
        """"$N" in text: what the command sent as N, else the VALUE of the element N a reply stores."""
        return re.sub(r"\$(\w+)", lambda m: sent(command, m.group(1)) or next(
            (attr(e, "VALUE") for r in self.replies.values() for top in r for e in top.iter(m.group(1))), ""), text)

    def match(self, entry, command):
        key = entry.get("MATCH")
        reply = self.replies.get(entry.get("GET").upper(), [])
        listed = (e for top in reply for e in top.iter(entry.get("ELEMENT")))
        return next((e for e in listed if attr(e, key) == attr(command, key)), None)

    def write_listed(self, command, entry, reply, translate):
        """A list element of reply: ADD appends one, MATCH picks one to change or DELETE."""
        if entry.get("ADD"):
            count, taken = entry.get("COUNT"), reply[0].findall(entry.get("ADD"))
            target = ET.SubElement(reply[0], entry.get("ADD"))
            if count:
                target.set(count, str(max([int(e.get(count)) for e in taken] + [-1]) + 1))
        else:
            target = self.match(entry, command)
            if entry.get("DELETE"):
                next(p for top in reply for p in top.iter() if target in list(p)).remove(target)
                return
        login = attr(target, "USER_LOGIN") == self.username
        values = {k: v for k, v in command.attrib.items() if k != entry.get("MATCH")}
        values.update((c.tag, next(iter(c.attrib.values()), c.text)) for c in command)
        for k, v in values.items():
            if k.upper() == "PASSWORD":
                if login:
                    self.password = v
            elif k in (entry.get("TEXT") or "").split(","):
                target.text = v
            elif v is not None:
                target.set(k, translate.get(v, v))
        if (command.text or "").strip():
            target.text = command.text.strip()
        if login:
            self.username = attr(target, "USER_LOGIN")


# ---------------------------------------------------------------- Redfish JSON tree

def norm(path):
    return path.split("?")[0].rstrip("/").lower()


def envelope(message_id, args=None):
    info = {"MessageId": message_id}
    if args:
        info["MessageArgs"] = args
    return {"error": {"code": "iLO.0.10.ExtendedInfo",
                      "message": "See @Message.ExtendedInfo for more information.",
                      "@Message.ExtendedInfo": [info]}}


SUCCESS = envelope("Base.1.0.Success")


def public(doc):
    return {k: copy.deepcopy(v) for k, v in doc.items() if not k.startswith("_")}


def deep_merge(target, patch):
    for k, v in patch.items():
        if isinstance(v, dict) and isinstance(target.get(k), dict):
            deep_merge(target[k], v)
        elif isinstance(v, list) and isinstance(target.get(k), list) and all(isinstance(x, dict) for x in v + target[k]):
            for i, x in enumerate(v):  # a list of objects is merged item by item
                deep_merge(target[k][i], x) if i < len(target[k]) else target[k].append(copy.deepcopy(x))
        else:
            target[k] = copy.deepcopy(v)


def resolve(node, path):
    """Value at a path such as Oem.Draroro.Manager[0].ManagerType (keys may contain dots)."""
    while path:
        m = re.match(r"\[(\d+)\]\.?", path)
        if m:
            if not isinstance(node, list) or int(m.group(1)) >= len(node):
                return None
            node, path = node[int(m.group(1))], path[m.end():]
            continue
        if not isinstance(node, dict):
            return None
        key = None
        for same in (lambda k: path.startswith(k), lambda k: path.lower().startswith(k.lower())):
            fits = [k for k in node if same(k) and path[len(k):len(k) + 1] in ("", ".", "[")]
            if fits:
                key = max(fits, key=len)
                break
        if key is None:
            return None
        node, path = node[key], path[len(key):]
        if path.startswith("."):
            path = path[1:]
    return node


def select(doc, spec):
    """$select answer: one top-level key per requested path, named by the path itself."""
    out = {}
    for path in (p.strip() for p in spec.split(",")):
        if path == "*":
            out.update(doc)
        elif path.endswith(".*"):
            value = resolve(doc, path[:-2])
            if isinstance(value, dict):
                out.update({"%s.%s" % (path[:-2], k): v for k, v in value.items()})
            else:
                out[path] = None
        elif path:
            out[path] = resolve(doc, path)
    return out


def filter_match(member, expression):
    """$filter with eq/ne, and/or/not and parentheses; values compared as text, case-insensitively."""
    tokens = re.findall(r"\(|\)|'(?:[^']|'')*'|[^\s()]+", expression)
    pos = 0

    def take():
        nonlocal pos
        pos += 1
        return tokens[pos - 1]

    def peek():
        return tokens[pos].lower() if pos < len(tokens) else None

    def text(v):
        return "true" if v is True else "false" if v is False else "null" if v is None else str(v)

    def factor():
        if peek() == "not":
            take()
            return not factor()
        if peek() == "(":
            take()
            value = disjunction()
            if take() != ")":
                raise ValueError("missing )")
            return value
        path, op, literal = take(), take().lower(), take()
        if literal.startswith("'"):
            literal = literal[1:-1].replace("''", "'")
        equal = text(resolve(member, path)).lower() == literal.lower()
        if op not in ("eq", "ne"):
            raise ValueError("unsupported operator " + op)
        return equal if op == "eq" else not equal

    def conjunction():
        value = factor()
        while peek() == "and":
            take()
            value = factor() and value
        return value

    def disjunction():
        value = conjunction()
        while peek() == "or":
            take()
            value = conjunction() or value
        return value

    try:
        result = disjunction()
    except IndexError:
        raise ValueError("incomplete expression")
    if pos != len(tokens):
        raise ValueError("unexpected " + tokens[pos])
    return result


def taken(values, payload):
    """A "Set" rule's values: "$now" is the time now, "$Name" the request's Name (left out when not sent)."""
    if isinstance(values, dict):
        return {k: v for k, v in ((k, taken(v, payload)) for k, v in values.items()) if v is not None}
    if values == "$now":
        return time.strftime("%Y-%m-%dT%H:%M:%SZ", time.gmtime())
    return payload.get(values[1:]) if str(values).startswith("$") else values


def act(doc, rule, payload):
    """An action's change to doc (an "_Actions" rule): "Merge" values are merged into doc, with the
    body's own values, or with "By" only those under the body's value of that name; "Set" merges its
    values (those given) into doc; else a list: Add appends, Remove drops, else it is emptied."""
    if "Merge" in rule:
        merge = rule["Merge"].get(str(payload.get(rule["By"])), {}) if "By" in rule else {**payload, **rule["Merge"]}
        deep_merge(doc, merge)
        return
    if "Set" in rule:
        return deep_merge(doc, taken(rule["Set"], payload))
    records = doc.setdefault(rule["List"], [])
    if "Add" in rule:
        number = max([int(r.get(rule["Key"], 0)) for r in records] + [0]) + 1
        added = {k: payload.get(v[1:]) if str(v).startswith("$") else v for k, v in rule["Add"].items()}
        records.append({**copy.deepcopy(added), rule["Key"]: str(number)})
    elif "Remove" in rule:
        records[:] = [r for r in records if str(r.get(rule["Key"])) != str(payload.get(rule["Remove"]))]
    else:
        records.clear()


class Tree:
    def __init__(self, values):
        raw = fill_json(json.loads((DATA / "redfish.json").read_text()), values)
        self.docs = {}
        for path, doc in raw.items():
            self.docs[norm(path)] = {"@odata.id": path, **doc}

    def view(self, key, query):
        doc = public(self.docs[key])
        if doc.get("@odata.type", "").endswith("ResourceDirectory"):
            doc["Instances"] = [self.instance(d) for d in self.docs.values() if d.get("@odata.type")]
        if "Members" in doc:
            doc["Members@odata.count"] = len(doc["Members"])
            if "_Count" in self.docs[key]:
                parent, _, name = self.docs[key]["_Count"].rpartition(".")
                resolve(doc, parent)[name] = len(doc["Members"])
            if "$expand" in query or "$filter" in query:
                doc["Members"] = [public(self.docs[norm(m["@odata.id"])])
                                  if norm(m.get("@odata.id", "")) in self.docs else m
                                  for m in doc["Members"]]
            if "$filter" in query:
                doc["Members"] = [m for m in doc["Members"] if filter_match(m, query["$filter"])]
                doc["Members@odata.count"] = len(doc["Members"])
        if "$select" in query:
            doc = select(doc, query["$select"])
        return doc

    @staticmethod
    def instance(doc):
        methods = doc.get("_HttpMethods") or (["GET", "HEAD", "POST"] if "Members" in doc
                                              else ["GET", "HEAD", "PATCH"])
        return {"@odata.id": doc["@odata.id"], "@odata.type": doc["@odata.type"],
                "HttpMethods": methods, "href": doc["@odata.id"].rstrip("/")}

    def add_member(self, key, body, member_id=None):
        collection = self.docs[key]
        base = collection["@odata.id"].rstrip("/") + "/"
        if member_id is None:
            taken = [norm(m.get("@odata.id", "")).rsplit("/", 1)[-1] for m in collection["Members"]]
            n = max([int(t) for t in taken if t.isdigit()] + [len(taken)]) + 1
            while norm(base + str(n)) in self.docs:
                n += 1
            member_id = str(n)
        doc = {"@odata.id": base + member_id + "/", **copy.deepcopy(body), "Id": member_id}
        first = next((self.docs.get(norm(m.get("@odata.id", ""))) for m in collection["Members"]), None)
        if first and "@odata.type" in first:
            doc.setdefault("@odata.type", first["@odata.type"])
        for name in ("Actions", "_Actions"):
            if first and name in first and name not in doc:
                doc[name] = json.loads(json.dumps(first[name]).replace(first["@odata.id"], doc["@odata.id"]))
        self.docs[norm(doc["@odata.id"])] = doc
        collection["Members"].append({"@odata.id": doc["@odata.id"]})
        collection["Members@odata.count"] = len(collection["Members"])
        return doc

    def action(self, key, payload):
        """The side effects of the actions that have them; returns the answer's MessageId."""
        owner_key, name = key.split("/actions/")[0], key.rsplit(".", 1)[-1]
        owner = self.docs.get(owner_key)
        kind = (owner or {}).get("@odata.type", "")
        if name == "invoke" and kind.endswith(".DraroroComponentInstallSet"):
            queue = next(k for k, d in self.docs.items() if d.get("@odata.type", "").endswith(".DraroroComponentUpdateTaskQueueCollection"))
            if payload.get("ClearTaskQueue"):
                self.drop(queue, lambda task: True)
            for step in owner.get("Sequence", []):
                self.add_member(queue, {**step, **{k: v for k, v in payload.items() if k != "ClearTaskQueue"}, "State": "Pending"})
        if name == "deleteunlockedcomponents" and kind.endswith(".DraroroComponentCollection"):
            self.drop(owner_key, lambda component: not component.get("Locked"))
        if name == "deleteall" and kind.endswith(".DraroroComponentInstallSetCollection"):
            self.drop(owner_key, lambda set_: payload.get("IncludeRecoverySet") or not set_.get("IsRecovery"))
        owner = owner if kind.endswith("HttpsCert") else None
        if name == "generatecsr" and owner is not None:
            owner["CertificateSigningRequest"] = make_csr([(k, payload.get(f)) for k, f in (
                ("C", "Country"), ("ST", "State"), ("L", "City"), ("O", "OrgName"), ("OU", "OrgUnit"), ("CN", "CommonName"))])
            return "iLO.2.14.GeneratingCertificate"
        if name == "importcertificate" and owner is not None:
            owner["Certificate"] = payload.get("Certificate")
            return "iLO.2.14.ImportCertSuccessfuliLOResetinProgress"
        if name == "simpleupdate":
            self.updated(payload.get("ImageURI"), payload)
        return "Base.1.0.Success"

    def add_language(self, lang):
        languages = next((k for k, d in self.docs.items() if d.get("@odata.type", "").endswith("LanguageCollection")), None)
        if lang and languages and norm(self.docs[languages]["@odata.id"] + lang) not in self.docs:
            self.add_member(languages, {"Language": lang, "TranslationName": LANGUAGES.get(lang, lang),
                                        "Version": "1.0"}, member_id=lang)

    def uploaded(self, body):
        text = body.decode("utf-8", "replace")
        file = re.search(r'name="file"; filename="([^"]*)"', text)
        flags = re.search(r'name="parameters"\r\n\r\n(.*?)\r\n--', text, re.S)
        self.updated(file and file.group(1), json.loads(flags.group(1)) if flags else {})

    def updated(self, image, flags):
        """An image uploaded or passed to SimpleUpdate: a language pack adds its language, the update
        service reports Complete, and with UpdateRepository the image joins the component repository."""
        self.add_language(language_of(image))
        service = next((d for d in self.docs.values() if d.get("@odata.type", "").endswith(".UpdateService")), {})
        deep_merge(service, {"Oem": {"Draroro": {"State": "Complete", "Result": {"MessageId": "Base.1.0.Success"}}}})
        repository = next((k for k, d in self.docs.items() if d.get("@odata.type", "").endswith(".DraroroComponentCollection")), None)
        if image and repository and str(flags.get("UpdateRepository")).lower() == "true":
            name = re.split(r"[\\/]", image)[-1]
            self.add_member(repository, {"Name": name, "Filename": name, "Filepath": "/fwrepo/" + name, "Locked": False,
                                         "ComponentUri": "/fwrepo/" + name, "Targets": [], "UpdatableBy": ["Bmc"],
                                         "Created": time.strftime("%Y-%m-%dT%H:%M:%SZ", time.gmtime())})

    def backup(self, password):
        """A backup file: the stored resources, and the digest of the password it was made with."""
        return json.dumps({"Password": password and hashlib.sha256(password).hexdigest(), "Resources": self.docs})

    def restore(self, file, password):
        """Puts back the resources of a backup file made with this password (the sessions stay)."""
        saved = json.loads(file)
        if saved["Password"] != (password and hashlib.sha256(password).hexdigest()):
            return False
        self.docs = {**saved["Resources"], **{k: d for k, d in self.docs.items() if k.startswith(SESSIONS)}}
        return True

    def drop(self, key, which):
        """Deletes the members of collection key that which() picks."""
        for member in list(self.docs[key]["Members"]):
            doc = self.docs.get(norm(member.get("@odata.id", "")))
            if doc is not None and which(doc):
                self.delete(norm(member["@odata.id"]))

    def delete(self, key):
        for k in [k for k in self.docs if k == key or k.startswith(key + "/")]:
            del self.docs[k]
        for doc in self.docs.values():
            if "Members" in doc:
                doc["Members"] = [m for m in doc["Members"] if norm(m.get("@odata.id", "")) != key]
                doc["Members@odata.count"] = len(doc["Members"])


# ---------------------------------------------------------------- HTTP

def form(body):
    """The parts of a multipart/form-data body by name."""
    parts = {}
    for part in body.split(body.split(b"\r\n", 1)[0])[1:-1]:
        head, _, value = part.partition(b"\r\n\r\n")
        name = re.search(rb'name="([^"]*)"', head)
        if name:
            parts[name.group(1).decode()] = value[:-2]
    return parts


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def version_string(self):
        return "StandIn-iLO"

    def setup(self):
        self.request.settimeout(60)
        self.request = self.server.tls.wrap_socket(self.request, server_side=True)
        super().setup()

    def log_message(self, fmt, *args):
        if self.server.verbose:
            sys.stderr.write("%s %s\n" % (self.log_date_time_string(), fmt % args))

    def do_GET(self):
        self.dispatch()

    do_POST = do_PATCH = do_PUT = do_DELETE = do_HEAD = do_GET

    def read_body(self):
        if self.headers.get("Transfer-Encoding", "").lower() == "chunked":
            data = b""
            while True:
                size = int(self.rfile.readline().split(b";")[0].strip() or b"0", 16)
                if size == 0:
                    self.rfile.readline()
                    return data
                data += self.rfile.read(size)
                self.rfile.readline()
        return self.rfile.read(int(self.headers.get("Content-Length") or 0))

    def send(self, code, body=b"", content_type=None, headers=()):
        if isinstance(body, str):
            body = body.encode("utf-8")
        self.send_response(code)
        if content_type:
            self.send_header("Content-Type", content_type)
        for name, value in headers:
            self.send_header(name, value)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        if self.command != "HEAD":
            self.wfile.write(body)

    def dispatch(self):
        url = urlsplit(self.path)
        path, body = url.path, self.read_body()
        server = self.server
        if server.ribcl.down[0] <= time.monotonic() < server.ribcl.down[1]:
            self.send(503, "Resetting", "text/plain")
        elif path.rstrip("/") == "/xmldata" and self.command in ("GET", "HEAD"):
            self.send(200, server.xmldata, "text/xml")
        elif path.rstrip("/") == "/ribcl" and self.command == "POST":
            with server.lock:
                reply = server.ribcl.answer(body.decode("utf-8", "replace"))
            self.send(200, reply, "text/xml")
        elif path.rstrip("/").lower() == "/cgi-bin/uploadribclfiles" and self.command == "POST":
            server.ribcl.asked.append(path)
            self.send(200, "", "text/html", [("Set-Cookie", "sessionKey=%s; path=/" % secrets.token_hex(16))])
        elif path.rstrip("/").lower() == "/cgi-bin/uploadfile" and self.command == "POST":
            if not self.authorised():
                return self.send(401, "", "text/html")
            with server.lock:
                server.ribcl.asked.append(path)
                server.tree.uploaded(body)
            self.send(200, "", "text/html")
        elif path.rstrip("/") == "/standin/asked" and self.command == "GET":
            self.send(200, json.dumps(server.ribcl.asked), "application/json")
        elif path.startswith("/standin/files/") and self.authorised():
            parts = form(body) if self.command == "POST" else {}
            with server.lock:
                if "file" not in parts:
                    return self.send(200, server.tree.backup(parts.get("password")), "application/octet-stream")
                server.ribcl.asked.append(path)
                if not server.tree.restore(parts["file"], parts.get("password")):
                    return self.answer_json("", 403, envelope("Base.1.4.AccessDenied"))
            self.send(200, json.dumps(SUCCESS), "application/json")
        elif path.rstrip("/") == "/redfish" and self.command == "GET":
            self.send(200, json.dumps({"v1": "/redfish/v1/"}), "application/json")
        elif re.match(r"/(redfish|rest)/v1(/|$)", path, re.I):
            prefix = "/" + path.split("/")[1].lower() + "/v1"
            with server.lock:
                self.redfish(prefix, "/redfish/v1" + path[len(prefix):], dict(parse_qsl(url.query)), body)
        else:
            self.send(404, "Not found", "text/plain")

    def answer_json(self, prefix, code, doc, headers=()):
        text = json.dumps(doc)
        if prefix == "/rest/v1":
            text = text.replace('"/redfish/v1', '"/rest/v1')
        self.send(code, text, "application/json; charset=utf-8", [("OData-Version", "4.0"), *headers])

    def authorised(self):
        sessions, token = self.server.sessions, self.headers.get("X-Auth-Token")
        if token:
            return token in sessions
        scheme, _, value = (self.headers.get("Authorization") or "").partition(" ")
        if scheme.lower() == "basic":
            try:
                user, _, password = base64.b64decode(value).decode("utf-8").partition(":")
            except ValueError:
                return False
            return (user, password) == (self.server.username, self.server.password)
        return False

    def redfish(self, prefix, path, query, body):
        tree, key, method = self.server.tree, norm(path), self.command
        if prefix == "/rest/v1":
            body = body.replace(b'"/rest/v1', b'"/redfish/v1')
        try:
            payload = json.loads(body) if body.strip() else {}
        except ValueError:
            return self.answer_json(prefix, 400, envelope("Base.1.4.MalformedJSON"))

        if key == SESSIONS and method == "POST":
            return self.login(prefix, payload)
        if not (key == "/redfish/v1" and method in ("GET", "HEAD")) and not self.authorised():
            return self.answer_json(prefix, 401, envelope("Base.1.4.NoValidSession"))

        if method == "POST" and ("/actions/" in key + "/" or "_Post" in tree.docs.get(key, {})):
            self.server.ribcl.asked.append(path)
            owner, _, action = key.partition("/actions/")
            rules = {k.lower(): v for k, v in tree.docs.get(owner, {}).get("_Actions", {}).items()}
            rule = rules.get(action.rsplit(".", 1)[-1]) if action else tree.docs[key]["_Post"]
            doc = tree.docs[norm(rule.get("In", owner))] if rule else {}
            if rule and rule.get("Needs") and not resolve(doc, rule["Needs"]):
                return self.answer_json(prefix, 400, envelope(rule["Otherwise"]))
            if rule and any(name in rule for name in ("List", "Set", "Merge")):
                act(doc, rule, payload if isinstance(payload, dict) else {})
            if (rule or {}).get("Down"):
                self.server.ribcl.down = downtime(rule["Down"])
            message = tree.action(key, payload if isinstance(payload, dict) else {})
            return self.answer_json(prefix, (rule or {}).get("Code", 200), envelope((rule or {}).get("MessageId", message)))
        if key not in tree.docs:
            return self.answer_json(prefix, 404, envelope("Base.1.4.ResourceMissingAtURI", [path]))
        if method in ("GET", "HEAD"):
            try:
                return self.answer_json(prefix, 200, tree.view(key, query))
            except ValueError as e:
                return self.answer_json(prefix, 400, envelope("Base.1.4.QueryParameterValueFormatError",
                                                              [query.get("$filter", ""), str(e)]))
        if not isinstance(payload, dict):
            return self.answer_json(prefix, 400, envelope("Base.1.4.MalformedJSON"))
        doc = tree.docs[key]
        payload.pop("@odata.id", None)
        password = payload.pop("Password", None)
        if method == "PATCH":
            deep_merge(doc, payload)
            if password is not None and doc.get("UserName") == self.server.username:
                self.server.password = password
            return self.answer_json(prefix, 200, SUCCESS)
        if method == "PUT":
            kept = {k: v for k, v in doc.items() if k == "@odata.id" or k.startswith("_")}
            tree.docs[key] = {**kept, **payload}
            return self.answer_json(prefix, 200, SUCCESS)
        if method == "POST":
            if "Members" not in doc:
                return self.answer_json(prefix, 405, envelope("Base.1.4.ActionNotSupported", [path]))
            member = tree.add_member(key, payload)
            location = self.absolute(prefix, member)
            return self.answer_json(prefix, 201, public(member), [("Location", location)])
        if method == "DELETE":
            tree.delete(key)
            sessions = self.server.sessions
            for token in [t for t, k in sessions.items() if k == key or k.startswith(key + "/")]:
                del sessions[token]
            return self.answer_json(prefix, 200, SUCCESS)

    def absolute(self, prefix, doc):
        host = self.headers.get("Host") or "127.0.0.1:%d" % self.server.server_address[1]
        return "https://%s%s%s" % (host, prefix, doc["@odata.id"][len("/redfish/v1"):])

    def login(self, prefix, payload):
        server = self.server
        if not isinstance(payload, dict) or \
                (payload.get("UserName"), payload.get("Password")) != (server.username, server.password):
            return self.answer_json(prefix, 401, envelope("iLO.2.14.UnauthorizedLoginAttempt"))
        token = secrets.token_hex(16)
        stamp = lambda seconds=0: time.strftime("%Y-%m-%dT%H:%M:%SZ", time.gmtime(time.time() + seconds))
        account = next((d for d in server.tree.docs.values() if d.get("UserName") == server.username), {})
        session = server.tree.add_member(SESSIONS, {
            "@odata.type": "#Session.v1_0_0.Session", "Name": "User Session",
            "Description": "Manager User Session", "UserName": server.username,
            "_HttpMethods": ["GET", "HEAD", "DELETE"],
            "Oem": {"Draroro": {"MySession": True, "UserAccount": server.username,
                                "UserIP": self.client_address[0], "UserTag": "REST", "UserType": "Local",
                                "LoginTime": stamp(), "AccessTime": stamp(), "UserExpires": stamp(1800),
                                "Privileges": copy.deepcopy(resolve(account, "Oem.Draroro.Privileges"))}},
        }, member_id="%s%s" % (server.username, secrets.token_hex(8)))
        server.sessions[token] = norm(session["@odata.id"])
        location = self.absolute(prefix, session)
        if prefix == "/rest/v1":
            location = location.rstrip("/")
        self.answer_json(prefix, 201, public(session), [("X-Auth-Token", token), ("Location", location)])


class Server(ThreadingHTTPServer):
    daemon_threads = True

    def handle_error(self, request, client_address):
        if self.verbose:
            super().handle_error(request, client_address)


def make_tls_context():
    with tempfile.TemporaryDirectory(prefix="ilo-standin-") as tmp:
        cert, key = Path(tmp, "cert.pem"), Path(tmp, "key.pem")
        subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "3650",
                        "-keyout", str(key), "-out", str(cert), "-subj", "/CN=127.0.0.1",
                        "-addext", "subjectAltName=IP:127.0.0.1,DNS:localhost"],
                       check=True, capture_output=True)
        context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
        context.load_cert_chain(str(cert), str(key))
    return context


def main():
    devices = sorted(json.loads((DATA / "device.json").read_text()))
    parser = argparse.ArgumentParser(description=__doc__.split("\n\n")[0])
    parser.add_argument("--port", type=int, default=0, help="0 picks a free port")
    parser.add_argument("--generation", choices=devices, default="5", help="4 = RIBCL device, 5 = Redfish")
    parser.add_argument("--firmware", default="2.50")
    parser.add_argument("--username", default="admin")
    parser.add_argument("--password", default="password")
    parser.add_argument("--model", help="server product name instead of the generation's, e.g. a blade's")
    parser.add_argument("--verbose", action="store_true", help="log requests to stderr")
    args = parser.parse_args()

    values = settings_values(args)
    xmldata = fill_text((DATA / "xmldata.xml").read_text(), values, xml_quote)
    ribcl, tree, tls = Ribcl(values, args.username, args.password), Tree(values), make_tls_context()

    server = Server(("127.0.0.1", args.port), Handler)
    server.tls, server.xmldata, server.ribcl, server.tree = tls, xmldata, ribcl, tree
    server.verbose = args.verbose
    server.lock = threading.RLock()
    server.username, server.password = args.username, args.password
    server.sessions = {}

    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    print("LISTENING %d" % server.server_address[1], flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        server.server_close()


if __name__ == "__main__":
    main()
