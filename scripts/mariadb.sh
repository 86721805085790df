#!/usr/bin/env bash
# Readies MariaDB for the "MySQL" lists (AUTO lists of 007, reached over ODBC). Installs nothing:
# .ci/run installs unixodbc, odbc-mariadb and mariadb-server. Idempotent:
#  - registers the MariaDB ODBC driver under the name the code asks for ("MySQL ODBC 3.51 Driver")
#    in /etc/odbcinst.ini;
#  - starts mariadbd when it is not running (listening on 127.0.0.1);
#  - creates the database obs_test and the user obs/obs on 127.0.0.1.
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
echo "mariadb running: database obs_test, user obs on 127.0.0.1, ODBC driver \"$DRIVER_NAME\""
