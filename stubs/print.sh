#!/bin/bash
# Stand-in for the Black Ice printer driver's part, which these machines lack: for a PDF it has
# "printed", it writes the group file naming the PDF and starts PrintAttachNet as the driver does.
# Usage: stubs/print.sh some.pdf   (after the README's build)
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
folder=$(mktemp -d)
pdf="$folder/$(basename "$1")"
cp "$1" "$pdf"
printf '[Page 1]\r\nFileName=%s\r\n' "$pdf" > "$folder/group.ini"
pages=$(grep -ao '/Type */Page\b' "$pdf" | wc -l)
LD_PRELOAD="$root/stubs/libkernel32.so" exec mono "$root/src/PrintAttachNet/bin/Debug/net48/PrintAttachNet.exe" \
    "$(basename "$1" .pdf)" "$folder/group.ini" "Black Ice PDF" "$pages" "$$"
