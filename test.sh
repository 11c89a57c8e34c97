#!/bin/sh
# Builds MyTools and its tests, then runs the tests under Mono on an
# Xvfb display with two monitors side by side. Exits non-zero when the build or a test fails.
set -e
cd "$(dirname "$0")"
dotnet build -nologo -v q tests/MyTools.Tests/MyTools.Tests.csproj
xvfb-run -a -s "-screen 0 1280x1024x24 -screen 1 1024x768x24 +xinerama" \
	mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
	tests/MyTools.Tests/bin/Debug/net48/MyTools.Tests.dll
