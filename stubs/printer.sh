#!/bin/sh
# Printer stand-in: the shop's printer is a device, so this starts CUPS with a cups-pdf queue
# "PDF" as the default printer. Every page DskMain prints lands as a PDF file in
# /var/spool/cups-pdf/ANONYMOUS (or ~/PDF for a named user). Needs root, cups and
# printer-driver-cups-pdf.
pgrep -x cupsd >/dev/null || /usr/sbin/cupsd
i=0
while ! lpstat -r >/dev/null 2>&1 && [ $i -lt 20 ]; do sleep 0.5; i=$((i+1)); done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_noopt.ppd
lpadmin -d PDF
# Each job gets its own file, named after its job id and title.
grep -q "^Label 1" /etc/cups/cups-pdf.conf || echo "Label 1" >> /etc/cups/cups-pdf.conf
