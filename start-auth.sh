#!/bin/sh
# Builds M4G.Auth and the stand-ins in stubs/, starts the server stand-in on 127.0.0.1:8765, puts the
# sign-in browser stand-in beside M4G.Auth.exe, runs `M4G.Auth.exe en-US 0` under Mono (under
# xvfb-run where there is no display) and stops the stand-in afterwards.
set -e
cd "$(dirname "$0")"
dotnet build M4G.slnx -v q -nologo
cp stubs/M4G.Browser/bin/Debug/net48/M4G.Browser.exe M4G.Auth/bin/Debug/net48/
mono stubs/M4G.StubServer/bin/Debug/net48/M4G.StubServer.exe &
server=$!
trap 'kill $server' EXIT
sleep 1
echo "Type the account's e-mail address, as into the sign-in page:"
run=""
[ -n "$DISPLAY" ] || run="xvfb-run -a"
MONO_IOMAP=all $run mono M4G.Auth/bin/Debug/net48/M4G.Auth.exe en-US 0
