#!/usr/bin/env bash
# Installs and starts what the tests and the example need: Mono and PostgreSQL from Debian's
# packages, the login role and database vmgold, and db/schema.sql loaded afresh.
set -e
cd "$(dirname "$0")"

as_root() { if [ "$(id -u)" -eq 0 ]; then "$@"; else sudo "$@"; fi; }
as_postgres() { if [ "$(id -u)" -eq 0 ]; then runuser -u postgres -- "$@"; else sudo -u postgres "$@"; fi; }

missing=""
dpkg -s mono-complete >/dev/null 2>&1 || missing="$missing mono-complete"
dpkg -s postgresql >/dev/null 2>&1 || missing="$missing postgresql"
if [ -n "$missing" ]; then
    as_root apt-get update
    as_root env DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi

as_root service postgresql start >/dev/null

if [ -z "$(as_postgres psql -tAc "SELECT 1 FROM pg_roles WHERE rolname = 'vmgold'")" ]; then
    as_postgres psql -qc "CREATE ROLE vmgold LOGIN PASSWORD 'vmgold'"
fi
if [ -z "$(as_postgres psql -tAc "SELECT 1 FROM pg_database WHERE datname = 'vmgold'")" ]; then
    as_postgres psql -qc "CREATE DATABASE vmgold OWNER vmgold"
fi

PGPASSWORD=vmgold psql -q -h localhost -U vmgold -d vmgold -v ON_ERROR_STOP=1 -f db/schema.sql
