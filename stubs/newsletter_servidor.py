#!/usr/bin/env python3
"""STAND-IN (stubs/): página do modelo da mala direta (newsletter) do fornecedor, baixada por EnviaNewsLetter.
GET de um .html sob /pdv/assets/maladireta/ devolve a página HTML desse modelo (em UTF-8, sem charset no cabeçalho); outro caminho, 404.
Uso: python3 newsletter_servidor.py [porta]   (padrão 8786; o programa chega aqui pela chave newsletter_modelo do Welralio.exe.config)"""
import html
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer


class Servidor(BaseHTTPRequestHandler):
    def do_GET(self):
        pasta, _, modelo = self.path.rpartition("/")
        if pasta != "/pdv/assets/maladireta" or not modelo.endswith(".html"):
            self.send_error(404)
            return
        corpo = ("<html><body><h1>Welnozo: sistema para empresas</h1><p>Emissão de NF-e, CT-e e SAT.</p>"
                 "<p>Modelo %s</p></body></html>" % html.escape(modelo[:-5])).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/html")
        self.send_header("Content-Length", str(len(corpo)))
        self.end_headers()
        self.wfile.write(corpo)

    log_message = lambda *args: None


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8786), Servidor).serve_forever()
