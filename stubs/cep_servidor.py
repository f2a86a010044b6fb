#!/usr/bin/env python3
"""STAND-IN (stubs/): serviço SOAP de consulta de CEP (CEPService.obterLogradouroAuth) usado pelo cadastro de empresa.
Responde em 127.0.0.1 com "logradouro, bairro, cidade, UF" para os CEPs da tabela abaixo, ou "CEP ... não encontrado".
Uso: python3 cep_servidor.py [porta]   (padrão 8781; o programa chega aqui pela chave WsCep do Welralio.exe.config)"""
import re
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

CEPS = {
    "88210000": "Avenida Governador Celso Ramos, Centro, Porto Belo, SC",
    "01001000": "Praça da Sé, Sé, São Paulo, SP",
    "13010001": "Rua Barão de Jaguara, Centro, Campinas, SP",
    "80010000": "Praça Tiradentes, Centro, Curitiba, PR",
    "20010000": "Rua Primeiro de Março, Centro, Rio de Janeiro, RJ",
}


def responder(cep):
    if not re.fullmatch(r"\d{8}", cep):
        return "CEP %s não está no formato correto" % cep
    return CEPS.get(cep, "CEP %s não encontrado" % cep)


class Servico(BaseHTTPRequestHandler):
    def do_POST(self):
        corpo = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8")
        achado = re.search(r"<cep[^>]*>([^<]*)</cep>", corpo)
        texto = responder(achado.group(1).strip() if achado else "")
        resposta = ('<?xml version="1.0" encoding="utf-8"?>'
                    '<soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/" '
                    'xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema" '
                    'soap:encodingStyle="http://schemas.xmlsoap.org/soap/encoding/"><soap:Body>'
                    '<ns1:obterLogradouroAuthResponse xmlns:ns1="urn:http://www.byjg.com.br">'
                    '<return xsi:type="xsd:string">%s</return></ns1:obterLogradouroAuthResponse>'
                    '</soap:Body></soap:Envelope>' % escape(texto)).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(resposta)))
        self.end_headers()
        self.wfile.write(resposta)

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8781), Servico).serve_forever()
