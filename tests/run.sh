#!/usr/bin/env bash
# Builds CybeRex and its tests, starts Xvfb (when there is no display) and the 라씨 server stand-in
# on a test port, runs the tests under Mono and ends with the line "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
dotnet build tests/CybeRex.Tests/CybeRex.Tests.csproj -nologo -v q || exit 1
dotnet build stubs/TalvafenServer/TalvafenServer.csproj -nologo -v q || exit 1
work=$(mktemp -d)
port=${TALVAFEN_TEST_PORT:-18282}
pids=""
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :98 -screen 0 1280x1024x24 >/dev/null 2>&1 &
  pids="$!"
  export DISPLAY=:98
fi
dotnet stubs/TalvafenServer/bin/Debug/net10.0/TalvafenServer.dll --urls http://127.0.0.1:$port --data "$work/server.json" >"$work/server.log" 2>&1 &
pids="$pids $!"
trap 'kill $pids 2>/dev/null; rm -rf "$work"' EXIT
for i in $(seq 100); do curl -s -o /dev/null http://127.0.0.1:$port/ && break; sleep 0.2; done
export TALVAFEN_TEST_URL=ws://127.0.0.1:$port/stomp TALVAFEN_TEST_HTTP=http://127.0.0.1:$port
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
MONO_IOMAP=all mono "$runner" tests/CybeRex.Tests/bin/Debug/net48/CybeRex.Tests.dll -parallel none -noshadow -xml "$work/result.xml"
status=$?
passed=$(grep -o 'passed="[0-9]*"' "$work/result.xml" 2>/dev/null | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' "$work/result.xml" 2>/dev/null | head -1 | tr -dc 0-9)
echo "${passed:-0} passed, ${failed:-0} failed"
[ "$status" -eq 0 ] && [ "${failed:-1}" = "0" ] && [ -n "$passed" ]
