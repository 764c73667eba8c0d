#!/usr/bin/env bash
# Makes this machine ready to run MiveTo with its stand-ins: installs Mono, Xvfb and the fonts
# where they are missing, builds the solution and the coredll stand-in, and makes the scanner
# server stand-in's certificate once and has Mono trust it.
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
server="$root/stubs/server"
if [ ! -f "$server/cert.pem" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -keyout "$server/key.pem" -out "$server/cert.pem" -days 3650 \
    -subj "/CN=localhost" -addext "subjectAltName=DNS:localhost,IP:127.0.0.1" 2>/dev/null
  cert-sync --user --quiet "$server/cert.pem"
fi
