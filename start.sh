#!/usr/bin/env bash
# Installs the Debian packages that are missing, builds the site and starts it on
# http://127.0.0.1:8080 (nginx in front of fastcgi-mono-server4) until stopped.
set -e
root=$(cd "$(dirname "$0")" && pwd)
missing=""
command -v mcs >/dev/null || missing="$missing mono-complete"
command -v fastcgi-mono-server4 >/dev/null || missing="$missing mono-fastcgi-server4"
command -v nginx >/dev/null || missing="$missing nginx"
if [ -n "$missing" ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi
dotnet build "$root/Titan.WebUI.csproj"
site=$root/site
port=${PORT:-8080}
fcgi=$((port + 1000))
data=$(sed -n 's/.*key="TitanTestData" value="\([^"]*\)".*/\1/p' "$site/web.config")
mkdir -p "$data"
run=$(mktemp -d)
# IIS gives PATH_INFO as the page's path, which the pages read; the web service's is what follows it
cat > "$run/fastcgi.conf" <<CONF
fastcgi_pass 127.0.0.1:$fcgi;
include /etc/nginx/fastcgi_params;
fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
CONF
cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
  access_log off;
  charset utf-8;
  client_max_body_size 100m;
  client_body_temp_path $run/body;
  fastcgi_temp_path $run/fastcgi;
  proxy_temp_path $run/proxy;
  uwsgi_temp_path $run/uwsgi;
  scgi_temp_path $run/scgi;
  server {
    listen 127.0.0.1:$port;
    root $site;
    location / {
      include $run/fastcgi.conf;
      fastcgi_param PATH_INFO \$fastcgi_script_name;
    }
    location ~ \.asmx {
      include $run/fastcgi.conf;
      fastcgi_split_path_info ^(.+\.asmx)(/.*)?\$;
      fastcgi_param PATH_INFO \$fastcgi_path_info;
    }
  }
}
CONF
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$fcgi &
pids=$!
nginx -c "$run/nginx.conf" -g 'daemon off;' &
pids="$pids $!"
trap 'kill $pids 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
echo "Site on http://127.0.0.1:$port/ serving $data"
wait
