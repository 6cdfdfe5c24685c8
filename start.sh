#!/usr/bin/env bash
# Starts TechWriter under Mono with the stand-ins it needs: builds it (Release) when it is not built,
# registers the HTML Help compiler stand-in, starts the update and crash-report stand-in server on
# loopback, and opens the main window on $DISPLAY (a private Xvfb on :99 when none is set).
# Usage: ./start.sh [project.xswriter]
set -euo pipefail
HERE="$(cd "$(dirname "$0")" && pwd)"
EXE="$HERE/src/Jaltetor/TechWriter/bin/Release/net48/TechWriter.exe"
[ -f "$EXE" ] || dotnet build "$HERE/TechWriter.slnx" -c Release -nologo -v q
bash "$HERE/stubs/hhc/register.sh" Release
if [ -z "${DISPLAY:-}" ]; then
	Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &
	export DISPLAY=:99
	sleep 1
fi
# The update server answers as version TW_UPDATE_VERSION (the program's own, 7.0.0.0, by default: no update).
bash "$HERE/stubs/UpdateServer/start.sh" "${TW_UPDATE_VERSION:-7.0.0.0}" "${TW_REPORTS:-/tmp/techwriter-reports}"
PROJECT=()
[ $# -gt 0 ] && PROJECT=("$(realpath "$1")")
MONO_IOMAP=all exec mono "$EXE" "${PROJECT[@]}"
