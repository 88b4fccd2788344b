#!/usr/bin/env bash
# Builds everything and runs all tests under Mono (on the current X display, or under xvfb-run),
# with the IE stand-in and the sites server (see the README).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build OGSNET.slnx -nologo -v q
export MONO_IOMAP=all MONO_BROWSER_ENGINE=webkit
port=${SITES_PORT:-8089}
export OGSNET_SITES=http://localhost:$port/ OGSNET_SITES_LOG=$PWD/bin/sites/test.log
mono bin/sites/SitesServer.exe "$port" stubs/SitesServer/accounts.txt "$OGSNET_SITES_LOG" > bin/sites/test-server.out 2>&1 &
trap "kill $! 2>/dev/null" EXIT
until (exec 3<>"/dev/tcp/localhost/$port") 2>/dev/null; do sleep 0.2; done
run() { mono bin/xunit.console.exe bin/OGSNET.Tests.dll -noshadow "$@"; }
if [ -n "${DISPLAY:-}" ]; then run "$@"; else xvfb-run -a -s "-screen 0 1280x1024x24" bash -c "$(declare -f run); run $*"; fi
