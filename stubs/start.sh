#!/usr/bin/env bash
# The start: runs the device and cloud stand-ins in the background, then the app through the
# Android stand-in's start program (stubs/AndroidHost), which takes typed commands from SCRIPT or stdin.
# Run it inside the sandbox, after `dotnet build LorviTix.slnx`:  stubs/lan-sandbox.sh stubs/start.sh [SCRIPT]
# The device stand-in's console reads from $LORVITIX_HOME/device-console (e.g. echo update > .../device-console).
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
bin=bin/Debug/net10.0
export LORVITIX_HOME=${LORVITIX_HOME:-$root/stubs/AndroidHost/$bin/home}
export LORVITIX_WEB_API_ROOT=${LORVITIX_WEB_API_ROOT:-http://127.0.0.1:5080}
mkdir -p "$LORVITIX_HOME"
console=$LORVITIX_HOME/device-console
[ -p "$console" ] || mkfifo "$console"
exec 3<>"$console"
dotnet "$root/stubs/Cloud/$bin/Cloud.dll" --urls "$LORVITIX_WEB_API_ROOT" > "$LORVITIX_HOME/cloud.log" 2>&1 &
dotnet "$root/stubs/Device/$bin/Device.dll" <&3 > "$LORVITIX_HOME/device.log" 2>&1 &
trap 'kill $(jobs -p) 2>/dev/null || true' EXIT
sleep 3
dotnet "$root/stubs/AndroidHost/$bin/AndroidHost.dll" "$@"
