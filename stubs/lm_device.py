#!/usr/bin/env python3
# Stand-in for a light module (LM5, LM5-Nano, ...) or the SQ1 servo sequencer on the serial
# line: a plain memory module on a pseudo-terminal, not a rebuild of any firmware.
# It answers the protocol as the program defines it: read, write and commands in
# src/ModuleControl.cs (readConfig, writeConfig, executeSimpleCommand) with the bytes from
# src/modules/LM5.cs and src/modules/SQ1.cs, RX pulse (142) and Run Now (141) in src/gui/SQ_Gui.cs,
# the half-duplex echo in src/comm/LMProg.cs.
#   python3 stubs/lm_device.py <link-path> <image.lmc> [--pulse N] [--echo]
import argparse
import os
import select
import sys
import tty

ACK = b"\x06"
NAK = b"\x15"


def crc8(data):
    """CRC_iButton: Dallas CRC-8, reflected poly 0x8C, init 0."""
    crc = 0
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0x8C if crc & 1 else crc >> 1
    return crc


def read_burst(fd, echo):
    """One request: everything received until ~50 ms of silence."""
    burst = b""
    while not burst or select.select([fd], [], [], 0.05)[0]:
        chunk = os.read(fd, 1024)
        if echo:
            os.write(fd, chunk)
        burst += chunk
    return burst


def main():
    p = argparse.ArgumentParser()
    p.add_argument("link")
    p.add_argument("image")
    p.add_argument("--pulse", type=int)
    p.add_argument("--echo", action="store_true")
    a = p.parse_args()

    with open(a.image, "rb") as f:
        start = f.read()
    image = start

    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.lexists(a.link):
        os.remove(a.link)
    os.symlink(os.ttyname(slave), a.link)
    print(a.link, flush=True)

    while True:
        req = read_burst(master, a.echo)
        reply = ACK
        if req == b"\x17":
            reply = image
        elif req[0] == 0x37:
            frame = req[1:]
            ok = len(frame) == len(image) and frame[0] == image[0] and crc8(frame) == 0
            if ok:
                image = frame
            reply = ACK if ok else NAK
        elif req == bytes([142]):
            if a.pulse is None:
                continue
            reply = bytes([142, a.pulse & 0xFF, (a.pulse >> 8) & 0xFF])
        elif req[0] == 141:
            reply = ACK if len(req) == 3 and crc8(req[1:]) == 0 else NAK
        elif req == b"\x5f\x06":
            image = start
        os.write(master, reply)


if __name__ == "__main__":
    sys.exit(main())
