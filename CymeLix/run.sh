#!/usr/bin/env bash
# Starts the program (CymeLix.exe, on Mono) with its stand-ins on 127.0.0.1: the backend (stubs/Backend,
# sign-in and accounts, over the local MariaDB), the Baidu SEM API (stubs/BaiduApi), the search-results
# pages (stubs/SearchPages, answering from CymeLix/run-results.txt) and the Baidu console sign-in
# (stubs/BaiduConsole). Sign in as demo / demo; its Baidu account demo-account (the account of
# stubs/BaiduApi) is written to MariaDB. On the first start enter the promoted domain example.com and
# download the account (账户 → 下载账户数据); the crawl's console sign-in is demo-account / demo-password.
# The stand-ins stop when the program ends.
# Without an X display the program runs under xvfb-run.
set -euo pipefail
cd "$(dirname "$0")/.."
SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo
export MONO_IOMAP=all
# the program, its data layer and the backend run in zh-CN (prices in ¥, dates as 2026/12/13 20:24:13)
locale -a | grep -qi '^zh_CN\.utf-\?8$' || $SUDO localedef -i zh_CN -f UTF-8 zh_CN.UTF-8; export LC_ALL=zh_CN.UTF-8

for p in CymeLix/CymeLix.csproj stubs/Backend/Backend.csproj stubs/BaiduApi/BaiduApi.csproj \
         stubs/SearchPages/SearchPages.csproj stubs/BaiduConsole/BaiduConsole.csproj; do
  dotnet build "$p" -nologo -v q
done

# MariaDB with 009's schema, its user, the demo customer's Baidu account (customer 2 of stubs/Backend/data/users.txt)
# and the media and channel it names
if ! mysqladmin ping >/dev/null 2>&1; then
  $SUDO service mariadb start || ($SUDO mysqld_safe --bind-address=127.0.0.1 >/dev/null 2>&1 &)
  for i in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
$SUDO mysql < FennoRix/schema.sql
for h in localhost 127.0.0.1; do
  $SUDO mysql -e "CREATE USER IF NOT EXISTS 'fennorix'@'$h' IDENTIFIED BY 'fennorix'; GRANT ALL ON AD_MEDIA.* TO 'fennorix'@'$h'; GRANT ALL ON AD_BASE.* TO 'fennorix'@'$h';"
done
$SUDO mysql -e "DELETE FROM AD_BASE.Account WHERE cid=2 AND accname='demo-account';
  INSERT INTO AD_BASE.Account (cid,accid,accname,accpass,token,devtoken,mediaid,channelid,clientid,mccname,mccpass,mccclientid,
    budget,balance,errcode,errmsg,quota,pause,deleteflag,createtime,updatetime)
  VALUES (2,6103001,'demo-account','demo-password','demo-token','demo-token',1,1,'','','','',300,5230.5,0,'',50000,0,0,NOW(),NOW());
  DELETE FROM AD_MEDIA.Media WHERE mediaid=1;
  INSERT INTO AD_MEDIA.Media (mediaid,medianame,createtime,updatetime) VALUES (1,'百度',NOW(),NOW());
  DELETE FROM AD_MEDIA.Channel WHERE channelid=1;
  INSERT INTO AD_MEDIA.Channel (mediaid,channelid,channelname,channeltypeid,createtime,updatetime) VALUES (1,1,'百度搜索',1,NOW(),NOW());"
# the default Baidu account (customer 1 of the user admin, whom GetAGDefaultAccount signs in as): the Baidu
# SEM API stand-in answers for its one account, so the default account signs in with that account's name and token
$SUDO mysql -e "DELETE FROM AD_BASE.Account WHERE cid=1 AND accname='demo-account';
  INSERT INTO AD_BASE.Account (cid,accid,accname,accpass,token,devtoken,mediaid,channelid,clientid,mccname,mccpass,mccclientid,
    budget,balance,errcode,errmsg,quota,pause,deleteflag,createtime,updatetime)
  VALUES (1,6103002,'demo-account','demo-password','demo-token','demo-token',1,1,'','','','',300,5230.5,0,'',50000,0,0,NOW(),NOW());"

pids=()
trap 'for pid in "${pids[@]}"; do kill "$pid" 2>/dev/null || true; done' EXIT
for s in Backend BaiduApi SearchPages BaiduConsole; do
  args=""; [ "$s" = SearchPages ] && args="8092 $PWD/CymeLix/run-results.txt"
  (cd "stubs/$s/bin/Debug" && exec mono "$s.exe" $args) &
  pids+=($!)
done
sleep 3

# a browser for the pages the program opens (saved snapshots, the portal links): Debian's NetSurf (with a Chinese font), which
# the program starts as iexplore.exe through stubs/Browser/iexplore.exe. It fetches through the search-results
# stand-in, as the program does, so no page is fetched from outside.
command -v netsurf-gtk >/dev/null && fc-list :lang=zh | grep -q . || { $SUDO apt-get update -qq && $SUDO apt-get install -y -qq netsurf-gtk fonts-wqy-zenhei; }
export PATH="$PWD/stubs/Browser:$PATH" http_proxy=http://127.0.0.1:8092 no_proxy=127.0.0.1,localhost

if [ -n "${DISPLAY:-}" ]; then
  mono CymeLix/bin/Debug/CymeLix.exe
else
  xvfb-run -a mono CymeLix/bin/Debug/CymeLix.exe
fi
