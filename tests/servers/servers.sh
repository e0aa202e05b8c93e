#!/usr/bin/env bash
# Loopback FTP, FTPS (pyftpdlib) and SFTP (OpenSSH) servers for the file-manager tests and the example.
#   tests/servers/servers.sh start|stop       (or source it: it exports the settings below, then call start/stop)
# Hosts, ports, users and folders come from these variables (defaults in brackets):
#   FTP_TEST_HOST [127.0.0.1], FTP_TEST_PORT [2121], FTPS_TEST_PORT [2990], SFTP_TEST_PORT [2222],
#   FTP_TEST_USER [ftptest], FTP_TEST_PASSWORD [ftptest-pw], SFTP_TEST_USER [ftptest],
#   SFTP_TEST_PASSWORD [ftptest-pw], TEST_SERVERS_DIR [/tmp/ftpmanagerlite-servers]
: "${FTP_TEST_HOST:=127.0.0.1}" "${FTP_TEST_PORT:=2121}" "${FTPS_TEST_PORT:=2990}" "${SFTP_TEST_PORT:=2222}"
: "${FTP_TEST_USER:=ftptest}" "${FTP_TEST_PASSWORD:=ftptest-pw}" "${SFTP_TEST_USER:=ftptest}" "${SFTP_TEST_PASSWORD:=ftptest-pw}"
: "${TEST_SERVERS_DIR:=/tmp/ftpmanagerlite-servers}"
export FTP_TEST_HOST FTP_TEST_PORT FTPS_TEST_PORT SFTP_TEST_PORT FTP_TEST_USER FTP_TEST_PASSWORD SFTP_TEST_USER SFTP_TEST_PASSWORD TEST_SERVERS_DIR
D="$TEST_SERVERS_DIR"

wait_port() {
    for _ in $(seq 1 50); do
        (exec 3<>"/dev/tcp/$FTP_TEST_HOST/$1") 2>/dev/null && return 0
        sleep 0.1
    done
    echo "server on port $1 did not start" >&2; return 1
}

start() {
    stop
    mkdir -p "$D/ftp" "$D/ftps" /run/sshd
    # FTP: Debian's pyftpdlib as it comes.
    /usr/bin/python3 -m pyftpdlib -i "$FTP_TEST_HOST" -p "$FTP_TEST_PORT" -w -d "$D/ftp" \
        -u "$FTP_TEST_USER" -P "$FTP_TEST_PASSWORD" >"$D/ftp.log" 2>&1 &
    echo $! >"$D/ftp.pid"
    # FTPS (explicit, AUTH TLS): pyftpdlib's TLS handler with a self-signed certificate made now.
    openssl req -x509 -newkey rsa:2048 -nodes -days 2 -subj "/CN=$FTP_TEST_HOST" \
        -keyout "$D/ftps.key" -out "$D/ftps.crt" 2>/dev/null
    /usr/bin/python3 - "$FTP_TEST_HOST" "$FTPS_TEST_PORT" "$D/ftps" "$FTP_TEST_USER" "$FTP_TEST_PASSWORD" "$D/ftps.crt" "$D/ftps.key" \
        >"$D/ftps.log" 2>&1 <<'PY' &
import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import TLS_FTPHandler
from pyftpdlib.servers import FTPServer
host, port, root, user, password, cert, key = sys.argv[1:]
auth = DummyAuthorizer()
auth.add_user(user, password, root, perm="elradfmwMT")
TLS_FTPHandler.authorizer, TLS_FTPHandler.certfile, TLS_FTPHandler.keyfile = auth, cert, key
FTPServer((host, int(port)), TLS_FTPHandler).serve_forever()
PY
    echo $! >"$D/ftps.pid"
    # SFTP: the system's sshd with its own config and host key, and a test user with a password.
    id "$SFTP_TEST_USER" >/dev/null 2>&1 || useradd -m -s /bin/sh "$SFTP_TEST_USER"
    echo "$SFTP_TEST_USER:$SFTP_TEST_PASSWORD" | chpasswd
    [ -f "$D/ssh_host_ed25519_key" ] || ssh-keygen -q -t ed25519 -N "" -f "$D/ssh_host_ed25519_key"
    cat >"$D/sshd_config" <<CFG
ListenAddress $FTP_TEST_HOST
Port $SFTP_TEST_PORT
HostKey $D/ssh_host_ed25519_key
PidFile $D/sshd.pid
PasswordAuthentication yes
KbdInteractiveAuthentication no
UsePAM no
StrictModes no
AllowUsers $SFTP_TEST_USER
Subsystem sftp internal-sftp
CFG
    /usr/sbin/sshd -f "$D/sshd_config" -E "$D/sshd.log"
    wait_port "$FTP_TEST_PORT"; wait_port "$FTPS_TEST_PORT"; wait_port "$SFTP_TEST_PORT"
}

stop() {
    for f in ftp ftps sshd; do
        if [ -f "$D/$f.pid" ]; then kill "$(cat "$D/$f.pid")" 2>/dev/null || true; rm -f "$D/$f.pid"; fi
    done
}

if [ "${BASH_SOURCE[0]}" = "$0" ]; then
    set -euo pipefail
    case "${1:-}" in
        start) start ;;
        stop) stop ;;
        *) echo "usage: $0 start|stop" >&2; exit 2 ;;
    esac
fi
