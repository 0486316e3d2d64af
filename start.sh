#!/usr/bin/env bash
# Starts Cotab, Conversotab or CotabReader under Mono (under xvfb-run when there is no DISPLAY).
# ./start.sh Cotab|Conversotab|CotabReader [--language fr]
set -eu
cd "$(dirname "$0")"
case "${1:-}" in
  Cotab) dir=Cotab ;; Conversotab) dir=Conversotab ;; CotabReader) dir=CotabReader ;;
  *) echo "usage: $0 Cotab|Conversotab|CotabReader [args]"; exit 2 ;;
esac
prog=$1; shift
. ./setup.sh
exe=$dir/bin/Debug/net48/$prog.exe
[ -f "$exe" ] || dotnet build $dir/$prog.csproj -nologo -v q -clp:ErrorsOnly
# The program's folder is its working directory: export templates and preferences are there.
cd "$(dirname "$exe")"; exe=$prog.exe
export MONO_IOMAP=all
if [ -z "${DISPLAY:-}" ]; then exec xvfb-run -a mono "$exe" "$@"; fi
exec mono "$exe" "$@"
