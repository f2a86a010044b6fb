#!/usr/bin/env python3
"""STAND-IN (stubs/): serviço SIBAR da Caixa que registra boletos (ManutencaoCobrancaBancaria/Boleto/Externo), usado por
BoletoAPICaixa.TransmitirXML. Lê o SOAP INCLUI_BOLETO e registra o título: nosso número 14 + número do documento (ou o
informado), código de barras de 44 dígitos (104, moeda 9, fator de vencimento, valor, campo livre SIGCB com o código do
beneficiário) e linha digitável de 47; recusa (COD_RETORNO 1, sem INCLUI_BOLETO) sem autenticação, valor ou com vencimento
anterior à emissão. Uso: python3 caixa_boleto_servidor.py [porta]   (padrão 8799; chave url_inserir_boleto)"""
import sys
from datetime import date
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
import xml.etree.ElementTree as ET


def mod10(numero):
    soma = 0
    for i, d in enumerate(reversed(numero)):
        p = int(d) * (2 if i % 2 == 0 else 1)
        soma += p // 10 + p % 10
    return str((10 - soma % 10) % 10)


def mod11(numero, acima_de_9):
    dv = 11 - sum(int(d) * (2 + i % 8) for i, d in enumerate(reversed(numero))) % 11
    return str(acima_de_9 if dv > 9 else dv)


def registrar(campo):
    if not campo("AUTENTICACAO"):
        return 1, "(1) AUTENTICACAO NAO INFORMADA", None
    beneficiario = "".join(c for c in campo("CODIGO_BENEFICIARIO") if c.isdigit())[-6:].zfill(6)
    vencimento = date.fromisoformat(campo("DATA_VENCIMENTO"))
    if vencimento < date.fromisoformat(campo("DATA_EMISSAO")):
        return 1, "(3) DATA DE VENCIMENTO ANTERIOR A DATA DE EMISSAO", None
    valor = round(float(campo("VALOR") or 0) * 100)
    if valor <= 0 or int(beneficiario) == 0:
        return 1, "(2) VALOR OU BENEFICIARIO INVALIDO", None
    nosso = campo("NOSSO_NUMERO").strip("0") and campo("NOSSO_NUMERO").zfill(17) or "14" + campo("NUMERO_DOCUMENTO").zfill(15)
    livre = beneficiario + mod11(beneficiario, 0) + nosso[2:5] + nosso[0] + nosso[5:8] + nosso[1] + nosso[8:17]
    livre += mod11(livre, 0)
    fator = str(((vencimento - date(1997, 10, 7)).days - 1000) % 9000 + 1000)
    barras = "1049" + fator + str(valor).zfill(10) + livre
    barras = barras[:4] + mod11(barras, 1) + barras[4:]
    c1, c2, c3 = "1049" + livre[:5], livre[5:15], livre[15:]
    linha = c1 + mod10(c1) + c2 + mod10(c2) + c3 + mod10(c3) + barras[4] + barras[5:19]
    return 0, "(0) OPERACAO EFETUADA", (barras, linha, nosso)


class Servico(BaseHTTPRequestHandler):
    def do_POST(self):
        pedido = ET.fromstring(self.rfile.read(int(self.headers.get("Content-Length", 0))))
        campo = lambda nome: next((e.text or "" for e in pedido.iter() if e.tag.split("}")[-1] == nome), "")
        codigo, mensagem, boleto = registrar(campo)
        inclui = "" if boleto is None else (
            "<INCLUI_BOLETO><CODIGO_BARRAS>%s</CODIGO_BARRAS><LINHA_DIGITAVEL>%s</LINHA_DIGITAVEL><NOSSO_NUMERO>%s</NOSSO_NUMERO>"
            "<URL>http://127.0.0.1:%d/boleto/%s</URL><QRCODE></QRCODE><URL_QRCODE></URL_QRCODE></INCLUI_BOLETO>"
            % (boleto + (self.server.server_port, boleto[2])))
        resposta = ("<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\"><soapenv:Body>"
                    "<manutencaocobrancabancaria:SERVICO_SAIDA xmlns:manutencaocobrancabancaria=\"http://caixa.gov.br/sibar/manutencao_cobranca_bancaria/boleto/externo\">"
                    "<COD_RETORNO>00</COD_RETORNO><ORIGEM_RETORNO>MANUTENCAO_COBRANCA_BANCARIA</ORIGEM_RETORNO><DADOS><CONTROLE_NEGOCIAL>"
                    "<ORIGEM_RETORNO>SIGCB</ORIGEM_RETORNO><COD_RETORNO>%d</COD_RETORNO><MENSAGENS><RETORNO>%s</RETORNO></MENSAGENS>"
                    "</CONTROLE_NEGOCIAL>%s</DADOS></manutencaocobrancabancaria:SERVICO_SAIDA></soapenv:Body></soapenv:Envelope>"
                    % (codigo, mensagem, inclui)).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(resposta)))
        self.end_headers()
        self.wfile.write(resposta)

    log_message = lambda *args: None


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8799), Servico).serve_forever()
