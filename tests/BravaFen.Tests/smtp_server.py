# Test helper: an SMTP server on 127.0.0.1:PORT that asks for STARTTLS (with the given certificate)
# and accepts any login, and writes each message it receives, after its envelope, to OUTDIR.
# It runs until its standard input closes.  Usage: smtp_server.py PORT CERT KEY OUTDIR
import os
import ssl
import sys

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult

port, cert, key, outdir = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]


class Handler:
    async def handle_DATA(self, server, session, envelope):
        path = os.path.join(outdir, "mail%d.eml" % len(os.listdir(outdir)))
        header = "X-Mail-From: %s\r\nX-Rcpt-To: %s\r\n" % (envelope.mail_from, ",".join(envelope.rcpt_tos))
        with open(path + ".part", "wb") as mail:
            mail.write(header.encode() + envelope.original_content)
        os.rename(path + ".part", path)
        return "250 OK"


context = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
context.load_cert_chain(cert, key)
# Mono's TLS client offers only older signature algorithms.
context.set_ciphers("DEFAULT:@SECLEVEL=0")
controller = Controller(Handler(), hostname="127.0.0.1", port=port, tls_context=context, require_starttls=True,
                        authenticator=lambda *args: AuthResult(success=True), auth_require_tls=True)
controller.start()
print("ready", flush=True)
sys.stdin.read()
controller.stop()
