#!/usr/bin/env bash
# Installs what the build and the run need and is missing (Debian's Mono, Xvfb, xauth, gcc and libc headers;
# the .NET SDK comes with the machine), then builds the whole solution, native stand-ins included.
set -euo pipefail
cd "$(dirname "$0")"
missing=""
for package in mono-complete xvfb xauth gcc libc6-dev; do
    dpkg -s "$package" >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi
dotnet build BriteNia.slnx --nologo -v quiet
