#!/bin/bash
# Stand-in for the Oracle server: starts Debian's PostgreSQL on this machine and makes the login
# and database to try SQLGeneration with (DataBase名 sqlgen, UserID sqlgen, Passward sqlgen),
# with the Oracle dictionary views of stubs/dictionary.sql. Safe to run again.
set -e
cd "$(dirname "$0")"
pg_ctlcluster "$(ls /etc/postgresql | sort -V | tail -1)" main start 2>/dev/null || true
until pg_isready -q -h localhost; do sleep 1; done
as_postgres() { su postgres -c "psql -q -v ON_ERROR_STOP=1 $*"; }
as_postgres "-tc \"SELECT 1 FROM pg_roles WHERE rolname = 'sqlgen'\"" | grep -q 1 ||
    as_postgres "-c \"CREATE ROLE sqlgen LOGIN PASSWORD 'sqlgen'\""
as_postgres "-tc \"SELECT 1 FROM pg_database WHERE datname = 'sqlgen'\"" | grep -q 1 ||
    as_postgres "-c \"CREATE DATABASE sqlgen OWNER sqlgen\""
as_postgres "-d sqlgen" < dictionary.sql
