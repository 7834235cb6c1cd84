#!/bin/bash
# Installs what the site needs on Debian: Mono with its FastCGI server, nginx, libgdiplus and a
# Chinese font for the booking charts.
set -e
need=""
for p in mono-complete mono-fastcgi-server4 nginx-light libgdiplus fonts-wqy-zenhei; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need
fi
