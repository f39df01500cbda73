#!/usr/bin/env bash
# Stand-in for the hospital's database server: installs what the build and tests need if missing
# (Mono, libgdiplus, Xvfb, MariaDB, gcc), starts MariaDB on 127.0.0.1, creates the database and
# user of ZnIgdjm.ini's ConnStr and loads src/schema.sql. Safe to run twice.
set -e
here=$(cd "$(dirname "$0")" && pwd)
packages="mono-devel libgdiplus xvfb xauth mariadb-server gcc"
if ! dpkg -s $packages >/dev/null 2>&1; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $packages >/dev/null
fi
if ! mariadb-admin ping >/dev/null 2>&1; then
    service mariadb start >/dev/null
    for i in $(seq 30); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mariadb -e "create database if not exists znyb character set utf8mb4;
create user if not exists 'znyb'@'127.0.0.1' identified by 'znyb';
create user if not exists 'znyb'@'localhost' identified by 'znyb';
grant all on znyb.* to 'znyb'@'127.0.0.1';
grant all on znyb.* to 'znyb'@'localhost';"
mariadb znyb < "$here/../src/schema.sql"
