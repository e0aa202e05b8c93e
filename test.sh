#!/usr/bin/env bash
# Builds everything and runs all tests under Mono (windows need a display: Xvfb), with the loopback FTP, FTPS and
# SFTP servers of tests/servers/servers.sh running meanwhile.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build FtpManagerLite.sln -v q
. tests/servers/servers.sh
trap stop EXIT
start
log=$(mktemp)
status=0
xvfb-run -a dotnet test tests/FtpManagerLite.Tests --no-build 2>&1 | tee "$log" || status=$?
# The plain closing line: "N passed, N failed".
sed -nE 's/.*Failed: +([0-9]+), Passed: +([0-9]+).*/\2 passed, \1 failed/p' "$log" | tail -1
rm -f "$log"
exit $status
