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
# Czech dates and numbers: cs_CZ.UTF-8 where it is generated, else built once by localedef
# (package locales) into obj/locale, not beside SrLov.exe where every folder is a trial;
# plain UTF-8 files (C.UTF-8) where neither is possible.
if locale -a 2>/dev/null | grep -qi "^cs_CZ.utf8"; then export LANG=cs_CZ.UTF-8
elif [ -f obj/locale/cs_CZ.UTF-8/LC_CTYPE ] || { command -v localedef >/dev/null && mkdir -p obj/locale &&
    localedef -i cs_CZ -f UTF-8 obj/locale/cs_CZ.UTF-8 2>/dev/null; }; then
  export LOCPATH="$PWD/obj/locale" LANG=cs_CZ.UTF-8
else export LANG=C.UTF-8; fi
PATH="$PWD/stubs/bin:$PATH" MONO_IOMAP=all exec mono bin/SrLov.exe
