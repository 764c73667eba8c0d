#!/usr/bin/env bash
# Starts MiveTo on the current X display with its stand-ins: the scanner server (started unless
# it already runs) and the coredll library. Lines typed on standard input are barcode scans.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
"$root/stubs/prepare.sh"
if ! python3 -c 'import socket; socket.create_connection(("localhost", 8733), 1)' 2>/dev/null; then
  python3 "$root/stubs/server/scanner_server.py" > "${TMPDIR:-/tmp}/scanner_server.log" 2>&1 &
  echo "scanner server stand-in started, log in ${TMPDIR:-/tmp}/scanner_server.log"
  sleep 1
fi
FONTCONFIG_FILE="$root/stubs/fonts.conf" MONO_IOMAP=all LD_LIBRARY_PATH="$root/stubs/coredll${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}" exec mono "$root/MiveTo/bin/Debug/net48/MiveTo.exe"
