# Stand-in for the network hosts the suite sends to over TCP: a TouchLinc's upload port (8221,
# where ClientServer sends the configuration and the link-database file) and an iTach's command
# port (4998, where the ITach device class sends infrared codes).
# Usage: python3 receiver.py PORT FOLDER
# Listens on 127.0.0.1:PORT and stores all that each connection sends, in arrival order, as
# FOLDER/1, FOLDER/2, ...; prints "ready" once listening, and stops when its standard input closes.
import os
import socket
import sys
import threading

port, folder = int(sys.argv[1]), sys.argv[2]
server = socket.create_server(("127.0.0.1", port))


def receive():
    count = 0
    while True:
        connection, _ = server.accept()
        data = b""
        with connection:
            while chunk := connection.recv(65536):
                data += chunk
        count += 1
        with open(os.path.join(folder, ".part"), "wb") as received:
            received.write(data)
        os.rename(os.path.join(folder, ".part"), os.path.join(folder, str(count)))


threading.Thread(target=receive, daemon=True).start()
print("ready", flush=True)
sys.stdin.read()
