#!/usr/bin/env bash
# Builds and starts CybeRex with the 라씨 server stand-in on 127.0.0.1:18181 (the port the
# program's settings name), on $DISPLAY or, when there is none, under Xvfb :99.
set -u
cd "$(dirname "$0")"
dotnet build CybeRex/CybeRex.csproj -nologo -v q || exit 1
dotnet build stubs/TalvafenServer/TalvafenServer.csproj -nologo -v q || exit 1
mkdir -p Data
pids=""
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &
  pids="$!"
  export DISPLAY=:99
fi
dotnet stubs/TalvafenServer/bin/Debug/net10.0/TalvafenServer.dll --urls http://127.0.0.1:18181 --data Data/talvafen-server.json >Data/talvafen-server.log 2>&1 &
pids="$pids $!"
trap 'kill $pids 2>/dev/null' EXIT
for i in $(seq 100); do curl -s -o /dev/null http://127.0.0.1:18181/ && break; sleep 0.2; done
MONO_IOMAP=all mono CybeRex/bin/Debug/net48/CybeRex.exe
