#!/bin/sh
# Serves this site: fastcgi-mono-server4 on 127.0.0.1:FASTCGI_PORT behind nginx on 127.0.0.1:HTTP_PORT.
# Usage: start.sh [HTTP_PORT [FASTCGI_PORT]]   (defaults 9122 9121; build 001_AjaxSite.csproj first)
# Stop: kill $(cat /tmp/001_AjaxSite.HTTP_PORT/fastcgi.pid) $(cat /tmp/001_AjaxSite.HTTP_PORT/nginx.pid)
SITE=$(cd "$(dirname "$0")" && pwd)
HTTP=${1:-9122}
FCGI=${2:-9121}
RUN=/tmp/001_AjaxSite.$HTTP
mkdir -p $RUN
cat > $RUN/nginx.conf <<CONF
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
  access_log $RUN/access.log;
  client_body_temp_path $RUN/body;
  fastcgi_temp_path $RUN/fastcgi;
  proxy_temp_path $RUN/proxy;
  uwsgi_temp_path $RUN/uwsgi;
  scgi_temp_path $RUN/scgi;
  server {
    listen 127.0.0.1:$HTTP;
    root $SITE;
    location / {
      fastcgi_pass 127.0.0.1:$FCGI;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
    }
  }
}
CONF
fastcgi-mono-server4 /applications=/:$SITE/ /socket=tcp:127.0.0.1:$FCGI > $RUN/fastcgi.log 2>&1 &
echo $! > $RUN/fastcgi.pid
nginx -c $RUN/nginx.conf -p $RUN
