#!/usr/bin/env bash
# Builds and starts the program under Mono with its stand-ins (see the README): the IE stand-in
# (MONO_BROWSER_ENGINE=webkit) and the sites server with the accounts of stubs/SitesServer/accounts.txt.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build OGSNET.slnx -nologo -v q
export MONO_IOMAP=all MONO_BROWSER_ENGINE=webkit
port=${SITES_PORT:-8089}
export OGSNET_SITES=http://localhost:$port/
mono bin/sites/SitesServer.exe "$port" stubs/SitesServer/accounts.txt bin/sites/sites.log &
trap "kill $! 2>/dev/null" EXIT
until (exec 3<>"/dev/tcp/localhost/$port") 2>/dev/null; do sleep 0.2; done
cd bin
if [ -n "${DISPLAY:-}" ]; then mono OGSNET.exe "$@"; else xvfb-run -a -s "-screen 0 1280x1024x24" mono OGSNET.exe "$@"; fi
