#!/usr/bin/env bash
# Starts the program under Mono with the stand-ins: builds the modem-line shim, runs the bus
# stand-in on /dev/ttyUSB0 with the given nodes (or one of each type), and stops it when the
# window closes.  Usage: stubs/start.sh [ADDRESS:TYPECODE[:can]...]
set -e
cd "$(dirname "$0")/.."
gcc -shared -fPIC -o stubs/ptymodem.so stubs/ptymodem.c -ldl
dotnet build src -v q -nologo
[ $# -gt 0 ] || set -- 0x11:1 0x21:2:can 0x31:3 0x41:4
python3 stubs/rs485_device.py /dev/ttyUSB0 "$@" &
trap "kill $!" EXIT
sleep 1
LD_PRELOAD="$PWD/stubs/ptymodem.so" mono src/bin/Debug/net48/IntegratedBootloader.exe
