#!/usr/bin/env bash
# Builds and runs the tests under Mono (with Xvfb where no display is set); ends with "N passed, N failed".
# The program's tests (tests/Program) run once the program compiles: WITH_PROGRAM=false leaves them out.
set -o pipefail
cd "$(dirname "$0")/.."
with=${WITH_PROGRAM:-true}
dotnet build tests/Selnodor.Tests.csproj -nologo -v q -p:WithProgram=$with || exit 1
out=tests/bin/Debug/net48
# the runner sits beside the tests, so that Application.StartupPath is the folder with the program's Resources
cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/* "$out/"
runner=$out/xunit.console.exe
# Mono's file dialog opens on the desktop folder, and with a message box when that folder is missing
export XDG_DESKTOP_DIR=${XDG_DESKTOP_DIR:-$PWD/$out/desktop}; mkdir -p "$XDG_DESKTOP_DIR"
x=(); [ -z "$DISPLAY" ] && x=(xvfb-run -a -s "-screen 0 1280x1024x24")
# a test stuck on a window nobody answers ends the run, reported as failed, instead of stalling it
MONO_IOMAP=all timeout 1200 "${x[@]}" mono "$runner" "$out/Selnodor.Tests.dll" -parallel none -noappdomain | tee "$out/tests.log"
rc=${PIPESTATUS[0]}
sum=$(grep -E "Total: [0-9]+" "$out/tests.log" | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$sum"); err=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$sum")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$sum"); skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$sum")
[ -n "$sum" ] || { echo "0 passed, 1 failed"; exit 1; }
echo "$((total - failed - err - skipped)) passed, $((failed + err)) failed"
exit $rc
