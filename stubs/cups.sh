#!/bin/sh
# Starts CUPS with the cups-pdf printer "PDF" as the default printer (the card printer's
# stand-in; its pages land as PDF files in ~/PDF), when CUPS is installed.
command -v cupsd >/dev/null 2>&1 || exit 0
pgrep -x cupsd >/dev/null || cupsd
for i in 1 2 3 4 5 6 7 8 9 10; do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
lpadmin -d PDF
