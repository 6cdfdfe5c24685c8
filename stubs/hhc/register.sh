#!/usr/bin/env bash
# Registers the hhc.exe stand-in where the program looks for Microsoft's HTML Help Workshop:
# the value Path of HKLM\Software\Microsoft\Windows\CurrentVersion\App Paths\hhw.exe in Mono's
# registry. Usage: stubs/hhc/register.sh [Debug|Release]  (the build configuration, Release by default).
set -euo pipefail
DIR="$(cd "$(dirname "$0")" && pwd)/bin/${1:-Release}/net48"
KEY="/etc/mono/registry/LocalMachine/software/microsoft/windows/currentversion/app paths/hhw.exe"
mkdir -p "$KEY"
printf '<values><value name="Path" type="string">%s</value></values>\n' "$DIR" > "$KEY/values.xml"
