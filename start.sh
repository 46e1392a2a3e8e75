#!/bin/bash
# Builds CAS if needed and serves it at http://127.0.0.1:$PORT/ (default 8080): nginx in front of
# Mono's FastCGI server. APP names another built copy of src/ to serve. Ctrl-C stops both.
set -e
cd "$(dirname "$0")"
APP=${APP:-$PWD/src} PORT=${PORT:-8080}
FCGI=$((PORT + 1))
[ -f src/bin/CAS.dll ] || dotnet build src -nologo -v q
[ -f "$APP/App_Data/Database1.sqlite" ] || sqlite3 "$APP/App_Data/Database1.sqlite" < src/App_Data/Database1.sql
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off; pid $run/nginx.pid; error_log stderr;
events {}
http {
  access_log off; client_body_temp_path $run; fastcgi_temp_path $run;
  server {
    listen 127.0.0.1:$PORT; root $APP;
    location = / { return 302 /Home/Index; }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FCGI;
    }
  }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
fastcgi-mono-server4 /applications=/:"$APP" /socket=tcp:127.0.0.1:$FCGI &
nginx -c "$run/nginx.conf" &
wait
