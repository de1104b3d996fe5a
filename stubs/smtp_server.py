#!/usr/bin/python3
"""Stand-in for Office 365's SMTP server, which can't be had here. Listens on 127.0.0.1:25, offers STARTTLS
(certificate in stubs/tls/, made by start.sh) and AUTH, accepts the login, and writes each message it is
given, whole, as one .eml file into stubs/outbox/. The protocol work is Debian's python3-aiosmtpd."""
import os
import ssl
import threading
import time

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult

HERE = os.path.dirname(os.path.abspath(__file__))
OUTBOX = os.path.join(HERE, 'outbox')


class Outbox:
    async def handle_DATA(self, server, session, envelope):
        os.makedirs(OUTBOX, exist_ok=True)
        name = os.path.join(OUTBOX, '%d.eml' % time.time_ns())
        with open(name, 'wb') as f:
            f.write(envelope.original_content)
        return '250 Message accepted for delivery'


def accept_login(server, session, envelope, mechanism, auth_data):
    return AuthResult(success=True)


context = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
context.set_ciphers('DEFAULT:@SECLEVEL=0')  # Mono's TLS client offers old signature algorithms
context.minimum_version = ssl.TLSVersion.TLSv1
context.load_cert_chain(os.path.join(HERE, 'tls', 'server.crt'), os.path.join(HERE, 'tls', 'server.key'))
controller = Controller(Outbox(), hostname='127.0.0.1', port=25, tls_context=context, require_starttls=True,
                        authenticator=accept_login, auth_require_tls=True)
controller.start()
threading.Event().wait()
