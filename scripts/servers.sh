#!/usr/bin/env bash
# Starts the local servers the programs and tests use: the message queue (rabbitmq-server,
# for System.Messaging with MONO_MESSAGING_PROVIDER=rabbitmq).
set -uo pipefail
if ! rabbitmqctl status >/dev/null 2>&1; then
  (rabbitmq-server >/tmp/rabbitmq.log 2>&1 &)
  for i in $(seq 1 60); do rabbitmqctl status >/dev/null 2>&1 && break; sleep 1; done
fi
rabbitmqctl status >/dev/null 2>&1 && echo "rabbitmq-server running" || echo "rabbitmq-server did not start"
# MariaDB on 127.0.0.1 with the ODBC driver name the lists use (scripts/mariadb.sh).
bash "$(dirname "$0")/mariadb.sh"
bash "$(dirname "$0")/postgres.sh"
