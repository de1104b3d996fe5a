#!/bin/bash
# Starts the service on http://127.0.0.1:8080/CPService.svc/ as root on Debian: installs what is missing,
# starts MariaDB with the schema and the SMTP stand-in (stubs/smtp_server.py) for smtp.office365.com,
# builds, and serves src/ with fastcgi-mono-server4 behind nginx.
set -e
cd "$(dirname "$0")"
ROOT=$PWD
missing=""
for p in mono-complete mono-fastcgi-server4 nginx-light mariadb-server curl python3-aiosmtpd ca-certificates-mono openssl; do
  dpkg -s $p > /dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
  apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing
fi

mysqladmin ping > /dev/null 2>&1 || (mysqld_safe > /dev/null 2>&1 &)
for i in $(seq 30); do mysqladmin ping > /dev/null 2>&1 && break; sleep 1; done
mariadb -e "CREATE DATABASE IF NOT EXISTS eltanor; CREATE USER IF NOT EXISTS 'eltanor'@'127.0.0.1' IDENTIFIED BY 'eltanor';
  GRANT ALL ON eltanor.* TO 'eltanor'@'127.0.0.1';"
mariadb eltanor < db/schema.sql

grep -q ' smtp.office365.com' /etc/hosts || echo '127.0.0.1 smtp.office365.com' >> /etc/hosts
if [ ! -f stubs/tls/server.crt ]; then
  mkdir -p stubs/tls && cd stubs/tls
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=EltaNor test mail CA $(date +%s)" -keyout ca.key -out ca.crt
  openssl req -newkey rsa:2048 -nodes -subj '/CN=smtp.office365.com' -keyout server.key -out server.csr
  openssl x509 -req -in server.csr -CA ca.crt -CAkey ca.key -CAcreateserial -days 3650 -out server.crt \
    -extfile <(echo 'subjectAltName=DNS:smtp.office365.com')
  cd "$ROOT"
fi
if ! cmp -s stubs/tls/ca.crt /usr/local/share/ca-certificates/eltanor-mail-ca.crt; then
  cp stubs/tls/ca.crt /usr/local/share/ca-certificates/eltanor-mail-ca.crt && update-ca-certificates
fi
pkill -f stubs/smtp_server.py || true
nohup /usr/bin/python3 stubs/smtp_server.py > /tmp/eltanor-smtp.log 2>&1 &

pkill -f fastcgi-mono-server4 || true
dotnet build src/EltaNor.csproj -nologo -v q
MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:$ROOT/src /socket=tcp:127.0.0.1:9001 > /tmp/eltanor-fastcgi.log 2>&1 &
cat > /tmp/eltanor-nginx.conf <<CONF
pid /tmp/eltanor-nginx.pid;
error_log /tmp/eltanor-nginx.log;
events {}
http {
  access_log off;
  client_body_temp_path /tmp/eltanor-nginx-body;
  fastcgi_temp_path /tmp/eltanor-nginx-fastcgi;
  server {
    listen 127.0.0.1:8080;
    root $ROOT/src;
    location / {
      fastcgi_split_path_info ^(.+?\.svc)(/.*)\$;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO \$fastcgi_path_info;
      fastcgi_pass 127.0.0.1:9001;
    }
  }
}
CONF
nginx -c /tmp/eltanor-nginx.conf -s stop 2> /dev/null && sleep 1 || true
nginx -c /tmp/eltanor-nginx.conf
for i in $(seq 60); do
  curl -sf http://127.0.0.1:8080/CPService.svc/GetCountryjson > /dev/null && echo "serving http://127.0.0.1:8080/CPService.svc/" && exit 0
  sleep 2
done
echo "service did not answer; see /tmp/eltanor-fastcgi.log" >&2
exit 1
