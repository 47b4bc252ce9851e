#!/usr/bin/env python3
"""Stand-in for the power modules' bootloader firmware on the RS485 bus.

    python3 stubs/rs485_device.py PORT NODE...

Opens a pseudo-terminal, links PORT to it and answers for each NODE, given as
ADDRESS:TYPECODE or ADDRESS:TYPECODE:can (e.g. 0x21:2:can; a can node sits behind a CAN agent
and takes at most 8 data bytes a write). Each node keeps its own flash and application-valid
mark. Only well-formed frames with a good sum for one of its addresses are answered.

Frame: 0x02, ADDR, CMD, LEN, DATA[LEN], SUM; SUM makes the byte sum of ADDR through SUM zero.
Commands: 0x01 Detect, 0x02 Erase, 0x03 Write, 0x04 Verify, 0x05 AppCode.
"""
import os
import signal
import sys
import tty


class Node:
    def __init__(self, spec):
        parts = spec.split(":")
        self.address = int(parts[0], 0)
        self.type_code = int(parts[1], 0)
        self.can = parts[2:] == ["can"]
        self.flash = {}
        self.valid = False

    def answer(self, command, data):
        if command == 0x01:
            return [self.type_code]
        if command == 0x02:
            self.flash.clear()
            self.valid = False
            return [0]
        if command == 0x03:
            payload = data[4:]
            if len(data) < 5 or len(payload) > 64 or (self.can and len(payload) > 8):
                return [1]
            start = int.from_bytes(data[:4], "big")
            for i, value in enumerate(payload):
                self.flash[start + i] = value
            return [0]
        if command == 0x04 and len(data) == 4:
            if int.from_bytes(data, "big") == sum(self.flash.values()) & 0xFFFFFFFF:
                self.valid = True
                return [0]
            return [1]
        if command == 0x05:
            return [1 if self.valid else 0]
        return None


def frame(address, command, data):
    body = [address, command, len(data)] + list(data)
    return bytes([0x02] + body + [-sum(body) & 0xFF])


def serve(master, nodes):
    buffer = bytearray()
    while True:
        buffer += os.read(master, 4096)
        while buffer:
            if buffer[0] != 0x02:
                del buffer[0]
                continue
            if len(buffer) < 4 or len(buffer) < buffer[3] + 5:
                break
            size = buffer[3] + 5
            request = bytes(buffer[:size])
            if sum(request[1:]) & 0xFF != 0:
                del buffer[0]
                continue
            del buffer[:size]
            node = nodes.get(request[1])
            reply = node.answer(request[2], request[4:-1]) if node else None
            if reply is not None:
                os.write(master, frame(node.address, request[2], reply))


def main():
    if len(sys.argv) < 3:
        sys.exit(__doc__)
    port = sys.argv[1]
    nodes = {node.address: node for node in map(Node, sys.argv[2:])}
    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.lexists(port):
        os.remove(port)
    os.symlink(os.ttyname(slave), port)

    def stop(*_):
        os.remove(port)
        sys.exit(0)
    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)
    # The slave stays open here, so the link survives the program closing and reopening it.
    serve(master, nodes)


if __name__ == "__main__":
    main()
