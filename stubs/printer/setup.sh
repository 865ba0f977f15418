#!/usr/bin/env bash
# Stand-in printer (the printer is a device): a CUPS queue "Selnodor_PDF" of Debian's printer-driver-cups-pdf, made the
# default printer. What the program prints lands as a PDF file in $HOME/PDF (for root: /root/PDF).
set -e
export DEBIAN_FRONTEND=noninteractive
dpkg -s cups printer-driver-cups-pdf >/dev/null 2>&1 || { apt-get update -qq; apt-get install -y -qq cups printer-driver-cups-pdf >/dev/null; }
lpstat -r >/dev/null 2>&1 || service cups start >/dev/null 2>&1 || /usr/sbin/cupsd
for i in 1 2 3 4 5; do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
lpadmin -p Selnodor_PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd -o PageSize=A4
lpadmin -d Selnodor_PDF
