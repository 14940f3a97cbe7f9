#!/usr/bin/env bash
# Starts the server stand-in on 127.0.0.1, then the host program fed with an input file (default: example/input.txt).
# Usage: [SEED=n] bash example/play.sh [input file] [PlayerPrefs file]
set -eu
cd "$(dirname "$0")/.."
input=${1:-example/input.txt}
prefs=${2:-$(mktemp -d)/player.prefs}
port=${PORT:-47110}
node stubs/server/server.js "$port" > /tmp/fishing-server.log 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
until grep -q listening /tmp/fishing-server.log; do sleep 0.1; done
dotnet run --project example/Host.csproj -- --server "http://127.0.0.1:$port" --prefs "$prefs" ${SEED:+--seed "$SEED"} < "$input"
