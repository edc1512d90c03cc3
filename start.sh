#!/usr/bin/env bash
# Builds and starts the SQL Server stand-in (127.0.0.1:1433), the Mono FastCGI host (127.0.0.1:9000)
# with /aqjd and /melrafen, and nginx on http://127.0.0.1:8080/. ./start.sh stop ends them.
set -e
cd "$(dirname "$0")"
root=$(pwd)
run=$root/.run
pkill -f 'SqlServer.dll' || true
pkill -f fastcgi-mono-server4 || true
[ -f "$run/nginx.pid" ] && kill "$(cat "$run/nginx.pid")" 2>/dev/null || true
[ "$1" = stop ] && exit 0
mkdir -p "$run"
dotnet build src/melrafen -v q -nologo
dotnet build stubs/SqlServer -v q -nologo
nohup dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll 1433 "$run/cms.db" src/schema.sql > "$run/sqlserver.log" 2>&1 &
export MONO_IOMAP=all
nohup fastcgi-mono-server4 /applications=/aqjd:$root/src/aqjd,/melrafen:$root/src/melrafen /socket=tcp:127.0.0.1:9000 > "$run/fastcgi.log" 2>&1 &
cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
  access_log off;
  server {
    listen 127.0.0.1:8080;
    root $root/src;
    index index.aspx;
    location ~ \.aspx\$ {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
CONF
nginx -c "$run/nginx.conf"
for i in $(seq 60); do curl -sf -o /dev/null 127.0.0.1:8080/aqjd/gsjjItem.aspx && break; sleep 1; done
echo "aqjd: http://127.0.0.1:8080/aqjd/  melrafen: http://127.0.0.1:8080/melrafen/"
