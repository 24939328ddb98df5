#!/usr/bin/env bash
# Builds and starts the program, under Xvfb when no display is set.
set -euo pipefail
cd "$(dirname "$0")"
bash build.sh >/dev/null
program=Start/bin/Debug/net48/BriteNia8.exe
if [ -n "${DISPLAY:-}" ]; then
    exec mono "$program"
else
    exec xvfb-run -a mono "$program"
fi
