#!/usr/bin/env bash
# Starts the built stand-in update and crash-report server in the background on 127.0.0.1
# (build it first: dotnet build TechWriter.slnx).
#   stubs/UpdateServer/start.sh [version, default 7.0.1.0] [report folder, default /tmp/techwriter-reports] [port, default 8731]
# Its log is <report folder>/server.log; stop it with: kill <the printed pid>
set -euo pipefail
HERE="$(cd "$(dirname "$0")" && pwd)"
EXE="$HERE/bin/Release/net48/UpdateServer.exe"
[ -f "$EXE" ] || EXE="$HERE/bin/Debug/net48/UpdateServer.exe"
[ -f "$EXE" ] || { echo "UpdateServer.exe is not built: run dotnet build TechWriter.slnx" >&2; exit 1; }
VERSION="${1:-7.0.1.0}"
FOLDER="${2:-/tmp/techwriter-reports}"
PORT="${3:-8731}"
mkdir -p "$FOLDER"
nohup mono "$EXE" "$VERSION" "$FOLDER" "$PORT" >"$FOLDER/server.log" 2>&1 &
echo "update server pid $! on http://127.0.0.1:$PORT/ as version $VERSION, reports in $FOLDER"
