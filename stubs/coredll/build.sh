#!/bin/sh
# Builds libcoredll.so (and the libCoreDLL.so link) next to this script.
set -e
dir=$(cd "$(dirname "$0")" && pwd)
gcc -shared -fPIC -O2 -Wall -o "$dir/libcoredll.so" "$dir/coredll.c"
ln -sf libcoredll.so "$dir/libCoreDLL.so"
