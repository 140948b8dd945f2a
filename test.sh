#!/usr/bin/env bash
# Builds everything and runs the tests under Mono inside a virtual X display.
set -u
cd "$(dirname "$0")"
dotnet build LibraryMigrator.sln -c Release || exit 1
export MONO_IOMAP=all
out=$(mktemp)
xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/LibraryMigrator.Tests/bin/Release/net48/LibraryMigrator.Tests.dll -noshadow -parallel none | tee "$out"
status=${PIPESTATUS[0]}
# The plain closing line: "N passed, N failed".
awk '/Total:/ { gsub(",", ""); t=$3; e=$5; f=$7; s=$9; print "tests: " t-e-f-s " passed, " e+f " failed, " s " skipped" }' "$out"
rm -f "$out"
exit $status
