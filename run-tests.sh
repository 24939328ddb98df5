#!/usr/bin/env bash
# Builds, then runs every test under Mono and Xvfb, with HOME and the Mono registry in a fresh temporary folder.
set -euo pipefail
cd "$(dirname "$0")"
bash build.sh
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
home=$(mktemp -d)
trap 'rm -rf "$home"' EXIT
cd tests/bin/Debug/net48
HOME="$home" MONO_REGISTRY_PATH="$home/registry" xvfb-run -a mono "$runner" Tests.dll -noshadow
