#!/usr/bin/env python3
"""Stand-in dynamic DNS provider for trying and testing the client on this machine.

It is not a real provider: it serves the common HTTP update protocol on localhost for the
accounts given on the command line and keeps the addresses in memory.

    python3 stubs/provider.py [--port 8245] USER:PASSWORD:HOST[,HOST...] ...

GET /nic/update?hostname=HOST&myip=IP  (basic authentication)
    401 with a Basic challenge without credentials, then "badauth" for wrong credentials,
    "nohost" for a host the account does not hold, "good IP" when the address changes and
    "nochg IP" when the host already had it.
GET /ip
    a page that shows the caller's address (for Web IP detection).
GET /
    the provider's home page (the definition's web link).
"""
import argparse
import base64
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

accounts = {}   # user -> (password, {host: ip})


class Handler(BaseHTTPRequestHandler):
    def reply(self, code, text, headers=()):
        body = text.encode()
        self.send_response(code)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        for name, value in headers:
            self.send_header(name, value)
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        url = urlsplit(self.path)
        if url.path == "/ip":
            return self.reply(200, "Current IP Address: %s" % self.client_address[0])
        if url.path != "/nic/update":
            return self.reply(200, "Stand-in dynamic DNS provider")

        auth = self.headers.get("Authorization", "")
        if not auth.startswith("Basic "):
            return self.reply(401, "badauth", [("WWW-Authenticate", 'Basic realm="update"')])
        user, _, password = base64.b64decode(auth[6:]).decode().partition(":")
        if user not in accounts or accounts[user][0] != password:
            return self.reply(200, "badauth")

        query = parse_qs(url.query)
        host = query.get("hostname", [""])[0]
        ip = query.get("myip", [self.client_address[0]])[0]
        hosts = accounts[user][1]
        if host not in hosts:
            return self.reply(200, "nohost")
        answer = "nochg" if hosts[host] == ip else "good"
        hosts[host] = ip
        self.log_message("%s %s %s", host, answer, ip)
        self.reply(200, "%s %s" % (answer, ip))


def main():
    parser = argparse.ArgumentParser(description="Stand-in dynamic DNS provider")
    parser.add_argument("--port", type=int, default=8245)
    parser.add_argument("account", nargs="+", help="USER:PASSWORD:HOST[,HOST...]")
    args = parser.parse_args()
    for account in args.account:
        user, password, hosts = account.split(":", 2)
        accounts[user] = (password, {host: None for host in hosts.split(",")})
    ThreadingHTTPServer(("localhost", args.port), Handler).serve_forever()


if __name__ == "__main__":
    main()
