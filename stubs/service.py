#!/usr/bin/env python3
"""Stand-in for the touchpad driver service, the other end of the settings program's named pipe.

It listens on \\.\pipe\delledgetouch, which stubs/win32.c's CallNamedPipe reaches as the
Unix-domain socket /tmp/delledgetouch, prints each command that it gets and answers OK.
"""
import os
import socket

PATH = '/tmp/delledgetouch'

if os.path.exists(PATH):
    os.unlink(PATH)
server = socket.socket(socket.AF_UNIX, socket.SOCK_STREAM)
server.bind(PATH)
server.listen()
print('listening on ' + PATH, flush=True)
while True:
    connection, _ = server.accept()
    with connection:
        command = b''
        while True:
            data = connection.recv(4096)
            if not data:
                break
            command += data
        print(command.decode('utf-8', 'replace'), flush=True)
        connection.sendall(b'OK')
