#!/usr/bin/env bash
# Installs the Debian packages that are missing, builds the site and its tests,
# starts the site as start.sh does, runs the tests against it and stops it.
set -e
cd "$(dirname "$0")"
missing=""
command -v mcs >/dev/null || missing="$missing mono-complete"
command -v fastcgi-mono-server4 >/dev/null || missing="$missing mono-fastcgi-server4"
command -v nginx >/dev/null || missing="$missing nginx"
if [ -n "$missing" ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi
dotnet build Titan.WebUI.csproj
dotnet build tests/Titan.Tests/Titan.Tests.csproj
./start.sh > site.log 2>&1 &
site=$!
trap 'kill $site 2>/dev/null; wait $site 2>/dev/null' EXIT
for i in $(seq 60); do
  (exec 3<>/dev/tcp/127.0.0.1/8080) 2>/dev/null && break
  sleep 1
done
packages=$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/Titan.Tests/bin/Debug/net48/Titan.Tests.dll
