#!/usr/bin/env python3
"""Stand-in storage array, for trying discovery where no real array can be had.

It listens on the array management port (5988, DiscoveryManager.MANAGEMENT_PORT) at each address
given on the command line and accepts every connection, which is what discovery looks for.
Loopback addresses need no set-up on Linux:

    python3 stubs/standin_array.py 127.0.0.2 127.0.0.4

It runs until it is stopped with Ctrl+C.
"""
import selectors
import socket
import sys

MANAGEMENT_PORT = 5988


def main(addresses):
    selector = selectors.DefaultSelector()
    for address in addresses:
        family = socket.AF_INET6 if ":" in address else socket.AF_INET
        server = socket.create_server((address, MANAGEMENT_PORT), family=family)
        selector.register(server, selectors.EVENT_READ)
        print(f"stand-in array listening on {address} port {MANAGEMENT_PORT}", flush=True)
    while True:
        for key, _ in selector.select():
            connection, _ = key.fileobj.accept()
            connection.close()


if __name__ == "__main__":
    if len(sys.argv) < 2:
        sys.exit("usage: standin_array.py ADDRESS [ADDRESS ...]")
    try:
        main(sys.argv[1:])
    except KeyboardInterrupt:
        pass
