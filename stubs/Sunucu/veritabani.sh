#!/usr/bin/env bash
# Starts the server stand-in's MariaDB (Debian's mariadb-server) on a private data folder, on 127.0.0.1, and loads
# sema.sql into a new folder. Usage: veritabani.sh [data folder, default stubs/Sunucu/veri] ; port: SELLARA_DB_PORT (3307).
set -euo pipefail
export PATH="$PATH:/usr/sbin:/usr/bin"
cd "$(dirname "$0")"
VERI=$(realpath -m "${1:-veri}")
PORT=${SELLARA_DB_PORT:-3307}
mkdir -p "$VERI"
YENI=0
if [ ! -d "$VERI/mysql" ]; then
  mariadb-install-db --user="$(id -un)" --datadir="$VERI" --auth-root-authentication-method=socket >"$VERI/kurulum.log" 2>&1
  YENI=1
fi
mariadbd --no-defaults --user="$(id -un)" --datadir="$VERI" --socket="$VERI/mysqld.sock" --pid-file="$VERI/mysqld.pid" \
  --port="$PORT" --bind-address=127.0.0.1 --character-set-server=utf8mb4 --collation-server=utf8mb4_turkish_ci \
  --log-error="$VERI/hata.log" >/dev/null 2>&1 &
for _ in $(seq 120); do
  mariadb-admin --no-defaults --socket="$VERI/mysqld.sock" -uroot ping >/dev/null 2>&1 && break
  sleep 0.5
done
if [ "$YENI" = 1 ]; then
  mariadb --no-defaults --socket="$VERI/mysqld.sock" -uroot --default-character-set=utf8mb4 < sema.sql
fi
echo "MariaDB: 127.0.0.1:$PORT ($VERI)"
