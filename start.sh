#!/usr/bin/env bash
# Builds the console and starts it with its stand-ins: Mono's FastCGI server behind nginx on
# http://127.0.0.1:8080/ (for IIS). "./start.sh stop" stops them.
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
cp stubs/users.xml "$web/users.xml"

MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:9091 > "$run/mono.log" 2>&1 &
echo $! > "$run/mono.pid"
sed "s#@RUN@#$run#g; s#@WEB@#$web#g" stubs/nginx.conf > "$run/nginx.conf"
nginx -c "$run/nginx.conf"

for i in $(seq 1 120); do
  code=$(curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:8080/default.aspx || true)
  [ "$code" = 401 ] && break
  sleep 1
done
echo "Console: http://127.0.0.1:8080/default.aspx"
echo "Sign in as CONSOLE\\admin / admin-pass (group FaxAdmins), CONSOLE\\operator / operator-pass (FaxOperators)"
echo "or CONSOLE\\visitor / visitor-pass (in neither group); the users are in stubs/users.xml."
