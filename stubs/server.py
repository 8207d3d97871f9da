#!/usr/bin/env python3
"""Stand-in for the web sites the program talks to: its own website (news, version, reports),
YouTube, SoundCloud, Facebook and Mixcloud, none of which can be reached here.

One HTTP server on 127.0.0.1. The program reaches it as its HTTP proxy (absolute request URLs);
plain requests are answered by their Host header. Each site is a module in sites/ that lists the
HOSTS it answers and computes its answers from catalog.json and the request.

    python3 stubs/server.py [--port 8777]
"""
import argparse
import json
import os
import sys
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

HERE = os.path.dirname(os.path.abspath(__file__))
sys.path.insert(0, HERE)

import media  # noqa: E402
from sites import website, youtube, soundcloud, facebook, mixcloud  # noqa: E402

SITES = [website, youtube, soundcloud, facebook, mixcloud]


class Request:
    """One request as the site modules see it, with the ways to answer it."""

    def __init__(self, handler, method):
        self.handler = handler
        self.method = method
        target = handler.path
        if target.startswith('http://') or target.startswith('https://'):
            url = urllib.parse.urlsplit(target)
            self.host = url.hostname or ''
        else:
            url = urllib.parse.urlsplit('http://' + (handler.headers.get('Host') or 'localhost') + target)
            self.host = url.hostname or ''
        self.host = self.host.lower()
        self.path = url.path or '/'
        self.query = dict(urllib.parse.parse_qsl(url.query, keep_blank_values=True))
        self.headers = handler.headers
        length = int(handler.headers.get('Content-Length') or 0)
        self.body = handler.rfile.read(length) if length else b''
        self.form = dict(urllib.parse.parse_qsl(self.body.decode('utf-8', 'replace'), keep_blank_values=True))
        self.base = 'http://' + self.host

    def send(self, status, body=b'', content_type='text/plain; charset=utf-8', headers=None):
        if isinstance(body, str):
            body = body.encode('utf-8')
        h = self.handler
        h.send_response(status)
        h.send_header('Content-Type', content_type)
        h.send_header('Content-Length', str(len(body)))
        for k, v in (headers or {}).items():
            h.send_header(k, v)
        h.end_headers()
        if self.method != 'HEAD':
            h.wfile.write(body)

    def send_json(self, obj, status=200):
        self.send(status, json.dumps(obj), 'application/json; charset=utf-8')

    def send_file(self, path, content_type='application/octet-stream'):
        """Serves a file with HEAD and single byte ranges (bytes=a-b, a-, -n)."""
        size = os.path.getsize(path)
        start, end = 0, size - 1
        status = 200
        rng = self.headers.get('Range')
        if rng and rng.startswith('bytes='):
            a, _, b = rng[6:].split(',')[0].strip().partition('-')
            if a == '':
                start = max(0, size - int(b))
            else:
                start = int(a)
                if b != '':
                    end = min(int(b), size - 1)
            if start >= size or start > end:
                self.send(416, b'', content_type, {'Content-Range': 'bytes */%d' % size})
                return
            status = 206
        h = self.handler
        h.send_response(status)
        h.send_header('Content-Type', content_type)
        h.send_header('Accept-Ranges', 'bytes')
        h.send_header('Content-Length', str(end - start + 1))
        if status == 206:
            h.send_header('Content-Range', 'bytes %d-%d/%d' % (start, end, size))
        h.end_headers()
        if self.method == 'HEAD':
            return
        with open(path, 'rb') as f:
            f.seek(start)
            left = end - start + 1
            while left > 0:
                chunk = f.read(min(65536, left))
                if not chunk:
                    break
                h.wfile.write(chunk)
                left -= len(chunk)

    def not_found(self):
        self.send(404, 'Not Found')


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def handle_method(self, method):
        req = Request(self, method)
        for site in SITES:
            if any(req.host == h or req.host.endswith('.' + h) for h in site.HOSTS):
                try:
                    site.handle(req)
                except (BrokenPipeError, ConnectionResetError):
                    pass
                return
        req.send(502, 'Unknown host ' + req.host)

    def do_GET(self):
        self.handle_method('GET')

    def do_HEAD(self):
        self.handle_method('HEAD')

    def do_POST(self):
        self.handle_method('POST')

    def log_message(self, fmt, *args):
        if os.environ.get('STUB_VERBOSE'):
            sys.stderr.write('%s %s\n' % (self.address_string(), fmt % args))


def main():
    ap = argparse.ArgumentParser()
    ap.add_argument('--port', type=int, default=int(os.environ.get('STUB_PORT', '8777')))
    args = ap.parse_args()
    media.prepare()
    server = ThreadingHTTPServer(('127.0.0.1', args.port), Handler)
    server.daemon_threads = True
    print('stand-in sites listening on 127.0.0.1:%d' % args.port, flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
