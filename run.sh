#!/usr/bin/env bash
# The suite's one script.
#   ./run.sh test         install what a clean machine lacks, build the solution, run every test
#   ./run.sh build        build the solution only
#   ./run.sh start NAME   start a program, service or example (names in README.md)
#   ./run.sh stop db      stop the MariaDB that ./run.sh start db left running
#   ./run.sh stop service stop the data service that ./run.sh start service left running
#   ./run.sh stop web     stop the web print site that ./run.sh start web left running
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
export MONO_IOMAP=all DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1 DOTNET_SKIP_FIRST_TIME_EXPERIENCE=1
SOLUTION=Suite.slnx
CONFIG=Release
APT_PACKAGES="mono-complete xvfb xauth mariadb-server mono-fastcgi-server4 nginx ghostscript curl"

SUDO=""
[ "$(id -u)" = 0 ] || SUDO=sudo

# The SQL Server stand-in (stubs/SqlServer): a private MariaDB in SQL Server mode, on this machine only,
# data in .db/ (git-ignored). Port and account come from MARIADB_PORT / MARIADB_USER / MARIADB_PASSWORD
# (defaults: 3306 when free, else the next free port; btsystem/btsystem); the stand-in reads the same
# variables. db_start exports them for what runs after it.
DB_DIR="$ROOT/.db"
DB_SOCK="$DB_DIR/mariadb.sock"
export MARIADB_HOST=${MARIADB_HOST:-127.0.0.1} MARIADB_USER=${MARIADB_USER:-btsystem} MARIADB_PASSWORD=${MARIADB_PASSWORD:-btsystem}
DB_STARTED=""

port_free() { ! (exec 3<>"/dev/tcp/$MARIADB_HOST/$1") 2>/dev/null; }

db_client() { mariadb --no-defaults --socket="$DB_SOCK" -u "$(id -un)" "$@"; }

db_start() {
  local sbin=/usr/sbin port i
  if [ -S "$DB_SOCK" ] && db_client -e "SELECT 1" >/dev/null 2>&1; then
    export MARIADB_PORT=$(cat "$DB_DIR/port"); return 0
  fi
  port=${MARIADB_PORT:-3306}
  if [ -z "${MARIADB_PORT:-}" ]; then
    while ! port_free "$port"; do port=$((port + 1)); done
  fi
  mkdir -p "$DB_DIR"
  if [ ! -d "$DB_DIR/data/mysql" ]; then
    "$sbin/mariadb-install-db" --no-defaults --datadir="$DB_DIR/data" --user="$(id -un)" \
      --auth-root-authentication-method=socket >"$DB_DIR/install.log" 2>&1 \
      || mariadb-install-db --no-defaults --datadir="$DB_DIR/data" --user="$(id -un)" >"$DB_DIR/install.log" 2>&1
  fi
  "$sbin/mariadbd" --no-defaults --datadir="$DB_DIR/data" --socket="$DB_SOCK" --pid-file="$DB_DIR/mariadb.pid" \
    --port="$port" --bind-address="$MARIADB_HOST" --sql-mode=MSSQL --user="$(id -un)" \
    --log-error="$DB_DIR/mariadb.log" >/dev/null 2>&1 &
  for i in $(seq 1 60); do
    db_client -e "SELECT 1" >/dev/null 2>&1 && break
    sleep 0.5
  done
  db_client -e "CREATE USER IF NOT EXISTS '$MARIADB_USER'@'localhost' IDENTIFIED BY '$MARIADB_PASSWORD';
    CREATE USER IF NOT EXISTS '$MARIADB_USER'@'127.0.0.1' IDENTIFIED BY '$MARIADB_PASSWORD';
    GRANT ALL PRIVILEGES ON *.* TO '$MARIADB_USER'@'localhost';
    GRANT ALL PRIVILEGES ON *.* TO '$MARIADB_USER'@'127.0.0.1';" \
    || { echo "MariaDB did not start; see $DB_DIR/mariadb.log" >&2; return 1; }
  echo "$port" >"$DB_DIR/port"
  export MARIADB_PORT=$port
  DB_STARTED=1
  echo "MariaDB (SQL Server stand-in) on $MARIADB_HOST:$port, account $MARIADB_USER"
}

