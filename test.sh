#!/usr/bin/env bash
# Builds everything and runs all tests under Mono (windows need a display: Xvfb).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build FtpManagerLite.sln -v q
xvfb-run -a dotnet test tests/FtpManagerLite.Tests --no-build
