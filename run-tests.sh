#!/bin/sh
# Installs what a new machine lacks (Mono, Windows Forms, Mono.Data.Sqlite, Xvfb, a CJK font,
# the window tools that the start test uses), builds the program and its tests and runs every
# test under Xvfb. Arguments are passed to the xunit console runner (for example -class NAME).
set -e
cd "$(dirname "$0")"
PKGS="mono-devel libmono-system-windows-forms4.0-cil libmono-sqlite4.0-cil xvfb xauth xdotool fonts-wqy-zenhei"
dpkg -s $PKGS >/dev/null 2>&1 || { apt-get update && apt-get install -y $PKGS; }
dotnet build tests/ThermoMaster.Tests -nologo -v q
OUT=tests/ThermoMaster.Tests/bin/Debug/net48
# The runner sits beside the tests, so that Application.StartupPath is the tests' folder.
cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.* "$OUT"/
MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24" mono "$OUT"/xunit.console.exe "$OUT"/ThermoMaster.Tests.dll "$@"
