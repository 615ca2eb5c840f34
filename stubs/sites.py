#!/usr/bin/env python3
"""Stand-in for the podcast sites and download hosts that can't be had here.

A small HTTP proxy on 127.0.0.1: `GET http://HOST/PATH` is answered from the file
stubs/sites/HOST/PATH ("/" gives index.html), 404 otherwise. The program reaches it unchanged
through http_proxy=http://127.0.0.1:PORT. Usage: python3 stubs/sites.py [PORT]; port 0 takes a
free one. The port in use is printed on the first line. Started with a pipe on its standard input
(as the tests start it), it stops when that pipe closes.
"""
import os
import stat
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit

ROOT = os.path.join(os.path.dirname(os.path.abspath(__file__)), "sites")
TYPES = {".html": "text/html; charset=EUC-JP", ".mp3": "audio/mpeg", ".ram": "audio/x-pn-realaudio"}


class Proxy(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        path = url.path if url.path and not url.path.endswith("/") else url.path + "index.html"
        host_root = os.path.join(ROOT, url.hostname or "")
        file = os.path.normpath(os.path.join(host_root, path.lstrip("/")))
        if not file.startswith(host_root + os.sep) or not os.path.isfile(file):
            self.send_error(404)
            return
        with open(file, "rb") as f:
            body = f.read()
        self.send_response(200)
        self.send_header("Content-Type", TYPES.get(os.path.splitext(file)[1], "application/octet-stream"))
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8080), Proxy)
    print(server.server_address[1], flush=True)
    if stat.S_ISFIFO(os.fstat(0).st_mode):
        threading.Thread(target=lambda: (sys.stdin.read(), server.shutdown()), daemon=True).start()
    server.serve_forever()
