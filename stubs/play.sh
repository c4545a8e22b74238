#!/usr/bin/env bash
# Starts the game server stand-in in the background, then the game (the host's stand-in) on this
# terminal: type player commands, one a line. The server stops when the game ends.
cd "$(dirname "$0")/.."
export GAME_SERVER_PORT=${GAME_SERVER_PORT:-5080}
export GAME_SERVER=${GAME_SERVER:-http://127.0.0.1:$GAME_SERVER_PORT}
dotnet build stubs/GameServer -v q -nologo >/dev/null && dotnet build stubs/Player -v q -nologo >/dev/null || exit 1
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
dotnet stubs/Player/bin/Debug/net10.0/Player.dll
