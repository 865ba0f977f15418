#!/usr/bin/env bash
# Stand-in printer (the printer is a device): a CUPS queue "Selnodor_PDF" of Debian's printer-driver-cups-pdf, made the
# default printer. What the program prints lands as a PDF file in $HOME/PDF (for root: /root/PDF).
set -e
export DEBIAN_FRONTEND=noninteractive
dpkg -s cups printer-driver-cups-pdf >/dev/null 2>&1 || { apt-get update -qq; apt-get install -y -qq cups printer-driver-cups-pdf >/dev/null; }
# lpstat -r exits 0 also when it says "scheduler is not running"
running() { lpstat -r 2>/dev/null | grep -q '^scheduler is running'; }
running || service cups start >/dev/null 2>&1 || true
running || /usr/sbin/cupsd
for i in $(seq 10); do running && break; sleep 1; done
# A4 given to the hundredth of a point: Mono rounds 595 x 842 pt down to 826 x 1169 and no longer knows it as A4
ppd=/tmp/Selnodor_PDF.ppd
sed -e 's|^\*PaperDimension A4/A4: "595 842"|*PaperDimension A4/A4: "595.44 841.68"|' /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd > $ppd
lpadmin -p Selnodor_PDF -E -v cups-pdf:/ -P $ppd -o PageSize=A4
lpadmin -d Selnodor_PDF
