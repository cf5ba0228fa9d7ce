#!/usr/bin/env bash
# Builds the site and the tests, then runs every test under Mono. Extra arguments go to
# xunit.console (e.g. -class DataManageTests).
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build tests/Backend.Tests.csproj -v q -nologo
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net452/xunit.console.exe tests/bin/Backend.Tests.dll -parallel none "$@"
