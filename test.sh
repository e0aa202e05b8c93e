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
xvfb-run -a dotnet test tests/FtpManagerLite.Tests --no-build
