#!/usr/bin/env bash
# Builds and starts the program with the pay-service stand-in (stubs/PayServer, on the port its
# App.config names and the program's App.config points at) and the PDF printer. Without a
# display the program runs under Xvfb.
set -e
cd "$(dirname "$0")"
dotnet build stubs/PayServer/PayServer.csproj -v q -nologo
bash stubs/printer.sh
export MONO_IOMAP=all PATH="$PWD/stubs:$PATH"
(cd stubs/PayServer/bin/Debug/net48 && exec mono PayServer.exe) &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 2
cd BraleMex/bin/Debug/net48
if [ -n "${DISPLAY:-}" ]; then mono BraleMex.exe; else xvfb-run -a mono BraleMex.exe; fi
