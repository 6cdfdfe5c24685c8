#!/usr/bin/env bash
# Builds every project and runs the xunit tests under Mono (needs an X display for the forms:
# DISPLAY is used as it is, else a private Xvfb is started).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build TechWriter.slnx -c Release -nologo -v q
stubs/hhc/register.sh Release
if [ -z "${DISPLAY:-}" ]; then
	Xvfb :97 -screen 0 1280x1024x24 >/dev/null 2>&1 &
	XVFB_PID=$!
	trap 'kill $XVFB_PID' EXIT
	export DISPLAY=:97
	sleep 1
fi
export MONO_IOMAP=all
RUNNER="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
set +e
mono "$RUNNER" tests/TechWriter.Tests/bin/Release/net48/TechWriter.Tests.dll -noshadow -parallel none | tee /tmp/techwriter-tests.log
STATUS=${PIPESTATUS[0]}
set -e
# A plain closing line from xunit's summary ("Total: N, Errors: N, Failed: N, Skipped: N")
awk '/=== TEST EXECUTION SUMMARY ===/{s=1} s && /Total:/{t=$0; gsub(/.*Total: /,"",t); split(t,a,/[ ,]+/); total=a[1]; f=$0; gsub(/.*Failed: /,"",f); split(f,b,/[ ,]+/); e=$0; gsub(/.*Errors: /,"",e); split(e,c,/[ ,]+/); sk=$0; gsub(/.*Skipped: /,"",sk); split(sk,d,/[ ,]+/); failed=b[1]+c[1]; print (total-failed-d[1]) " passed, " failed " failed"}' /tmp/techwriter-tests.log
exit $STATUS
