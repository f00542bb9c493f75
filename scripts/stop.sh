#!/usr/bin/env bash
# Stops what scripts/start.sh started.
cd "$(dirname "$0")/.."
RUN=$PWD/.run
[ -f "$RUN/nginx/nginx.pid" ] && kill "$(cat "$RUN/nginx/nginx.pid")" 2>/dev/null
pkill -f "fastcgi-mono-server4.*tcp:127.0.0.1:9000"
pkill -f "aiosmtpd.*127.0.0.1:25"
[ -S "$RUN/db.sock" ] && mariadb-admin --socket="$RUN/db.sock" -uroot shutdown 2>/dev/null
exit 0
