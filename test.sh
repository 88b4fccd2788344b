#!/usr/bin/env bash
# Builds everything and runs all tests under Mono (on the current X display, or under xvfb-run).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build OGSNET.slnx -nologo -v q
export MONO_IOMAP=all
run() { mono bin/xunit.console.exe bin/OGSNET.Tests.dll -noshadow "$@"; }
if [ -n "${DISPLAY:-}" ]; then run "$@"; else xvfb-run -a -s "-screen 0 1280x1024x24" bash -c "$(declare -f run); run $*"; fi
