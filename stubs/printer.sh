#!/bin/sh
# Stand-in for the printer: CUPS with Debian's PDF printer (PDFs land in ~/PDF or
# /var/spool/cups-pdf), installed when missing, started and made the default printer.
set -e
command -v cupsd >/dev/null && [ -d /usr/share/ppd/cups-pdf ] || {
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq cups printer-driver-cups-pdf >/dev/null
}
running() { lpstat -r 2>/dev/null | grep -q "is running"; }
running || cupsd
for i in $(seq 30); do running && break; sleep 1; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
