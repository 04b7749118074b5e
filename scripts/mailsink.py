#!/usr/bin/env python3
"""mailsink.py PORT DIR: a local SMTP server that writes every message it receives to DIR/<time>-<n>.eml.
Mono's SmtpClient ignores the pickup directory settings of Web.config, so the site sends its direct mail here."""
import os, socketserver, sys, time

PORT, DIR = int(sys.argv[1]), sys.argv[2]


class Handler(socketserver.StreamRequestHandler):
    def reply(self, line):
        self.wfile.write((line + "\r\n").encode())

    def handle(self):
        self.reply("220 localhost ElroVia mail sink")
        for line in self.rfile:
            command = line.decode("latin-1").strip().upper()
            if command.startswith("DATA"):
                self.reply("354 end with <CRLF>.<CRLF>")
                data = []
                for body in self.rfile:
                    if body.rstrip(b"\r\n") == b".":
                        break
                    data.append(body[1:] if body.startswith(b"..") else body)
                name = os.path.join(DIR, "%s-%d.eml" % (time.strftime("%Y%m%d%H%M%S"), time.monotonic_ns()))
                with open(name, "wb") as f:
                    f.writelines(data)
                self.reply("250 queued")
            elif command.startswith("QUIT"):
                self.reply("221 bye")
                return
            elif command.startswith("EHLO") or command.startswith("HELO"):
                self.reply("250 localhost")
            else:
                self.reply("250 ok")


socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer(("127.0.0.1", PORT), Handler).serve_forever()
