#!/usr/bin/env bash
# Compila e roda os testes num checkout limpo: instala o que falta (Mono, Xvfb, PostgreSQL),
# sobe o PostgreSQL e os substitutos de stubs/ (os servidores na 127.0.0.1 e o certificado de teste), cria o banco welralio_teste a partir de db/ e roda os testes sob xvfb-run.
set -uo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v pg_ctlcluster >/dev/null; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete xvfb xauth postgresql >/dev/null
fi
versao=$(ls /etc/postgresql | sort -n | tail -1)
pg_ctlcluster "$versao" main start 2>/dev/null || true
for i in $(seq 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
bash stubs/certificado_teste.sh
python3 stubs/cep_servidor.py 8781 & cep=$!
python3 stubs/smtp_servidor.py 8725 /tmp/welralio_emails & smtp=$!
python3 stubs/gtin_servidor.py 8783 & gtin=$!
python3 stubs/imagens_servidor.py 8784 & imagens=$!
python3 stubs/nfse_servidor.py 8795 & nfse=$!
python3 stubs/sefaz_cte_servidor.py 8796 & sefaz_cte=$!
python3 stubs/mdfe_servidor.py 8797 & mdfe=$!
python3 stubs/efrete_servidor.py 8798 /tmp/welralio_efrete & efrete=$!
python3 stubs/caixa_boleto_servidor.py 8799 & caixa=$!
python3 stubs/newsletter_servidor.py 8786 & newsletter=$!
python3 stubs/receita_servidor.py 8785 & receita=$!
python3 stubs/atualizacao_servidor.py 8790 /tmp/welralio_atualizacoes & atualizacao=$!
dotnet build stubs/banco_servidor -v q -nologo >/dev/null
conexao="database=welralio_teste;server=127.0.0.1;port=5432;uid=welralio;pwd=welralio;Pooling=False"
mono bin/Debug/banco_servidor.exe 8791 "$conexao" & banco1=$!
mono bin/Debug/banco_servidor.exe 8792 "$conexao" & banco2=$!
trap 'kill $cep $smtp $gtin $imagens $nfse $sefaz_cte $mdfe $efrete $caixa $newsletter $receita $atualizacao $banco1 $banco2 2>/dev/null' EXIT
db/cria_banco.sh welralio_teste >/dev/null 2>&1 || { echo "falha ao criar o banco"; echo "0 passed, 1 failed"; exit 1; }
saida=$(mktemp)
# Uma classe de testes por processo: no Mono, as janelas de um teste entregam mensagens ao primeiro thread de janelas do
# processo, e testes de classes diferentes se prendem uns aos outros; um teste parado por 4 minutos é derrubado e falha
dotnet build tests/Welralio.Tests -v q -nologo 2>&1 | tee "$saida" | grep -E " error " ; status=${PIPESTATUS[0]}
if [ $# -gt 0 ]; then classes="todas"; else classes=$(ls tests/Welralio.Tests/*Tests.cs | xargs -n1 basename | sed 's/\.cs$//'); fi
for classe in $classes; do
    if [ "$classe" = "todas" ]; then filtro=("$@"); else filtro=(--filter "FullyQualifiedName~Welralio.Tests.$classe."); fi
    xvfb-run -a dotnet test tests/Welralio.Tests --no-build --blame-hang-timeout 4m --blame-hang-dump-type none "${filtro[@]}" 2>&1 | tee -a "$saida"
    [ "${PIPESTATUS[0]}" -eq 0 ] || status=1
done
passou=$(grep -E "(Passed|Failed)!" "$saida" | sed -n 's/.*Passed: *\([0-9]*\).*/\1/p' | awk '{s+=$1} END {print s}')
falhou=$(grep -E "(Passed|Failed)!" "$saida" | sed -n 's/.*Failed: *\([0-9]*\),.*/\1/p' | awk '{s+=$1} END {print s}')
echo "${passou:-0} passed, ${falhou:-1} failed"
[ "$status" -eq 0 ] && [ -n "$passou" ]
