#!/bin/bash
# Starts the office site: the SQL Server stand-in, fastcgi-mono-server4 and nginx on 127.0.0.1.
# Usage: scripts/start.sh [site port, default 8080]. Ctrl-C stops all three.
set -e
root="$(cd "$(dirname "$0")/.." && pwd)"
port="${1:-8080}"
run="$root/run"
mkdir -p "$run/nginx"
dotnet build "$root" -c Release -v q -nologo
standin="$root/stubs/SqlServer/bin/Release/net10.0/SqlServer.dll"
if [ ! -f "$run/oa.db" ]; then
    dotnet "$standin" --db "$run/oa.db" --load "$root/db/schema.sql"
fi
mkdir -p "$root"/web/upfiles/{slrQuery,othQuery,diaryFiles,mailFiles,ntsFiles,flowFiles}
pids=()
stop() { kill "${pids[@]}" 2>/dev/null; wait 2>/dev/null; exit 0; }
trap stop INT TERM
dotnet "$standin" --db "$run/oa.db" --port 14330 > "$run/sqlserver.log" 2>&1 &
pids+=($!)
MONO_IOMAP=all fastcgi-mono-server4 --applications=/:"$root/web" --socket=tcp:127.0.0.1:9000 > "$run/fastcgi.log" 2>&1 &
pids+=($!)
cat > "$run/nginx/nginx.conf" <<CONF
worker_processes 1;
$( [ "$(id -u)" = 0 ] && echo "user root;" )
pid $run/nginx/nginx.pid;
error_log $run/nginx/error.log;
events { worker_connections 256; }
http {
    access_log off;
    charset utf-8;
    client_max_body_size 20m;
    client_body_temp_path $run/nginx;
    fastcgi_temp_path $run/nginx;
    server {
        listen 127.0.0.1:$port;
        root $root/web;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_index Default.aspx;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
nginx -p "$run/nginx" -c "$run/nginx/nginx.conf" -g "daemon off;" &
pids+=($!)
echo "Open http://127.0.0.1:$port/Login.aspx (user admin, password admin). Ctrl-C stops the site."
wait
