#!/usr/bin/env bash
# Installs what the programs and tests need when it is missing (Debian, as root): Mono, libgdiplus, Xvfb,
# the SPSS file library (libreadstat, behind stubs/SPSSIO) and a CUPS queue "PDF" printing to ~/PDF.
# Sourced by test.sh and start.sh.
need=""
command -v mono >/dev/null || need="$need mono-complete"
[ -e /usr/lib/libgdiplus.so ] || ls /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || need="$need libgdiplus"
command -v xvfb-run >/dev/null || need="$need xvfb"
command -v xauth >/dev/null || need="$need xauth"
ls /usr/lib/*/libreadstat.so.1 >/dev/null 2>&1 || need="$need libreadstat1"
command -v cupsd >/dev/null || need="$need cups"
[ -e /usr/lib/cups/backend/cups-pdf ] || need="$need printer-driver-cups-pdf"
if [ -n "$need" ]; then
  { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null; } || { echo "install failed:$need"; return 1; }
fi
# The printer stand-in: a CUPS-PDF queue, added when no printer is listed.
lpstat -r 2>/dev/null | grep -q 'is running' || { cupsd; sleep 2; }
if ! lpstat -p 2>/dev/null | grep -q printer; then
  lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd && lpadmin -d PDF
fi
return 0
