#!/usr/bin/env bash
# Shared steps of the ElroVia scripts: install, build, database and site start/stop.
set -euo pipefail
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
RUN="$ROOT/.run"
mkdir -p "$RUN"

install_packages() {
  local need="" p
  for p in mono-devel mariadb-server nginx-light mono-fastcgi-server4 curl; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
  done
  if [ -n "$need" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
  fi
  if [ ! -f "$ROOT/src/Scripts/lib/jquery.min.js" ]; then
    npm install --silent --no-save --prefix "$RUN/npm" jquery@3.7.1 jquery-ui@1.13.3 >/dev/null
    mkdir -p "$ROOT/src/Scripts/lib"
    cp "$RUN/npm/node_modules/jquery/dist/jquery.min.js" "$ROOT/src/Scripts/lib/"
    cp "$RUN/npm/node_modules/jquery-ui/dist/jquery-ui.min.js" "$ROOT/src/Scripts/lib/"
  fi
}

build() {
  dotnet build "$ROOT/ElroVia.sln" -nologo -v q -clp:ErrorsOnly
}

start_db() {
  if ! mysqladmin ping >/dev/null 2>&1; then
    mkdir -p /run/mysqld && chown mysql /run/mysqld
    (mysqld_safe --user=mysql >"$RUN/mysqld.log" 2>&1 &)
    for _ in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
  fi
  mysql -e "CREATE USER IF NOT EXISTS 'elrovia'@'localhost' IDENTIFIED BY 'elrovia';
            CREATE USER IF NOT EXISTS 'elrovia'@'127.0.0.1' IDENTIFIED BY 'elrovia';"
}

# load_db NAME: a fresh database NAME from db/schema.sql and db/data.sql
load_db() {
  mysql -e "DROP DATABASE IF EXISTS \`$1\`; CREATE DATABASE \`$1\` CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
            GRANT ALL ON \`$1\`.* TO 'elrovia'@'localhost'; GRANT ALL ON \`$1\`.* TO 'elrovia'@'127.0.0.1';"
  mysql --default-character-set=utf8mb4 "$1" < "$ROOT/db/schema.sql"
  mysql --default-character-set=utf8mb4 "$1" < "$ROOT/db/data.sql"
}

# start_site NAME SITE_DIR HTTP_PORT FASTCGI_PORT
start_site() {
  local dir="$RUN/$1"
  mkdir -p "$dir" "$2/App_Data/mail" "$2/App_Data/logs"
  stop_site "$1"
  # direct mail: Web.config's smtp port is the site's HTTP port + 2000, where mailsink.py writes it to App_Data/mail
  sed -i "s/<network host=\"127.0.0.1\" port=\"[0-9]*\"/<network host=\"127.0.0.1\" port=\"$(($3 + 2000))\"/" "$2/Web.config"
  (nohup python3 "$ROOT/scripts/mailsink.py" $(($3 + 2000)) "$2/App_Data/mail" >"$dir/mailsink.log" 2>&1 & echo $! >"$dir/mailsink.pid")
  (cd "$2"; nohup fastcgi-mono-server4 /applications=/:"$2"/ /socket=tcp:127.0.0.1:"$4" >"$dir/fastcgi.log" 2>&1 & echo $! >"$dir/fastcgi.pid")
  cat >"$dir/nginx.conf" <<NGINX
worker_processes 1;
pid $dir/nginx.pid;
error_log $dir/nginx-error.log;
events { worker_connections 64; }
http {
  access_log off;
  server {
    listen 127.0.0.1:$3;
    root $2;
    location = / { rewrite ^ /Default.aspx last; }
    location / {
      fastcgi_pass 127.0.0.1:$4;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
NGINX
  nginx -c "$dir/nginx.conf"
  for _ in $(seq 120); do
    case "$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$3/error.aspx")" in 000|502) ;; *) return 0 ;; esac
    sleep 1
  done
  echo "site $1 did not answer on port $3" >&2
  return 1
}

stop_site() {
  local dir="$RUN/$1"
  if [ -f "$dir/nginx.pid" ]; then kill "$(cat "$dir/nginx.pid")" 2>/dev/null || true; rm -f "$dir/nginx.pid"; fi
  if [ -f "$dir/mailsink.pid" ]; then kill "$(cat "$dir/mailsink.pid")" 2>/dev/null || true; rm -f "$dir/mailsink.pid"; fi
  if [ -f "$dir/fastcgi.pid" ]; then
    local pid; pid=$(cat "$dir/fastcgi.pid")
    kill "$pid" 2>/dev/null || true
    for _ in $(seq 10); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
    kill -9 "$pid" 2>/dev/null || true
    rm -f "$dir/fastcgi.pid"
  fi
}
