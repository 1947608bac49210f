#!/usr/bin/env bash
# STAND-IN for the receipt (thermal) and A4 printers, devices that are not here: starts CUPS if it
# is not running and makes "PDF" (cups-pdf, the name XPay.ini gives both printers) the default
# printer. Each print job becomes a PDF file in $HOME/PDF.
set -e
running() { lpstat -r 2>/dev/null | grep -q "scheduler is running"; }
if ! running; then
  cupsd
  for i in $(seq 1 50); do running && break; sleep 0.2; done
fi
if ! lpstat -p PDF >/dev/null 2>&1; then
  lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
fi
lpadmin -d PDF
