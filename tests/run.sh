#!/usr/bin/env bash
# The test command: makes this machine ready (stubs/prepare.sh: packages, build, certificate),
# starts a fresh scanner server stand-in on a free port, and runs the tests under Xvfb.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
"$root/stubs/prepare.sh"
export MIVETO_TEST_PORT=$(python3 -c 'import socket; s = socket.socket(); s.bind(("localhost", 0)); print(s.getsockname()[1])')
python3 "$root/stubs/server/scanner_server.py" --port "$MIVETO_TEST_PORT" > "$root/tests/server.log" 2>&1 &
server=$!
export TMPDIR=$(mktemp -d)
trap 'kill $server; rm -rf "$TMPDIR"' EXIT
until python3 -c "import socket; socket.create_connection(('localhost', $MIVETO_TEST_PORT), 1)" 2>/dev/null; do sleep 0.2; done
MONO_IOMAP=all LD_LIBRARY_PATH="$root/stubs/coredll${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}" \
  xvfb-run -a dotnet test "$root/tests/MiveTo.Tests" --no-build -nologo "$@"
