#!/usr/bin/env python3
"""STAND-IN (stubs/): portal de NFS-e da IPM (nfw_import_upload.php) usado por NFsePortoBelo (Porto Belo e outras cidades de SC).
Recebe o POST multipart (login, senha, cidade, arquivo f1) do RPS ou do cancelamento e responde como o portal:
RPS aceito: <codigo>00001 - Sucesso</codigo> com numero_nfse = 1000 + número do RPS, código verificador tirado do arquivo,
link e data; cancelamento (<situacao>C</situacao>) da NFS-e informada: 00001; sem senha, sem cidade ou XML ilegível: outro código.
Uso: python3 nfse_servidor.py [porta]   (padrão 8795; o programa chega aqui pela chave url_nfse do Welralio.exe.config)"""
import hashlib
import re
import sys
from datetime import datetime
from email.parser import BytesParser
from email.policy import default
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
import xml.etree.ElementTree as ET


def campos(cabecalho, corpo):
    msg = BytesParser(policy=default).parsebytes(b"Content-Type: " + cabecalho.encode() + b"\r\n\r\n" + corpo)
    return {p.get_param("name", header="content-disposition"): p.get_payload(decode=True) for p in msg.iter_parts()}


def mensagem(codigo):
    return "<retorno><mensagem><codigo>%s</codigo></mensagem></retorno>" % codigo


def responder(dados):
    if not dados.get("senha"):
        return mensagem("00002 - Login ou senha inválidos")
    if not dados.get("cidade"):
        return mensagem("00003 - Cidade não informada ou não conveniada")
    arquivo = dados.get("f1") or b""
    try:
        xml = ET.fromstring(arquivo)
    except ET.ParseError:
        return mensagem("00028 - Arquivo XML inválido")
    if xml.findtext("nf/situacao") == "C":
        numero = xml.findtext("nf/numero") or ""
        if not numero.isdigit() or int(numero) <= 1000:
            return mensagem("00071 - NFS-e não encontrada para cancelamento")
        return "<retorno><mensagem><codigo>00001 - Sucesso</codigo></mensagem><numero_nfse>%s</numero_nfse><situacao_codigo_nfse>2</situacao_codigo_nfse></retorno>" % numero
    rps = re.sub(r"\D", "", xml.findtext(".//nro_recibo_provisorio") or "")
    if not rps:
        return mensagem("00045 - Número do RPS não informado")
    numero = 1000 + int(rps)
    return ("<retorno><mensagem><codigo>00001 - Sucesso</codigo></mensagem><numero_nfse>%d</numero_nfse>"
            "<cod_verificador_autenticidade>%s</cod_verificador_autenticidade><link_nfse>http://127.0.0.1/nfse/%d</link_nfse>"
            "<data_nfse>%s</data_nfse></retorno>" % (numero, hashlib.sha1(arquivo).hexdigest()[:16].upper(), numero,
                                                      datetime.now().strftime("%d/%m/%Y")))


class Servico(BaseHTTPRequestHandler):
    def do_POST(self):
        corpo = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        dados = {k: (v.decode("utf-8") if k != "f1" else v) for k, v in campos(self.headers["Content-Type"], corpo).items()}
        resposta = ("<?xml version='1.0' encoding='iso-8859-1'?>" + responder(dados)).encode("iso-8859-1")
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=iso-8859-1")
        self.end_headers()
        self.wfile.write(resposta)

    log_message = lambda *args: None


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8795), Servico).serve_forever()
