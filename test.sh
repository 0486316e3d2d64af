#!/usr/bin/env bash
# Installs what is missing, builds Sytaria.sln and runs the tests under Mono.
# Ends with one line "N passed, N failed"; exits non-zero on any failure.
set -u
cd "$(dirname "$0")"
. ./setup.sh || { echo "0 passed, 1 failed"; exit 1; }
if ! dotnet build Sytaria.sln -nologo -v q -clp:ErrorsOnly; then
  echo "build failed"; echo "0 passed, 1 failed"; exit 1
fi
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
export MONO_IOMAP=all
xvfb-run -a mono "$runner" tests/Sytaria.Tests/bin/Debug/net48/Sytaria.Tests.dll -noshadow -noappdomain -parallel none -nologo > /tmp/sytaria-tests.log 2>&1
rc=$?
cat /tmp/sytaria-tests.log
total=$(grep -oE 'Total: [0-9]+' /tmp/sytaria-tests.log | tail -1 | grep -oE '[0-9]+')
failed=$(grep -oE 'Failed: [0-9]+' /tmp/sytaria-tests.log | tail -1 | grep -oE '[0-9]+')
errors=$(grep -oE 'Errors: [0-9]+' /tmp/sytaria-tests.log | tail -1 | grep -oE '[0-9]+')
skipped=$(grep -oE 'Skipped: [0-9]+' /tmp/sytaria-tests.log | tail -1 | grep -oE '[0-9]+')
total=${total:-0}; failed=$(( ${failed:-0} + ${errors:-0} )); skipped=${skipped:-0}
[ "$rc" -ne 0 ] && [ "$failed" -eq 0 ] && failed=1
passed=$(( total - failed - skipped )); [ "$passed" -lt 0 ] && passed=0
echo "$passed passed, $failed failed"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ]
