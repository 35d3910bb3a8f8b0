#!/usr/bin/env bash
# Starts the site: builds when needed, then the SQL Server stand-in, fastcgi-mono-server4 for the web root and nginx
# in front of it on 127.0.0.1:$CMS_PORT (default 8080). `./start.sh stop` stops every process it started.
set -e
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/run
WEB=$ROOT/WelvaVan.CMS.Web/src/WelvaVan/CMS/Web
PORT=${CMS_PORT:-8080}
SQL_PORT=${CMS_SQL_PORT:-1433}
FCGI_PORT=${CMS_FCGI_PORT:-9000}
export MONO_IOMAP=all
# Mono keeps each path's configuration in a small cache by default; evicting from it upsets a long-running site
export MONO_ASPNET_WEBCONFIG_CACHESIZE=100000
mkdir -p "$RUN"

alive() { [ -f "$RUN/$1.pid" ] && kill -0 "$(cat "$RUN/$1.pid")" 2>/dev/null; }

stop() {
  for name in nginx fastcgi sqlserver; do
    if alive $name; then
      kill "$(cat "$RUN/$name.pid")" 2>/dev/null || true
      for _ in $(seq 50); do alive $name || break; sleep 0.1; done
      alive $name && kill -9 "$(cat "$RUN/$name.pid")" 2>/dev/null || true
    fi
    rm -f "$RUN/$name.pid"
  done
  echo "stopped"
}

wait_port() {
  for _ in $(seq 600); do
    (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0
    sleep 0.1
  done
  echo "nothing listens on 127.0.0.1:$1 ($2); see $RUN/$2.log" >&2
  return 1
}

if [ "${1:-}" = stop ]; then stop; exit 0; fi

if alive nginx && alive fastcgi; then echo "already running at http://127.0.0.1:$PORT/"; exit 0; fi
stop >/dev/null

# build when a source or project file is newer than the site's assembly
if [ ! -f "$WEB/bin/WelvaVan.CMS.Web.dll" ] || [ -n "$(find . \( -path ./run -o -name obj -o -name bin \) -prune -o \( -name '*.cs' -o -name '*.csproj' \) -newer "$WEB/bin/WelvaVan.CMS.Web.dll" -print -quit)" ]; then
  dotnet build WelvaVan.CMS.slnx -nologo -v q
fi

if [ -f stubs/SqlServer/SqlServer.csproj ]; then
  dotnet build stubs/SqlServer/SqlServer.csproj -c Release -nologo -v q >/dev/null
  nohup dotnet stubs/SqlServer/bin/Release/net10.0/SqlServerStandIn.dll --port "$SQL_PORT" --db "$RUN/cms.db" \
    --schema "$ROOT/db/schema.sql" > "$RUN/sqlserver.log" 2>&1 &
  echo $! > "$RUN/sqlserver.pid"
  wait_port "$SQL_PORT" sqlserver
fi

# a second application at /news shows the same site with sitedir=news (its own Web.config and published index.html,
# the rest linked)
mkdir -p "$RUN/news" && find "$RUN/news" -mindepth 1 -maxdepth 1 \( ! -name index.html -o -type l \) -exec rm -rf {} +
for f in "$WEB"/*; do case "$(basename "$f")" in Web.config|index.html) ;; *) ln -s "$f" "$RUN/news/" ;; esac; done
sed 's/key="sitedir" value="elravel"/key="sitedir" value="news"/' "$WEB/Web.config" > "$RUN/news/Web.config"

nohup fastcgi-mono-server4 --applications=/:"$WEB",/news:"$RUN/news" --socket=tcp:127.0.0.1:$FCGI_PORT \
  --logfile="$RUN/fastcgi.log" > "$RUN/fastcgi.out" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
wait_port "$FCGI_PORT" fastcgi

cat > "$RUN/nginx.conf" <<CONF
daemon off;
worker_processes 1;
pid $RUN/nginx.run.pid;
error_log $RUN/nginx.log;
events { worker_connections 256; }
http {
  access_log off;
  client_body_temp_path $RUN/tmp;
  fastcgi_temp_path $RUN/tmp;
  proxy_temp_path $RUN/tmp;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$PORT;
    root $WEB;
    # the home page and its index.html: the published index.html, else index.aspx
    location ~ ^/(index\\.html)?$ { try_files /index.html /index.aspx; }
    location ~ ^/news/(index\\.html)?$ { root $RUN; try_files /news/index.html /news/index.aspx; }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
CONF
mkdir -p "$RUN/tmp"
nohup nginx -c "$RUN/nginx.conf" > "$RUN/nginx.out" 2>&1 &
echo $! > "$RUN/nginx.pid"
wait_port "$PORT" nginx
echo "site running at http://127.0.0.1:$PORT/ (stop with ./start.sh stop)"
