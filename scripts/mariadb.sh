#!/usr/bin/env bash
# Readies MariaDB for the "MySQL" lists (AUTO lists of 007, reached over ODBC). Installs nothing:
# .ci/run installs unixodbc, odbc-mariadb and mariadb-server. Idempotent:
#  - registers the MariaDB ODBC driver under the name the code asks for ("MySQL ODBC 3.51 Driver")
#    in /etc/odbcinst.ini;
#  - starts mariadbd when it is not running (listening on 127.0.0.1);
#  - creates the database obs_test and the user obs/obs on 127.0.0.1;
#  - registers the DSN OBS_MariaDB (that database through that driver) in /etc/odbc.ini, and in
#    Mono's registry under HKLM\Software\ODBC\ODBC.INI\ODBC Data Sources, where 005's settings
#    form lists the DSNs (as Windows' ODBC administrator writes them).
set -uo pipefail

DRIVER_NAME="MySQL ODBC 3.51 Driver"
DRIVER_SO=$(ls /usr/lib/*/odbc/libmaodbc.so /usr/lib/odbc/libmaodbc.so 2>/dev/null | head -1)
if [ -z "$DRIVER_SO" ]; then
  echo "MariaDB ODBC driver (odbc-mariadb) not installed"; exit 1
fi
if ! grep -qF "[$DRIVER_NAME]" /etc/odbcinst.ini 2>/dev/null; then
  printf '\n[%s]\nDescription=MariaDB Connector/ODBC under the name the lists use\nDriver=%s\nThreading=0\n' \
    "$DRIVER_NAME" "$DRIVER_SO" >> /etc/odbcinst.ini
fi

if ! mariadb-admin --protocol=socket ping >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  [ -d /var/lib/mysql/mysql ] || mariadb-install-db --user=mysql --datadir=/var/lib/mysql >/tmp/mariadb-install.log 2>&1
  (mariadbd-safe --bind-address=127.0.0.1 >/tmp/mariadb.log 2>&1 &)
  for i in $(seq 1 60); do mariadb-admin --protocol=socket ping >/dev/null 2>&1 && break; sleep 1; done
fi
if ! mariadb-admin --protocol=socket ping >/dev/null 2>&1; then
  echo "mariadbd did not start"; exit 1
fi

mariadb --protocol=socket <<'SQL'
CREATE DATABASE IF NOT EXISTS obs_test;
CREATE USER IF NOT EXISTS 'obs'@'127.0.0.1' IDENTIFIED BY 'obs';
CREATE USER IF NOT EXISTS 'obs'@'localhost' IDENTIFIED BY 'obs';
GRANT ALL PRIVILEGES ON obs_test.* TO 'obs'@'127.0.0.1';
GRANT ALL PRIVILEGES ON obs_test.* TO 'obs'@'localhost';
FLUSH PRIVILEGES;
SQL

DSN_NAME="OBS_MariaDB"
if ! grep -qF "[$DSN_NAME]" /etc/odbc.ini 2>/dev/null; then
  printf '\n[%s]\nDescription=MariaDB database obs_test\nDriver=%s\nServer=127.0.0.1\nPort=3306\nDatabase=obs_test\n' \
    "$DSN_NAME" "$DRIVER_NAME" >> /etc/odbc.ini
fi
REG_KEY="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software/odbc/odbc.ini/odbc data sources"
mkdir -p "$REG_KEY"
[ -f "$REG_KEY/values.xml" ] || printf '<values>\n</values>\n' > "$REG_KEY/values.xml"
if ! grep -qF "name=\"$DSN_NAME\"" "$REG_KEY/values.xml"; then
  sed -i "s|</values>|<value name=\"$DSN_NAME\"\ntype=\"string\">$DRIVER_NAME</value>\n</values>|" "$REG_KEY/values.xml"
fi
echo "mariadb running: database obs_test, user obs on 127.0.0.1, ODBC driver \"$DRIVER_NAME\", DSN $DSN_NAME"
