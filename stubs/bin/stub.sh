#!/bin/sh
# Shared body of the stand-ins explorer.exe, rundll32.exe and write.exe (Windows programs that
# Utils starts by name): logs the request and copies the document it names into the output
# folder ($SRLOV_STUB_OUT, default /tmp/srlov-stub), where a run can read it back.
out="${SRLOV_STUB_OUT:-/tmp/srlov-stub}"
mkdir -p "$out"
program="$1"; shift
echo "$program orientation=${SRLOV_ORIENTATION:-} $*" >> "$out/requests.log"
for arg in "$@"; do
  file="${arg%%#*}"
  if [ -f "$file" ]; then cp "$file" "$out/"; fi
  if [ -d "$file" ]; then ls "$file" > "$out/folder.txt"; fi
done
exit 0
