#!/bin/bash
# Installs what this machine lacks, builds everything, starts a throwaway MariaDB on 127.0.0.1
# and runs every test. Usage: ./test.sh   (as root, or with the packages already installed)
set -e -o pipefail
cd "$(dirname "$0")"
need=""
for p in mono-devel libmono-sqlite4.0-cil mariadb-server xvfb xauth gcc; do
	dpkg -s $p >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
	apt-get update -qq
	DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi

export XBOT_MYSQL_HOST=127.0.0.1 XBOT_MYSQL_PORT=${XBOT_MYSQL_PORT:-3306} XBOT_MYSQL_DB=xbot_test XBOT_MYSQL_USER=xbot
# the next free port from there, should another server hold it
while (echo > /dev/tcp/127.0.0.1/$XBOT_MYSQL_PORT) 2>/dev/null; do XBOT_MYSQL_PORT=$((XBOT_MYSQL_PORT + 1)); done
DBDIR=$(mktemp -d)
mariadb-install-db --datadir=$DBDIR --user=root >/dev/null
mariadbd --datadir=$DBDIR --socket=$DBDIR/sock --port=$XBOT_MYSQL_PORT --bind-address=127.0.0.1 --user=root >$DBDIR/log 2>&1 &
DBPID=$!
trap 'kill $DBPID 2>/dev/null; wait $DBPID 2>/dev/null; rm -rf $DBDIR' EXIT
for i in $(seq 60); do mariadb-admin --socket=$DBDIR/sock -uroot ping >/dev/null 2>&1 && break; sleep 1; done
mariadb --socket=$DBDIR/sock -uroot -e "CREATE DATABASE xbot_test;
	CREATE USER 'xbot'@'localhost'; CREATE USER 'xbot'@'127.0.0.1';
	GRANT ALL ON *.* TO 'xbot'@'localhost'; GRANT ALL ON *.* TO 'xbot'@'127.0.0.1';"

dotnet build xbot.slnx -nologo -v q
PACKAGES=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
RUNNER=${PACKAGES%/}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
passed=0; failed=0; rc=0
for dll in tests/*/bin/Debug/net48/*.Tests.dll; do
	xvfb-run -a mono $RUNNER $dll -noshadow | tee $DBDIR/out || rc=1
	t=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*' $DBDIR/out | tail -1 | grep -o '[0-9]\+' | tr '\n' ' ' || true)
	set -- $t
	passed=$((passed + ${1:-0} - ${3:-0})); failed=$((failed + ${2:-0} + ${3:-0}))
done
echo "tests: $passed passed, $failed failed"
exit $rc
