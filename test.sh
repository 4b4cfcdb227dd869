#!/bin/sh
# Builds the program, the stand-ins and the tests, then runs the tests under Mono (in Xvfb when
# no display is set). Fails when a test fails.
set -e
cd "$(dirname "$0")"
dotnet build tests/AtherisCustomerFWU.Tests
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
cd tests/AtherisCustomerFWU.Tests/bin/Debug/net48
[ -n "$DISPLAY" ] || set -- xvfb-run -a
status=0
"$@" mono "$runner" AtherisCustomerFWU.Tests.dll -noshadow > test-output.txt 2>&1 || status=$?
cat test-output.txt
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' test-output.txt |
    awk '{ printf "%d passed, %d failed, %d skipped\n", $1 - $2 - $3 - $4, $2 + $3, $4 }'
exit $status
