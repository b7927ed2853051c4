#!/usr/bin/env bash
# Builds the console and starts it with its stand-ins: Mono's FastCGI server behind nginx on
# http://127.0.0.1:8080/ (for IIS), and the TDS server over SQLite on 127.0.0.1:1433 (for SQL Server),
# its databases in .run/sqldata. "./start.sh stop" stops them.
set -euo pipefail
cd "$(dirname "$0")"
root=$PWD
web=$root/src/garbeLio
run=$root/.run
mkdir -p "$run"

for pidfile in "$run"/*.pid; do
  [ -f "$pidfile" ] && kill "$(cat "$pidfile")" 2>/dev/null || true
  rm -f "$pidfile"
done
[ "${1:-}" = stop ] && exit 0

dotnet build src/garbeLio/garbeLio.csproj -nologo -v q
dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q -o "$run/sqlserver"
cp stubs/users.xml "$web/users.xml"

nohup dotnet "$run/sqlserver/SqlServer.dll" --port 1433 --data "$run/sqldata" --schema sql \
  --database FaxProvisioning --database FaxArchive \
  --login fax_admin=AdminPass1 --login fax_operator=OperatorPass1 > "$run/sqlserver.log" 2>&1 &
echo $! > "$run/sqlserver.pid"

MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:9091 > "$run/mono.log" 2>&1 &
echo $! > "$run/mono.pid"
sed "s#@RUN@#$run#g; s#@WEB@#$web#g" stubs/nginx.conf > "$run/nginx.conf"
nginx -c "$run/nginx.conf"

for i in $(seq 1 60); do
  (echo > /dev/tcp/127.0.0.1/1433) 2> /dev/null && break
  sleep 1
done
for i in $(seq 1 120); do
  code=$(curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:8080/default.aspx || true)
  [ "$code" = 401 ] && break
  sleep 1
done
echo "Console: http://127.0.0.1:8080/default.aspx"
echo "Sign in as CONSOLE\\admin / admin-pass (group FaxAdmins), CONSOLE\\operator / operator-pass (FaxOperators)"
echo "or CONSOLE\\visitor / visitor-pass (in neither group); the users are in stubs/users.xml."
echo "Setup form (default.aspx?config=true): SQL mode, host 127.0.0.1, port empty, catalogues FaxProvisioning"
echo "and FaxArchive, SQL admin fax_admin / AdminPass1, SQL operator fax_operator / OperatorPass1,"
echo "groups FaxAdmins and FaxOperators."
