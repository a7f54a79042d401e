#!/usr/bin/env python3
"""Stand-in for the vendor's licence and update services, which can't be had here: a small HTTP
server on 127.0.0.1 that answers the six calls of LicenseKeyClient and serves the update files.

A licence service stand-in always refuses. A call whose query lacks a field that the client sends
is answered 400 with that field named; otherwise each call is refused as the client reads it:
deregistration, whose answer is a yes or no, answers no (false); the others answer 400 with the
JSON array of error details, with the error code that fits the call.

The update service: GET /version.txt gives the newest version's text (stubs/updates/version.txt,
or the file named on the command line), and GET /download/pdfreducerpro4.exe the installer, the
stand-in that tests/run and ./start build into bin/pdfreducerpro4.exe.

Usage: service_standin.py [port [version file]]   (default 51780, as in app.config)
"""
import json
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
UPDATE_FILES = {
    "/version.txt": os.path.join(HERE, "updates", "version.txt"),
    "/download/pdfreducerpro4.exe": os.path.join(HERE, "..", "bin", "pdfreducerpro4.exe"),
}

LICENCE_PATH = "/api/pdfreducerlicensing/licensekey/"
BASE_QUERY = ["ProductTitle", "Version", "ComputerName", "MacAddress"]

# call: (its own query fields, error code, the field the error names, message)
CALLS = {
    "permanent": (["activationKey"], 1008, "activationKey", "The activation key does not exist."),
    "permanent/activationinfo": (["licenseKey"], 1013, "licenseKey", "The license key is invalid or not activated."),
    "register": (["licenseKey"], 1013, "licenseKey", "The license key is invalid or not activated."),
    "deregister": (["licenseKey"], None, None, None),
    "trial": (["name", "email"], 1006, "email", "No trial key can be issued."),
    "trialextension": (["licenseKey", "existingLicenseKey"], 1024, "licenseKey", "The key is not valid for a trial extension."),
}


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        if url.path in UPDATE_FILES:
            return self.serve(UPDATE_FILES[url.path])
        call = url.path[len(LICENCE_PATH):] if url.path.startswith(LICENCE_PATH) else None
        if call not in CALLS:
            return self.answer(404, "text/plain", b"Not found")
        fields, code, field, message = CALLS[call]
        query = parse_qs(url.query, keep_blank_values=True)
        missing = [name for name in BASE_QUERY + fields if name not in query]
        if missing:
            return self.refuse(0, missing[0], "Missing query field " + missing[0] + ".")
        if code is None:
            return self.answer(200, "application/json", b"false")
        self.refuse(code, field, message)

    def serve(self, path):
        if not os.path.isfile(path):
            return self.answer(404, "text/plain", b"Not found")
        with open(path, "rb") as served:
            self.answer(200, "application/octet-stream", served.read())

    def refuse(self, code, field, message):
        details = [{"ErrorCode": code, "StatusCode": 400, "FieldName": field, "Message": message}]
        self.answer(400, "application/json", json.dumps(details).encode())

    def answer(self, status, content_type, body):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 51780
    if len(sys.argv) > 2:
        UPDATE_FILES["/version.txt"] = os.path.abspath(sys.argv[2])
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
