#!/bin/bash
# Starts PostgreSQL, the push stand-in and the service (FastCGI behind nginx) on
# http://127.0.0.1:8080/DataExchg.asmx until stopped; "./run.sh test" runs the tests against it instead.
set -e
cd "$(dirname "$0")"
service postgresql start
su postgres -c "psql -qc \"create role brims login password 'brims'\"" 2>/dev/null || true
su postgres -c "createdb -O brims brims" 2>/dev/null || true
export PGPASSWORD=brims PGOPTIONS='-c client_min_messages=warning'
sql() { psql -h 127.0.0.1 -U brims -q -v ON_ERROR_STOP=1 -f "$1"; }
sql db/schema.sql
dotnet build src -v q -nologo
mcs -out:stubs/PushServer.exe stubs/PushServer.cs
trap 'kill $(jobs -p) 2>/dev/null' EXIT
mono stubs/PushServer.exe "$(sed -n 's/.*"PushUrl" value="\([^"]*\)".*/\1/p' src/Web.config)" > push.log &
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > fastcgi.log 2>&1 &
nginx -p "$PWD" -c nginx.conf &
for i in $(seq 60); do curl -sf -o /dev/null "http://127.0.0.1:8080/DataExchg.asmx?wsdl" && break; sleep 1; done
if [ "$1" = test ]; then
    sql tests/seed.sql
    dotnet test tests
else
    wait
fi
