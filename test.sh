#!/bin/sh
# Builds MyTools, its stand-ins, the example and the tests, then runs the tests under Mono on an
# Xvfb display with two monitors side by side. Exits non-zero when the build or a test fails.
set -e
cd "$(dirname "$0")"
for p in stubs/System.Management/System.Management.csproj example/MyToolsExample.csproj tests/MyTools.Tests/MyTools.Tests.csproj
do
	dotnet build -nologo -v q "$p"
done
mkdir -p stubs/bin
gcc -shared -fPIC -o stubs/bin/libkernel32.so stubs/kernel32.c
xvfb-run -a -s "-screen 0 1280x1024x24 -screen 1 1024x768x24 +xinerama" \
	env MONO_PATH="$PWD/stubs/System.Management/bin/Debug/net48" LD_PRELOAD="$PWD/stubs/bin/libkernel32.so" \
	mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
	tests/MyTools.Tests/bin/Debug/net48/MyTools.Tests.dll
