#!/usr/bin/env bash
# Readies PostgreSQL as the central lists database ("SQL Server" in the preferences: SQL Server
# can't be had here, GenericSql's "Talvotix.Default.SqlServer" provider is pointed at Npgsql by the
# exe .config). Installs nothing: .ci/run installs postgresql. Idempotent:
#  - starts the cluster when it is not running (listening on 127.0.0.1:5432 by Debian's default);
#  - creates the user obs/obs and the database "OBSListe" (OBSConst.PREF_SQL_SERVER_DB_DEFAULT);
#  - creates the lists tables LIST, ITEM and LIST_ITEM as the SQL Server database held them.
set -uo pipefail

if ! command -v pg_lsclusters >/dev/null 2>&1; then
  echo "postgresql not installed"; exit 1
fi
read -r VER CLUSTER <<<"$(pg_lsclusters -h | awk 'NR==1 {print $1, $2}')"
if [ -z "${VER:-}" ]; then
  echo "no PostgreSQL cluster"; exit 1
fi
if ! pg_lsclusters -h | awk 'NR==1 {print $4}' | grep -q online; then
  pg_ctlcluster "$VER" "$CLUSTER" start
fi
for i in $(seq 1 30); do su postgres -c "psql -qAtc 'select 1'" >/dev/null 2>&1 && break; sleep 1; done
if ! su postgres -c "psql -qAtc 'select 1'" >/dev/null 2>&1; then
  echo "postgresql did not start"; exit 1
fi

psql_pg() { su postgres -c "psql -v ON_ERROR_STOP=1 -qAt $*"; }
psql_pg "-c \"DO \\\$\\\$ BEGIN IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'obs') THEN CREATE ROLE obs LOGIN PASSWORD 'obs'; END IF; END \\\$\\\$;\""
if [ "$(psql_pg "-c \"SELECT 1 FROM pg_database WHERE datname = 'OBSListe'\"")" != "1" ]; then
  psql_pg "-c 'CREATE DATABASE \"OBSListe\" OWNER obs'"
fi

# The tables, owned by obs. AUTO is SQL Server's bit: LISTDB writes it as the number 1 and reads it
# with AUTO = 'True'. A boolean column reads 'True'; letting an integer be assigned to a boolean
# in this database (as SQL Server converts 1 to a bit) lets the number be written.
su postgres -c "psql -v ON_ERROR_STOP=1 -qAt -d OBSListe" <<'SQL'
UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype;
SET client_min_messages = warning;
SET ROLE obs;
CREATE TABLE IF NOT EXISTS LIST (ID serial PRIMARY KEY, TITLE varchar(255) NOT NULL, AUTO boolean NULL, ID_PARENT int NULL, SGBD varchar(50) NULL, SERVER varchar(255) NULL, DB varchar(255) NULL, LOGIN varchar(255) NULL, PASSWORD varchar(255) NULL, PORT varchar(10) NULL, REQUEST text NULL);
CREATE TABLE IF NOT EXISTS ITEM (ID serial PRIMARY KEY, NAME varchar(255) NOT NULL);
CREATE TABLE IF NOT EXISTS LIST_ITEM (ID_ITEM int NOT NULL, ID_LIST int NOT NULL);
SQL
[ $? -eq 0 ] || { echo "lists tables not created"; exit 1; }
echo "postgresql running: database OBSListe, user obs on 127.0.0.1:5432"
