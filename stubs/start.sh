#!/usr/bin/env bash
# Starts the backend replacement on 127.0.0.1:5080, then the console phone against it.
# Usage: stubs/start.sh [--device ID] [--lat LAT --lng LNG] [--data DIR]   (commands on standard input)
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build CyviMex.sln -v q -nologo > /dev/null
dotnet stubs/Server/bin/Debug/net10.0/CyviMex.Server.dll http://127.0.0.1:5080 > /tmp/cyvimex-server.log 2>&1 &
server=$!
trap 'kill $server' EXIT
for i in $(seq 50); do curl -s -o /dev/null http://127.0.0.1:5080/ && break; sleep 0.2; done
dotnet stubs/Device/bin/Debug/net10.0/CyviMex.Device.dll --backend http://127.0.0.1:5080 "$@"
