#!/usr/bin/env bash
# Installs what is missing, builds, and serves the application on http://127.0.0.1:8080/
# (MariaDB on 127.0.0.1:3307, FastCGI on 127.0.0.1:9000, mail server on 127.0.0.1:25).
# --fresh drops the database and loads db/schema.sql and db/seed.sql again.
set -euo pipefail
cd "$(dirname "$0")/.."
ROOT=$PWD RUN=$PWD/.run
mkdir -p "$RUN"

need=""
for p in mono-complete mono-fastcgi-server4 nginx-light mariadb-server libmono-system-web-mvc3.0-cil python3-aiosmtpd; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q $need
fi
# Mono knows no Windows time-zone ids; the pages ask for "India Standard Time".
[ -e "/usr/share/zoneinfo/India Standard Time" ] || ln -sf /usr/share/zoneinfo/Asia/Kolkata "/usr/share/zoneinfo/India Standard Time"

dotnet build src/sybevan.csproj -nologo -v q

# Database: a private MariaDB whose data lives in .run/db.
if [ ! -S "$RUN/db.sock" ] || ! mariadb-admin --socket="$RUN/db.sock" ping >/dev/null 2>&1; then
  if [ ! -d "$RUN/db/mysql" ]; then
    mariadb-install-db --user=root --datadir="$RUN/db" >"$RUN/db-install.log" 2>&1
  fi
  mariadbd --user=root --datadir="$RUN/db" --socket="$RUN/db.sock" --port=3307 --bind-address=127.0.0.1 \
    --pid-file="$RUN/db.pid" --log-error="$RUN/db.log" >/dev/null 2>&1 &
  for i in $(seq 60); do mariadb-admin --socket="$RUN/db.sock" ping >/dev/null 2>&1 && break; sleep 1; done
fi
sql() { mariadb --socket="$RUN/db.sock" -uroot "$@"; }
if [ "${1:-}" = "--fresh" ]; then sql -e "DROP DATABASE IF EXISTS sybevan"; fi
if ! sql -e "USE sybevan" 2>/dev/null; then
  sql -e "CREATE DATABASE sybevan CHARACTER SET utf8mb4; CREATE USER IF NOT EXISTS 'sybevan'@'127.0.0.1' IDENTIFIED BY 'sybevan'; GRANT ALL ON sybevan.* TO 'sybevan'@'127.0.0.1'"
  sql sybevan < db/schema.sql
  sql sybevan < db/seed.sql
fi

# Mail server for the password reminder: each mail lands in .run/mail (a maildir).
if ! pgrep -f "aiosmtpd.*127.0.0.1:25" >/dev/null; then
  /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:25 -c aiosmtpd.handlers.Mailbox "$RUN/mail" >"$RUN/smtp.log" 2>&1 &
fi

# Web host: fastcgi-mono-server4 serving src/ behind a private nginx.
mkdir -p "$RUN/nginx" src/uploadfile src/log
if ! pgrep -f "fastcgi-mono-server4.*tcp:127.0.0.1:9000" >/dev/null; then
  (cd "$RUN" && MONO_IOMAP=all setsid fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 >"$RUN/fastcgi.log" 2>&1 &)
fi
cat > "$RUN/nginx/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx/nginx.pid;
error_log $RUN/nginx/error.log;
events {}
http {
  access_log $RUN/nginx/access.log;
  client_body_temp_path $RUN/nginx/body;
  fastcgi_temp_path $RUN/nginx/fastcgi;
  proxy_temp_path $RUN/nginx/proxy;
  uwsgi_temp_path $RUN/nginx/uwsgi;
  scgi_temp_path $RUN/nginx/scgi;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:8080;
    root $ROOT/src;
    index default.aspx;
    location / {
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
if [ ! -f "$RUN/nginx/nginx.pid" ] || ! kill -0 "$(cat "$RUN/nginx/nginx.pid")" 2>/dev/null; then
  nginx -c "$RUN/nginx/nginx.conf" >/dev/null 2>&1 &
fi
for i in $(seq 120); do
  code=$(curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:8080/Account/Login.aspx || true)
  [ "$code" = 200 ] && { echo "serving on http://127.0.0.1:8080/"; exit 0; }
  sleep 1
done
echo "the site did not answer; see $RUN/fastcgi.log" >&2; exit 1