db_stop() { # stops the server only if db_start started it
  [ -n "$DB_STARTED" ] || return 0
  mariadb-admin --no-defaults --socket="$DB_SOCK" -u "$(id -un)" shutdown >/dev/null 2>&1 \
    || kill "$(cat "$DB_DIR/mariadb.pid")" 2>/dev/null || true
  DB_STARTED=""
}

install_missing() {
  local missing="" p
  for p in $APT_PACKAGES; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
  done
  if [ -n "$missing" ]; then
    echo "installing:$missing"
    $SUDO apt-get update -qq || true
    DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq $missing
  fi
}

build() {
  dotnet build "$SOLUTION" -c $CONFIG -nologo -v:q -clp:ErrorsOnly
}

# Runs a WinForms program on the current display, or on a virtual one when there is none.
gui() {
  if [ -n "${DISPLAY:-}" ]; then "$@"; else xvfb-run -a "$@"; fi
}

# The web print site (parts 001, 002, 009): fastcgi-mono-server4 behind nginx on 127.0.0.1:$WEB_PORT (default
# 8043; the FastCGI socket on WEB_PORT+1000). Runtime files in .web/: nginx's configuration and logs, and the
# engine stand-in's folder (printers.txt, the record printed.txt); WEB_DIR sets another folder, and
# NO_BUILD=1 starts the site as last built (the tests do).
WEB_DIR=${WEB_DIR:-$ROOT/.web}
web_start() {
  local site="$ROOT/002_part/bin/$CONFIG/site" port=${WEB_PORT:-8043} fcgi i
  fcgi=$((port + 1000))
  web_stop
  mkdir -p "$WEB_DIR/tmp" "$WEB_DIR/engine"
  export BARTENDER_STANDIN="$WEB_DIR/engine"
  [ -f "$BARTENDER_STANDIN/printers.txt" ] || printf '%s\n' "Label Printer;Zebra ZT410;USB001" \
    "Office Printer;HP LaserJet;LPT1" "PDF;AdobePS Acrobat Distiller;FILE:" >"$BARTENDER_STANDIN/printers.txt"
  cat >"$WEB_DIR/nginx.conf" <<EOF
user $(id -un);
pid $WEB_DIR/nginx.pid;
error_log $WEB_DIR/error.log;
events {}
http {
  include /etc/nginx/mime.types;
  access_log $WEB_DIR/access.log;
  client_body_temp_path $WEB_DIR/tmp/body; fastcgi_temp_path $WEB_DIR/tmp/fastcgi;
  proxy_temp_path $WEB_DIR/tmp/proxy; uwsgi_temp_path $WEB_DIR/tmp/uwsgi; scgi_temp_path $WEB_DIR/tmp/scgi;
  server {
    listen 127.0.0.1:$port;
    root $site;
    location = / { return 302 /BTFormatSelect.aspx; }
    location ~* \.(css|js|png|pdf)\$ { }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$fcgi;
    }
  }
}
EOF
  # Its own temp folder: Mono's page-compilation cache there is deleted when the server stops.
  (cd "$site" && TMPDIR="$WEB_DIR/tmp" exec setsid fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$fcgi \
    >"$WEB_DIR/fastcgi.log" 2>&1 </dev/null) &
  echo $! >"$WEB_DIR/fastcgi.pid"
  nginx -c "$WEB_DIR/nginx.conf"
  for i in $(seq 1 60); do
    curl -sf -o /dev/null -A "Mozilla/5.0" "http://127.0.0.1:$port/BTFormatSelect.aspx" && break
    sleep 1
  done
  echo "web print site on http://127.0.0.1:$port/ (./run.sh stop web stops it)"
}

web_stop() {
  [ -f "$WEB_DIR/nginx.pid" ] && nginx -c "$WEB_DIR/nginx.conf" -s stop 2>/dev/null || true
  [ -f "$WEB_DIR/fastcgi.pid" ] && kill "$(cat "$WEB_DIR/fastcgi.pid")" 2>/dev/null || true
  rm -f "$WEB_DIR/fastcgi.pid"
}

