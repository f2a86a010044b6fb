#!/usr/bin/env python3
"""STAND-IN (stubs/): servidor de imagens de produtos e clientes do fornecedor, usado por wsConsumirImagens.
POST /imagens/Produtos ou /imagens/Clientes (form): tipo 1 guarda image_ (base64) por empresa_id e cod_produto/id_cliente,
tipo 0 devolve a imagem guardada (corpo vazio se não há), tipo 2 a apaga (404 se não havia). Só em memória.
Uso: python3 imagens_servidor.py [porta]   (padrão 8784; o programa chega aqui pela chave ServidorImagens do Welralio.exe.config)"""
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs

IMAGENS = {}


class Servidor(BaseHTTPRequestHandler):
    def do_POST(self):
        campos = parse_qs(self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8"), keep_blank_values=True)
        valor = lambda nome: campos.get(nome, [""])[0]
        chave = (self.path.lower(), valor("empresa_id"), valor("cod_produto") or valor("id_cliente"))
        status, corpo = 200, ""
        if valor("tipo") == "1" and valor("image_"):
            IMAGENS[chave] = valor("image_")
        elif valor("tipo") == "0":
            corpo = IMAGENS.get(chave, "")
        elif valor("tipo") != "2" or IMAGENS.pop(chave, None) is None:
            status, corpo = 404, "**Imagem não encontrada"
        self.send_response(status)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.end_headers()
        self.wfile.write(corpo.encode("utf-8"))

    log_message = lambda *args: None


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8784), Servidor).serve_forever()
