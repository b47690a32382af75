#!/bin/sh
# Serves the web console (site/): fastcgi-mono-server4 on 127.0.0.1:FASTCGI_PORT behind nginx on
# 127.0.0.1:HTTP_PORT. The database is SQLDATA/ralvorix.sdf beside site/ (the code's ..\SQLDATA),
# made from sql/ralvorix.sql and sql/ralvorix-start.sql when missing. MONO_IOMAP=all lets the
# code's Windows paths (..\SQLDATA, assetpictures\) work.
# Usage: start.sh [HTTP_PORT [FASTCGI_PORT]]   (defaults 9200 9201; build 010_GARTATRO.csproj first)
# Stop: kill $(cat /tmp/010_GARTATRO.HTTP_PORT/fastcgi.pid) $(cat /tmp/010_GARTATRO.HTTP_PORT/nginx.pid)
PART=$(cd "$(dirname "$0")" && pwd)
SITE=$PART/site
HTTP=${1:-9200}
FCGI=${2:-9201}
RUN=/tmp/010_GARTATRO.$HTTP
mkdir -p $RUN $PART/SQLDATA $SITE/App_Data $SITE/assetpictures $SITE/userpictures $SITE/js
# The jquery the pages link is Debian's (libjs-jquery), served under the name the code uses.
cp /usr/share/javascript/jquery/jquery.min.js $SITE/js/jquery-1.9.1.min.js
if [ ! -f $PART/SQLDATA/ralvorix.sdf ]; then
  sqlite3 $PART/SQLDATA/ralvorix.sdf < $PART/../sql/ralvorix.sql
  sqlite3 $PART/SQLDATA/ralvorix.sdf < $PART/../sql/ralvorix-start.sql
fi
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
  include /etc/nginx/mime.types;
  server {
    listen 127.0.0.1:$HTTP;
    root $SITE;
    index default.aspx;
    location ~ \.(css|js|png|gif|jpg|ico)$ { }
    location / {
      fastcgi_pass 127.0.0.1:$FCGI;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
    }
  }
}
CONF
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:$SITE/ /socket=tcp:127.0.0.1:$FCGI > $RUN/fastcgi.log 2>&1 &
echo $! > $RUN/fastcgi.pid
nginx -c $RUN/nginx.conf -p $RUN
