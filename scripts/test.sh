#!/usr/bin/env bash
# Builds and starts the application on a fresh database, runs the tests against it, stops it.
set -uo pipefail
cd "$(dirname "$0")/.."
bash scripts/start.sh --fresh || { bash scripts/stop.sh; exit 1; }
export MAIL_DIR=$PWD/.run/mail
dotnet test tests -nologo 2>&1 | tee .run/test.log
status=${PIPESTATUS[0]}
bash scripts/stop.sh
passed=$(grep -oE 'Passed: +[0-9]+' .run/test.log | tail -1 | grep -oE '[0-9]+')
failed=$(grep -oE 'Failed: +[0-9]+' .run/test.log | tail -1 | grep -oE '[0-9]+')
echo "${passed:-0} passed, ${failed:-0} failed"
[ "$status" -eq 0 ] && [ "${passed:-0}" -gt 0 ]
