#!/usr/bin/env bash
# Installs what is missing (Debian's Mono, its FastCGI server and nginx; NuGet packages come with the
# builds), builds and starts the console with its stand-ins, runs all tests, then stops them.
set -euo pipefail
cd "$(dirname "$0")"
missing=""
command -v mcs > /dev/null || missing="$missing mono-complete"
command -v fastcgi-mono-server4 > /dev/null || missing="$missing mono-fastcgi-server4"
command -v nginx > /dev/null || missing="$missing nginx-light"
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing > /dev/null
fi
./start.sh
trap './start.sh stop' EXIT
dotnet test tests/FaxConsole.Tests
