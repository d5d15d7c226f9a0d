#!/bin/sh
# Stand-in for the RS232 cable between this PC and a TI-99/4A: a socat pseudo-terminal pair.
# usage: cable.sh [PC-END] [TI-END]   (defaults /dev/ttyS99 and /tmp/ti99; runs until stopped)
# The PC end keeps a /dev/ttyS* name, since Mono's SerialPort.GetPortNames lists those; Web99
# opens it with ptymodem.so preloaded. Whatever writes to the TI end plays the TI's part.
exec socat pty,raw,echo=0,link="${1:-/dev/ttyS99}" pty,raw,echo=0,link="${2:-/tmp/ti99}"
