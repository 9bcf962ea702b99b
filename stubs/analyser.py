#!/usr/bin/env python3
"""Stand-in for the analyser device (not the real firmware): speaks its text shell on stdin/stdout
for stubs/with-device. It answers only the commands the program sends (sweep, frequencies,
data 0, data 1) with real S-parameters of a modelled series R-L-C circuit, 50 ohm ports."""
import math
import sys

R, L, C, Z0 = 25.0, 1e-6, 10e-12, 50.0     # resonance near 50.3 MHz
POINTS = 101
start, stop = 50000, 900000000


def frequencies():
    return [start + (stop - start) * i // (POINTS - 1) for i in range(POINTS)]


def impedance(f):
    w = 2 * math.pi * f
    return complex(R, w * L - 1 / (w * C))


def answer(words):
    global start, stop
    if words[0] == "sweep" and len(words) == 3:
        start, stop = int(words[1]), int(words[2])
        return []
    if words[0] == "frequencies":
        return ["%d" % f for f in frequencies()]
    if words[0] == "data" and words[1:] in (["0"], ["1"]):
        zs = [impedance(f) for f in frequencies()]
        if words[1] == "0":
            ss = [(z - Z0) / (z + Z0) for z in zs]      # the load on port 1
        else:
            ss = [2 * Z0 / (2 * Z0 + z) for z in zs]    # in series between the ports
        return ["%.9f %.9f" % (s.real, s.imag) for s in ss]
    return ["%s?" % words[0]]


def write(text):
    sys.stdout.buffer.write(text.encode("ascii"))
    sys.stdout.buffer.flush()


write("ch> ")
line = b""
while True:
    c = sys.stdin.buffer.read(1)
    if not c:
        break
    if c == b"\n":
        continue
    if c != b"\r":
        line += c
        continue
    command, line = line.decode("ascii").strip(), b""
    if command:
        write(command + "\r\n" + "".join(l + "\r\n" for l in answer(command.split())) + "ch> ")
