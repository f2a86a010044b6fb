#!/usr/bin/env bash
# Sobe os substitutos de stubs/ (os servidores na 127.0.0.1), compila e abre o programa (janela real; sob xvfb-run quando não há tela) contra o banco welralio criado de db/.
# Na primeira vez (ou com --novo-banco) cria o banco. Precisa de Mono e PostgreSQL (testar.sh os instala).
set -euo pipefail
cd "$(dirname "$0")"
versao=$(ls /etc/postgresql | sort -n | tail -1)
pg_ctlcluster "$versao" main start 2>/dev/null || true
for i in $(seq 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
if [ "${1:-}" = "--novo-banco" ] || ! su postgres -c "psql -lqt" | cut -d'|' -f1 | grep -qw welralio; then
    db/cria_banco.sh welralio
fi
bash stubs/certificado_teste.sh
mkdir -p "$HOME/Desktop"   # a janela de abrir arquivo do Mono começa na Área de Trabalho e, sem ela, só mostra um erro
python3 stubs/cep_servidor.py 8781 2>/dev/null &
python3 stubs/smtp_servidor.py 8725 /tmp/welralio_emails 2>/dev/null &
python3 stubs/gtin_servidor.py 8783 2>/dev/null &
python3 stubs/imagens_servidor.py 8784 2>/dev/null &
python3 stubs/nfse_servidor.py 8795 2>/dev/null &
python3 stubs/sefaz_cte_servidor.py 8796 2>/dev/null &
python3 stubs/mdfe_servidor.py 8797 2>/dev/null &
python3 stubs/efrete_servidor.py 8798 /tmp/welralio_efrete 2>/dev/null &
python3 stubs/caixa_boleto_servidor.py 8799 2>/dev/null &
python3 stubs/newsletter_servidor.py 8786 2>/dev/null &
python3 stubs/receita_servidor.py 8785 2>/dev/null &
python3 stubs/atualizacao_servidor.py 8790 /tmp/welralio_atualizacoes 2>/dev/null &
dotnet build Welralio/Welralio.csproj -v q -nologo
dotnet build stubs/banco_servidor -v q -nologo
conexao="database=welralio;server=127.0.0.1;port=5432;uid=welralio;pwd=welralio;Pooling=False"
mono bin/Debug/banco_servidor.exe 8791 "$conexao" 2>/dev/null &
mono bin/Debug/banco_servidor.exe 8792 "$conexao" 2>/dev/null &
cd bin/Debug
if [ -n "${DISPLAY:-}" ]; then exec mono Welralio.exe; else exec xvfb-run -a -s "-screen 0 1280x900x24" mono Welralio.exe; fi
