#!/usr/bin/env bash
# Starts, on this machine, what the library needs and runs the command given with its settings:
# PostgreSQL 15 from Debian with the project's database, the SQL Server stand-in stubs/SqlServer
# on 127.0.0.1:1433, and the mail server, Debian's python3-aiosmtpd on 127.0.0.1:2525 with STARTTLS
# on a certificate for localhost signed by a throwaway CA that this script makes and trusts.
# Run as root; running it again starts only what is not running yet.
# Use: bash stubs/iniciar.sh [command args...]
set -euo pipefail
cd "$(dirname "$0")/.."
estado=/var/tmp/lorlalix
mkdir -p "$estado"

abierto() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
esperar() { for _ in $(seq 100); do abierto "$1" && return; sleep 0.3; done; echo "port $1 did not open" >&2; exit 1; }

{ command -v pg_ctlcluster && command -v openssl && command -v update-ca-certificates &&
  /usr/bin/python3 -c "import aiosmtpd"; } >/dev/null 2>&1 || {
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql python3-aiosmtpd openssl ca-certificates
}

if ! abierto 5432; then
  # A server that was killed leaves its socket lock behind, and while its process is not yet
  # reaped the next start takes the lock for a running server's; with the port closed, none is.
  rm -f /var/run/postgresql/.s.PGSQL.5432.lock
  pg_ctlcluster 15 main start
fi
esperar 5432
su postgres -c "psql -tAc \"select 1 from pg_roles where rolname = 'lorlalix'\"" | grep -q 1 ||
  su postgres -c "psql -c \"create role lorlalix login password 'lorlalix'\""
su postgres -c "psql -tAc \"select 1 from pg_database where datname = 'lorlalix'\"" | grep -q 1 ||
  su postgres -c "createdb -O lorlalix lorlalix"
export CONEXION_PG="Host=127.0.0.1;Database=lorlalix;Username=lorlalix;Password=lorlalix"
PGPASSWORD=lorlalix PGOPTIONS="-c client_min_messages=warning" psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U lorlalix lorlalix \
  -f LorlaLix/sql/lorlalix.sql

if ! abierto 1433; then
  dotnet build stubs/SqlServer -c Release -o "$estado/SqlServer" >"$estado/build.log" || { cat "$estado/build.log"; exit 1; }
  setsid nohup dotnet "$estado/SqlServer/SqlServer.dll" "$CONEXION_PG" </dev/null >"$estado/SqlServer.log" 2>&1 &
fi
esperar 1433

# A new certificate where there is none, or where it expires within a day.
if ! openssl x509 -checkend 86400 -noout -in "$estado/localhost.crt" >/dev/null 2>&1; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 30 -subj "/CN=LorlaLix CA de prueba" \
    -keyout "$estado/ca.key" -out "$estado/ca.crt" 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -subj "/CN=localhost" -keyout "$estado/localhost.key" -out "$estado/localhost.csr" 2>/dev/null
  openssl x509 -req -days 30 -in "$estado/localhost.csr" -CA "$estado/ca.crt" -CAkey "$estado/ca.key" -CAcreateserial \
    -extfile <(echo "subjectAltName=DNS:localhost") -out "$estado/localhost.crt" 2>/dev/null
  cp "$estado/ca.crt" /usr/local/share/ca-certificates/lorlalix-ca.crt
  update-ca-certificates >/dev/null
  # A mail server still running holds the old certificate: stop it, so that it starts again below.
  if abierto 2525 && [ -f "$estado/aiosmtpd.pid" ]; then
    kill "$(cat "$estado/aiosmtpd.pid")" 2>/dev/null || true
    while abierto 2525; do sleep 0.3; done
  fi
fi
export BUZON="$estado/buzon"
if ! abierto 2525; then
  rm -rf "$BUZON"
  setsid nohup /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 --tlscert "$estado/localhost.crt" \
    --tlskey "$estado/localhost.key" -c aiosmtpd.handlers.Mailbox "$BUZON" </dev/null >"$estado/aiosmtpd.log" 2>&1 &
  echo $! >"$estado/aiosmtpd.pid"
fi
esperar 2525

export CONEXION_BD="Server=127.0.0.1,1433;Database=lorlalix;User Id=lorlalix;Password=lorlalix"
export SMTP_SERVIDOR=localhost SMTP_PUERTO=2525
[ $# -eq 0 ] || exec "$@"
