#!/usr/bin/env bash
# Starts the stand-in sites, points the program's proxy setting at them and starts the program
# under Mono (under xvfb-run when there is no display). Arguments go to the program.
set -e
cd "$(dirname "$0")/.."
PORT=${STUB_PORT:-8777}
python3 stubs/server.py --port "$PORT" &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
python3 stubs/registry.py CurrentUser software/telvitor UseProxy=1 UseSystemDefaultProxy=0 ProxyAddress=127.0.0.1 ProxyPort="$PORT"
for i in $(seq 1 120); do (echo > /dev/tcp/127.0.0.1/$PORT) 2>/dev/null && break; sleep 0.5; done
export MONO_IOMAP=all
if [ -n "$DISPLAY" ]; then
  mono bin/Debug/net48/Telvitor.exe "$@"
else
  xvfb-run -a mono bin/Debug/net48/Telvitor.exe "$@"
fi
