#!/bin/bash
# Stand-in wiring: runs the command given under Xvfb, with the control unit's stand-in
# (ControlUnit.cs) joined by socat to the pseudo-terminal /dev/ttyUSB0, where the port scan of
# LORSATO.ASCAT10_connect finds it. Stops the stand-in after.
set -e
cd "$(dirname "$0")/.."
dotnet build stubs/ControlUnit.csproj -o stubs/bin/unit -nologo -v q -clp:NoSummary
# Mono 6.8's SerialPort.Open fails on a pseudo-terminal ("Inappropriate ioctl for device"): its
# set_signal takes only EINVAL for "no modem lines", and newer kernels answer ENOTTY. This config
# maps set_signal to libc's isatty, which succeeds on a terminal. It must come before the other
# MonoPosixHelper map, which would hide it.
export MONO_CONFIG=$(mktemp)
sed 's|^\(\s*\)\(<dllmap dll="MonoPosixHelper"\)|\1<dllmap dll="MonoPosixHelper"><dllentry dll="libc.so.6" name="set_signal" target="isatty"/></dllmap>\n\1\2|' \
    /etc/mono/config > "$MONO_CONFIG"
socat pty,raw,echo=0,link=/dev/ttyUSB0 EXEC:"mono stubs/bin/unit/ControlUnit.exe" &
trap "kill $!; rm -f $MONO_CONFIG" EXIT
while [ ! -e /dev/ttyUSB0 ]; do sleep 0.1; done
xvfb-run -a "$@"
