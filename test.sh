#!/usr/bin/env bash
# Starts the site with start.sh (which installs the missing Debian packages and builds it),
# builds the tests, runs them against the site and stops it.
set -e
cd "$(dirname "$0")"
./start.sh > site.log 2>&1 &
site=$!
trap 'kill $site 2>/dev/null; wait $site 2>/dev/null' EXIT
# the first start may install packages and build the site
for i in $(seq 900); do
  (exec 3<>/dev/tcp/127.0.0.1/8080) 2>/dev/null && break
  kill -0 $site 2>/dev/null || { cat site.log; exit 1; }
  sleep 1
done
dotnet build tests/Titan.Tests/Titan.Tests.csproj
packages=$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/Titan.Tests/bin/Debug/net48/Titan.Tests.dll
