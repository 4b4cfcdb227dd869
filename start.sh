#!/bin/sh
# Starts the updater under Mono with the stand-ins from stubs/ (README.md), after `dotnet build src`.
# FWU_BT_STATE names the stand-in mouse's state file (default: a copy of stubs/mouse.state in the
# output folder); MONO_REGISTRY_PATH the Windows version (default: stubs/registry, Windows 10).
here=$(cd "$(dirname "$0")" && pwd)
out="$here/src/bin/Debug/net48"
export PATH="$here/stubs:$PATH" MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-$here/stubs/registry}"
export FWU_BT_STATE="${FWU_BT_STATE:-$out/mouse.state}"
cd "$out" || exit 1
if [ -n "$DISPLAY" ]; then exec mono AtherisCustomerFWU.exe; else exec xvfb-run -a mono AtherisCustomerFWU.exe; fi
