#!/usr/bin/env bash
# Substitui o certificado digital A1 do emitente (CT-e): cria um certificado autoassinado com o sujeito
# "CN=Welralio Teste CTe" (o Settings.certificado_nfe dos testes) e o põe, com a chave, no repositório My do Mono.
set -euo pipefail
sujeito="Welralio Teste CTe"
case "$(certmgr -list -c My 2>/dev/null)" in *"CN=$sujeito"*) exit 0;; esac
pasta=$(mktemp -d)
trap 'rm -rf "$pasta"' EXIT
openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=$sujeito" -keyout "$pasta/chave.pem" -out "$pasta/cert.pem" 2>/dev/null
openssl pkcs12 -export -inkey "$pasta/chave.pem" -in "$pasta/cert.pem" -out "$pasta/cert.pfx" -passout pass:teste \
    -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1
certmgr -add -c -p teste My "$pasta/cert.pfx" >/dev/null