exe() { # exe PROJECT_DIR ASSEMBLY: the built program's path
  echo "$ROOT/$1/bin/$CONFIG/$2.exe"
}

start() {
  local name=${1:-}; shift || true
  case "$name" in
    commander)  build; gui mono "$(exe examples/Commander Commander)" "$@" ;;
    clustering) build; mono "$(exe examples/Clustering Clustering)" "$@" ;;
    db)         db_start ;;
    db-wizard)  build; db_start; gui mono "$(exe 017_SeagullBtSystemWizardLogDb SystemDatabaseWizard)" "$@" ;;
    service)    build; db_start; rm -f "$ROOT/.service.lock"
                mono-service -l:"$ROOT/.service.lock" -d:"$(dirname "$(exe 010_SeagullBtSystem Seagull.BtSystem)")" \
                  "$(exe 010_SeagullBtSystem Seagull.BtSystem)" "$@"
                for i in $(seq 1 20); do [ -s "$ROOT/.service.lock" ] && break; sleep 0.25; done
                echo "data service running (pid $(cat "$ROOT/.service.lock" 2>/dev/null)); ./run.sh stop service stops it" ;;
    db-setup)   if [ -f "$ROOT/.service.lock" ]; then build; else start service; fi
                gui mono "$(exe 008_SeagullBtSystemSetup Seagull.BtSystem.Setup)" "$@" ;;
    security-center) build; gui mono "$(exe 011_SeagullSecurityConfiguration SecurityCenter)" "$@" ;;
    encryptor)  build; gui mono "$(exe 005_SeagullSecurityEncryptor Seagull.Security.Encryptor)" "$@" ;;
    history)    if [ -f "$ROOT/.service.lock" ]; then build; else start service; fi
                gui mono "$(exe examples/HistoryExplorer HistoryExplorer)" "$@" ;;
    event-config) build; gui mono "$(exe examples/EventConfig EventConfig)" "$@" ;;
    batchmaker) build; gui mono "$(exe 015_BatchMaker BatchMaker)" "$@" ;;
    web)        [ -n "${NO_BUILD:-}" ] || build; web_start ;;
    reprint)    if [ -f "$ROOT/.service.lock" ]; then build; else start service; fi
                gui mono "$(exe examples/HistoryExplorer HistoryExplorer)" --reprint "$@" ;;
    *) echo "unknown program '$name'; see README.md for the names" >&2; exit 2 ;;
  esac
}

case "${1:-test}" in
  test)
    install_missing
    build
    db_start
    # Mono keeps HKEY_CURRENT_USER under $HOME/.mono and HKEY_LOCAL_MACHINE where MONO_REGISTRY_PATH
    # says: the tests get both in a temporary folder, so they leave the user's settings as they were.
    # -m:1 runs one test assembly at a time: on a shared display, Mono's cursor query (made with the
    # server grabbed) loops for ever when another process's window goes meanwhile, and every window hangs.
    TEST_HOME=$(mktemp -d)
    trap 'db_stop; rm -rf "$TEST_HOME"' EXIT
    DOTNET_CLI_HOME="$HOME" NUGET_PACKAGES="${NUGET_PACKAGES:-$HOME/.nuget/packages}" HOME="$TEST_HOME" MONO_REGISTRY_PATH="$TEST_HOME/registry" \
      xvfb-run -a dotnet test "$SOLUTION" -c $CONFIG --no-build -nologo -v:q -m:1
    ;;
  build) install_missing; build ;;
  stop)
    case "${2:-}" in
      web) web_stop ;;
      db) DB_STARTED=1; db_stop ;;
      service) [ -f "$ROOT/.service.lock" ] && kill "$(cat "$ROOT/.service.lock")" && rm -f "$ROOT/.service.lock" ;;
    esac ;;
  start) shift; install_missing; start "$@" ;;
  *) echo "usage: $0 test | build | start NAME [ARGS] | stop db|service" >&2; exit 2 ;;
esac
