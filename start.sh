#!/usr/bin/env bash
# Starts the site on 127.0.0.1: Mono's FastCGI server behind nginx, in the background.
# Usage: ./start.sh [SITE_ROOT] [PORT] [FCGI_PORT]   (defaults: src 8091 9091)
# Builds Backend.dll when the root is src/, makes App_Data/Data.mdb from App_Data/schema.sql when
# it is absent, and waits until the site answers. Stop it with: ./start.sh --stop [PORT]
set -euo pipefail
cd "$(dirname "$0")"
if [ "${1:-}" = "--stop" ]; then
  RUN=/tmp/backend-${2:-8091}
  for pid in "$RUN"/*.pid; do [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null || true; done
  exit 0
fi
SITE=$(realpath "${1:-src}")
PORT=${2:-8091}
FCGI=${3:-9091}
RUN=/tmp/backend-$PORT
export MONO_IOMAP=all

[ "$SITE" = "$(realpath src)" ] && dotnet build Backend.csproj -v q -nologo
[ -f "$SITE/App_Data/Data.mdb" ] || sqlite3 "$SITE/App_Data/Data.mdb" < "$SITE/App_Data/schema.sql"

mkdir -p "$RUN"
cat > "$RUN/nginx.conf" <<NGINX
daemon on;
user root;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 64; }
http {
  access_log $RUN/nginx-access.log;
  client_body_temp_path $RUN/body;
  fastcgi_temp_path $RUN/fastcgi;
  proxy_temp_path $RUN/proxy;
  uwsgi_temp_path $RUN/uwsgi;
  scgi_temp_path $RUN/scgi;
  client_max_body_size 100m;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FCGI;
    }
  }
}
NGINX

nohup fastcgi-mono-server4 --applications=/:"$SITE" --socket=tcp:127.0.0.1:"$FCGI" > "$RUN/mono.log" 2>&1 &
echo $! > "$RUN/mono.pid"
nginx -c "$RUN/nginx.conf"

for _ in $(seq 120); do
  if curl -sf "http://127.0.0.1:$PORT/WebXmlDataUpdate.asmx?wsdl" > /dev/null; then
    echo "Site $SITE on http://127.0.0.1:$PORT/"
    exit 0
  fi
  sleep 1
done
echo "The site did not answer; see $RUN/mono.log" >&2
exit 1
