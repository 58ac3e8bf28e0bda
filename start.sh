#!/bin/sh
# Builds SrLov and starts it under Mono, with stubs/bin (stand-ins for explorer.exe, rundll32.exe,
# write.exe) first on PATH and CUPS with the cups-pdf printer "PDF" as the card printer, when
# installed. Without a display it starts Xvfb.
set -e
cd "$(dirname "$0")"
dotnet build SrLov.csproj -v q -nologo
sh stubs/cups.sh
if [ -z "$DISPLAY" ]; then
  export DISPLAY=:99
  pgrep -x Xvfb >/dev/null || { Xvfb :99 -screen 0 1024x768x24 >/dev/null 2>&1 & sleep 2; }
fi
LANG="${LANG:-cs_CZ.UTF-8}" PATH="$PWD/stubs/bin:$PATH" MONO_IOMAP=all exec mono bin/SrLov.exe
