#!/usr/bin/env bash
# Cria o banco do Welralio a partir de db/: usuário e senha welralio, banco $1 (padrão welralio), DateStyle DMY.
# Roda como root (usa o usuário postgres do sistema); o servidor PostgreSQL já deve estar no ar.
set -euo pipefail
banco="${1:-welralio}"
pasta="$(cd "$(dirname "$0")" && pwd)"
psql_pg() { su postgres -c "psql -v ON_ERROR_STOP=1 -q $*"; }
psql_pg "-tc \"SELECT 1 FROM pg_roles WHERE rolname='welralio'\"" | grep -q 1 || psql_pg "-c \"CREATE ROLE welralio LOGIN PASSWORD 'welralio'\""
psql_pg "-c \"DROP DATABASE IF EXISTS $banco\""
psql_pg "-c \"CREATE DATABASE $banco OWNER welralio\""
# O Npgsql pede DateStyle ISO ao conectar, o que volta à ordem do servidor: a ordem DMY fica no servidor
psql_pg "-c \"ALTER SYSTEM SET DateStyle = 'ISO, DMY'\" -c \"SELECT pg_reload_conf()\"" >/dev/null
for f in schema.sql dados.sql; do
    PGPASSWORD=welralio psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U welralio -d "$banco" -f "$pasta/$f"
done
