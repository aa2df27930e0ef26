#!/bin/sh
# Stand-in for the installer: seeds the registry values that the app reads (the install folder,
# the version and the Windows architecture) under Mono's registry, then starts the app with the
# arguments given, e.g. `sh stubs/install.sh mono src/ConfigApp/bin/Debug/net48/ConfigApp.exe`.
# The install folder is the exe's folder, and it is written only where none is set yet.
reg=${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software
exe=$(eval echo "\${$#}")
mkdir -p "$reg/pgina" "$reg/microsoft/windows/currentversion/uninstall/pgina"
[ -f "$reg/pgina/values.xml" ] || echo "<values><value name=\"\" type=\"string\">$(cd "$(dirname "$exe")" && pwd)</value></values>" > "$reg/pgina/values.xml"
cat > "$reg/microsoft/windows/currentversion/uninstall/pgina/values.xml" <<XML
<values><value name="DisplayVersion" type="string">1.0</value><value name="windowsArchitecture" type="string">$(uname -m)</value></values>
XML
MONO_IOMAP=all exec "$@"
