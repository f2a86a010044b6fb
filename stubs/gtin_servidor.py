#!/usr/bin/env python3
"""STAND-IN (stubs/): web service SOAP 1.2 da SEFAZ de consulta de GTIN (ccgConsGTIN) usado por consultarGTIN.
Confere o dígito verificador do GTIN pedido e responde retConsGTIN com os dados do produto da tabela abaixo,
"GTIN não encontrado" (outro GTIN válido) ou "GTIN inválido" (dígito errado).
Uso: python3 gtin_servidor.py [porta]   (padrão 8783; o programa chega aqui pela chave WsConsultaGTIN do Welralio.exe.config)"""
import re
import sys
from datetime import datetime
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

# GTIN: (tipo, descrição, NCM, CEST)
PRODUTOS = {
    "7891000315507": ("GTIN-13", "LEITE EM PO NINHO INTEGRAL 400G", "04022110", "1700300"),
    "7894900011517": ("GTIN-13", "REFRIGERANTE COCA-COLA 2L", "22021000", "0300700"),
}


def digito_confere(gtin):
    if not re.fullmatch(r"\d{8}|\d{12,14}", gtin):
        return False
    soma = sum(int(c) * (3 if i % 2 == 0 else 1) for i, c in enumerate(reversed(gtin[:-1])))
    return (10 - soma % 10) % 10 == int(gtin[-1])


def responder(gtin):
    if not digito_confere(gtin):
        campos = "<cStat>9491</cStat><xMotivo>Rejeição: GTIN inválido</xMotivo>"
    elif gtin not in PRODUTOS:
        campos = "<cStat>9494</cStat><xMotivo>Rejeição: GTIN não encontrado</xMotivo>"
    else:
        tipo, nome, ncm, cest = PRODUTOS[gtin]
        campos = ("<cStat>9490</cStat><xMotivo>Consulta realizada com sucesso</xMotivo>"
                  "<GTIN>%s</GTIN><tpGTIN>%s</tpGTIN><xProd>%s</xProd><NCM>%s</NCM><CEST>%s</CEST>"
                  % (gtin, tipo, escape(nome), ncm, cest))
    return ('<retConsGTIN versao="1.00" xmlns="http://www.portalfiscal.inf.br/nfe"><verAplic>SUBSTITUTO</verAplic>'
            '%s<dhResp>%s</dhResp></retConsGTIN>' % (campos, datetime.now().strftime("%Y-%m-%dT%H:%M:%S-03:00")))


class Servico(BaseHTTPRequestHandler):
    def do_POST(self):
        corpo = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8")
        achado = re.search(r"<GTIN>([^<]*)</GTIN>", corpo)
        resposta = ('<?xml version="1.0" encoding="utf-8"?>'
                    '<soap12:Envelope xmlns:soap12="http://www.w3.org/2003/05/soap-envelope"><soap12:Body>'
                    '<nfeResultMsg xmlns="http://www.portalfiscal.inf.br/nfe/wsdl/ccgConsGtin">%s</nfeResultMsg>'
                    '</soap12:Body></soap12:Envelope>' % responder(achado.group(1).strip() if achado else "")).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/soap+xml; charset=utf-8")
        self.end_headers()
        self.wfile.write(resposta)  # HTTP/1.0: a resposta termina quando a conexão fecha

    log_message = lambda *args: None


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8783), Servico).serve_forever()
