#!/bin/bash
# Builds when needed, starts the chat server stand-in (stubs/chatserver) on 127.0.0.1:6112 and the
# bot from its output folder, where it keeps xbotconfig.xml, xbotdb.mdb and its log.
# Usage: ./start.sh   (under a desktop, or: xvfb-run -a ./start.sh)
set -e
cd "$(dirname "$0")"
dotnet build xbot.slnx -nologo -v q
mono stubs/chatserver/bin/Debug/net48/chatserver.exe 6112 &
CHAT=$!
trap 'kill $CHAT 2>/dev/null' EXIT
cd xbot/bin/Debug/net48
mono xbot.exe
