#!/usr/bin/env bash
# Builds and starts the program under Mono with its stand-ins (see the README).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build OGSNET.slnx -nologo -v q
cd bin
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then mono OGSNET.exe "$@"; else xvfb-run -a -s "-screen 0 1280x1024x24" mono OGSNET.exe "$@"; fi
