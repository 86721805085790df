#!/usr/bin/env bash
# Builds every part into out/OBS, records the install root and runs the xunit tests under Mono.
# Prints "N passed, N failed" from the runner's summary; exits non-zero when a test fails.
set -uo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all MONO_MESSAGING_PROVIDER=rabbitmq
dotnet build OBS.slnx -nologo -v q -clp:ErrorsOnly || exit 1
bash scripts/install.sh >/dev/null
RUNNER=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
LOG=$(mktemp)
timeout 1800 xvfb-run -a mono "$RUNNER" out/tests/OBS.Tests.dll -parallel none -noshadow "$@" 2>&1 | tee "$LOG"
SUMMARY=$(grep -E "^=== TEST EXECUTION SUMMARY|Total: [0-9]+" "$LOG" | tail -1)
TOTAL=$(echo "$SUMMARY" | sed -nE 's/.*Total: ([0-9]+).*/\1/p')
FAILED=$(echo "$SUMMARY" | sed -nE 's/.*Failed: ([0-9]+).*/\1/p')
SKIPPED=$(echo "$SUMMARY" | sed -nE 's/.*Skipped: ([0-9]+).*/\1/p')
rm -f "$LOG"
if [ -z "$TOTAL" ]; then echo "0 passed, 1 failed"; exit 1; fi
echo "$((TOTAL - FAILED - SKIPPED)) passed, $FAILED failed"
[ "$FAILED" = "0" ]
