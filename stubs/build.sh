#!/bin/sh
# Builds the native stand-ins in stubs/ into the folder $1 (the app's output folder): the kernel32
# replacement, pGinaCrypt.dll, the installed pGinaKey.dll and a second key in otherkey/, for
# trying Load Key. A key that is already there is kept.
set -e
out=$1
src=$(dirname "$0")
gcc -shared -fPIC -o "$out/libkernel32.so" "$src/kernel32.c" -ldl
gcc -shared -fPIC -o "$out/pGinaCrypt.dll" "$src/pGinaCrypt.c" -ldl
mkdir -p "$out/otherkey"
for key in "$out/pGinaKey.dll" "$out/otherkey/pGinaKey.dll"; do
    [ -f "$key" ] || gcc -shared -fPIC -o "$key" "$src/pGinaKey.c" \
        -DKEY="\"$(od -An -N16 -tx1 /dev/urandom | tr -d ' \n')\""
done
