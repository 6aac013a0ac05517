#!/usr/bin/env python3
"""Stand-in for the site's PrintAttach endpoint, which can't be had here.

Usage: stubs/upload_server.py [PORT] [FOLDER]   (defaults: 8080 as in App.config, stubs/uploads/)
A POST to /PrintAttach with the XML that SessionContext.ToXml makes saves the decoded file under
its file name in FOLDER and answers with a short XML result; a post that can't be saved gets an
<error> element saying why, which is what PrintAttachService looks for.
"""
import base64
import binascii
import os
import sys
import xml.etree.ElementTree as ElementTree
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlsplit
from xml.sax.saxutils import quoteattr, escape

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 8080
FOLDER = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "uploads")


def save(post):
    """Returns the saved file's reply; raises ValueError saying what is wrong with the post."""
    name = os.path.basename(post.findtext("FileName") or "")
    if not name:
        raise ValueError("no file name")
    try:
        data = base64.b64decode(post.findtext("FileData") or "", validate=True)
    except binascii.Error:
        raise ValueError("the file data is not base64")
    if not data:
        raise ValueError("no file data")
    os.makedirs(FOLDER, exist_ok=True)
    with open(os.path.join(FOLDER, name), "wb") as file:
        file.write(data)
    return "<result file=%s bytes=\"%d\" />" % (quoteattr(name), len(data))


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        url = urlsplit(self.path)
        if url.path.rstrip("/") != "/PrintAttach":
            self.send_error(404)
            return
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        query = parse_qs(url.query)
        description = None
        try:
            post = ElementTree.fromstring(body)
            description = post.findtext("Description")
            reply = save(post)
        except ElementTree.ParseError as e:
            reply = "<error>malformed XML: %s</error>" % escape(str(e))
        except ValueError as e:
            reply = "<error>%s</error>" % escape(str(e))
        fields = ["%s=%s" % (key, query[key][0]) for key in ("token", "userOrgID", "source") if key in query]
        print(*fields, "description=%r" % description, reply, flush=True)
        self.send_response(200)
        self.send_header("Content-Type", "text/xml")
        self.end_headers()
        self.wfile.write(reply.encode())

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    print("PrintAttach stand-in on http://127.0.0.1:%d/PrintAttach, saving to %s" % (PORT, FOLDER), flush=True)
    HTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
