#!/usr/bin/env bash
# Makes this machine ready to run MiveTo with its stand-ins: installs Mono, Xvfb and the fonts
# where they are missing, builds the solution and the coredll stand-in, and has Mono trust the
# scanner server stand-in's certificate.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v xauth >/dev/null \
   || [ ! -d /usr/share/fonts/truetype/liberation ]; then
  sudo=""; [ "$(id -u)" = 0 ] || sudo=sudo
  $sudo apt-get update -q
  DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -q mono-complete xvfb xauth fonts-liberation
fi
dotnet build "$root/MiveTo.slnx" -nologo -v q -clp:"NoSummary;ErrorsOnly"
"$root/stubs/coredll/build.sh"
# The certificate is tracked, so every checkout has the same one. Where an older checkout synced
# another certificate for localhost, the first run removes it and only the second adds this one.
for run in 1 2; do cert-sync --user --quiet "$root/stubs/server/cert.pem"; done
