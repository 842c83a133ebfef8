#!/usr/bin/env bash
# Starts, stops and tests the ClientEdgeWeb site: PostgreSQL, then fastcgi-mono-server4 behind nginx, both on 127.0.0.1.
#   ./run.sh start   starts PostgreSQL, builds the site and serves it on http://127.0.0.1:8080/
#   ./run.sh stop    stops the site (PostgreSQL goes on running)
#   ./run.sh test    starts the site, loads the test bonds (tests/bonds.sql), runs the tests and stops the site
set -euo pipefail
cd "$(dirname "$0")"
SITE=$PWD/src/ClientEdgeWeb RUN=$PWD/.run CONF=$PWD/host/nginx.conf
URL=http://127.0.0.1:8080/Admin/IPO/frmBondList.aspx
export PGPASSWORD=clientedge

db() {
    psql -q -h 127.0.0.1 -U clientedge -d clientedge -v ON_ERROR_STOP=1 "$@"
}

start() {
    service postgresql start
    su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname = 'clientedge'\"" | grep -q 1 ||
        su postgres -c "psql -c \"CREATE ROLE clientedge LOGIN PASSWORD 'clientedge'\" && createdb -O clientedge clientedge"
    db -f "$SITE/App_Data/schema.sql"
    dotnet build "$SITE" -nologo -v q
    mkdir -p "$RUN"
    fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:9000 > "$RUN/fastcgi.log" 2>&1 &
    echo $! > "$RUN/fastcgi.pid"
    nginx -p "$RUN" -c "$CONF"
    # the first request compiles the page
    curl -sf -o /dev/null --retry 30 --retry-connrefused --retry-all-errors --retry-delay 1 "$URL"
    echo "The bond list: $URL"
}

stop() {
    if [ -f "$RUN/nginx.pid" ]; then nginx -p "$RUN" -c "$CONF" -s stop || true; fi
    if [ -f "$RUN/fastcgi.pid" ]; then kill "$(cat "$RUN/fastcgi.pid")" || true; rm "$RUN/fastcgi.pid"; fi
}

case "${1:-}" in
    start) start ;;
    stop) stop ;;
    test) trap stop EXIT; start; db -f tests/bonds.sql; dotnet test tests/ClientEdgeWeb.Tests ;;
    *) echo "usage: $0 start|stop|test" >&2; exit 2 ;;
esac
