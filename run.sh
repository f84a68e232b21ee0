#!/usr/bin/env bash
# The project's commands (README.md):
#   ./run.sh test                      install what is missing, build, run every test
#   ./run.sh kszkol                    start KSzkol
#   ./run.sh example [backup|restore FILE]   run LORBEVIO's example against MariaDB on this machine
set -euo pipefail
cd "$(dirname "$0")"
SUDO=$([ "$(id -u)" = 0 ] || echo sudo)
# The code writes Windows paths (Application.StartupPath + @"\temp.doc"); Mono maps them.
export MONO_IOMAP=all
# Stand-ins for Windows' cmd and mysql.exe and for the print command lpr (stubs/commands, README.md).
export PATH="$PWD/stubs/commands:$PATH"
# dotnet's messages in English, so that the test summary below can be read.
export DOTNET_CLI_UI_LANGUAGE=en
# MariaDB that the tests and the example use.
export LORBEVIO_HOST=127.0.0.1 LORBEVIO_USER=lorbevio LORBEVIO_PASSWORD=lorbevio

install() {
    local need=""
    command -v mono >/dev/null || need="$need mono-complete"
    command -v xvfb-run >/dev/null || need="$need xvfb xauth"
    command -v mariadbd >/dev/null || need="$need mariadb-server mariadb-client"
    command -v gcc >/dev/null || need="$need gcc"
    if [ -n "$need" ]; then
        $SUDO apt-get update -qq
        DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq $need >/dev/null
    fi
}

start_mariadb() {
    $SUDO mysqladmin ping >/dev/null 2>&1 || $SUDO service mariadb start >/dev/null
    $SUDO mysql -e "CREATE USER IF NOT EXISTS '$LORBEVIO_USER'@'%' IDENTIFIED BY '$LORBEVIO_PASSWORD';
        GRANT ALL ON *.* TO '$LORBEVIO_USER'@'%'; CREATE DATABASE IF NOT EXISTS lorbevio_example;"
}

build() {
    dotnet build KSzkol.sln -nologo -v q "$@" | grep -E "error|Build succeeded" || true
    [ "${PIPESTATUS[0]}" = 0 ]
}

gui() {
    if [ -n "${DISPLAY:-}" ]; then "$@"; else xvfb-run -a "$@"; fi
}

case "${1:-}" in
    test)
        install; start_mariadb; build
        log=$(mktemp)
        set +e
        xvfb-run -a dotnet test KSzkol.sln --no-build 2>&1 | tee "$log"
        rc=${PIPESTATUS[0]}
        set -e
        passed=$(grep -oE 'Passed: +[0-9]+' "$log" | awk '{s+=$2} END {print s+0}')
        failed=$(grep -oE 'Failed: +[0-9]+' "$log" | awk '{s+=$2} END {print s+0}')
        echo "$passed passed, $failed failed"
        [ "$rc" = 0 ] && [ "$failed" = 0 ] ;;
    kszkol)
        install; build
        cd KSzkol/bin/Debug/net48 && gui mono KSzkol.exe ;;
    example)
        install; start_mariadb; build
        shift
        cd LORBEVIO/example/bin/Debug/net48
        gui mono Example.exe "$LORBEVIO_HOST" "$LORBEVIO_USER" "$LORBEVIO_PASSWORD" lorbevio_example "$@" ;;
    *)
        sed -n '2,5p' "$0"; exit 2 ;;
esac
