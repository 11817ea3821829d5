#!/usr/bin/env bash
# Starts this machine's PostgreSQL on loopback (user postgres, password postgres) for the program and the tests,
# and RabbitMQ on loopback (user guest) for the SSO queue agents where rabbitmq-server is installed.
set -euo pipefail
version=$(ls /usr/lib/postgresql | sort -n | tail -1)
pg_ctlcluster "$version" main start 2>/dev/null || pg_ctlcluster "$version" main status >/dev/null
until su postgres -c "pg_isready -q -h 127.0.0.1"; do sleep 1; done
su postgres -c "psql -q -c \"alter user postgres password 'postgres'\""
if command -v rabbitmq-server >/dev/null && ! rabbitmqctl -q status >/dev/null 2>&1; then
   RABBITMQ_NODE_IP_ADDRESS=127.0.0.1 rabbitmq-server -detached
   until rabbitmqctl -q status >/dev/null 2>&1; do sleep 1; done
fi
