#!/bin/sh
# Builds the program, makes the demo storage with the capture-service stand-in when there is
# none (build/storage, beside the program's folder build/bin), and starts the program under Mono.
# The arguments are the program's own: OEM rank, database path under the parent folder, panel
# style, device id, language (0 Chinese, 1 English).
set -e
cd "$(dirname "$0")"
PKGS="mono-devel libmono-system-windows-forms4.0-cil libmono-sqlite4.0-cil fonts-wqy-zenhei"
dpkg -s $PKGS >/dev/null 2>&1 || { apt-get update && apt-get install -y $PKGS; }
dotnet build src -nologo -v q
[ -f build/storage/Data/data.db ] || python3 stubs/capture-service/capture_service.py stubs/capture-service/demo.json build/storage
cd build/bin
MONO_IOMAP=all exec mono ThermoMaster.exe "$@"
