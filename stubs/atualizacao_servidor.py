#!/usr/bin/env python3
"""STAND-IN (stubs/): servidor de atualização do fornecedor (Ge_00_01.verifica_dll e Download, download_arquivos).
Serve os arquivos da pasta de publicação e da sua subpasta downgrade/, cada um com a sua data em Last-Modified
(o "?1" do download é ignorado); arquivo que não está lá: 404.
Uso: python3 atualizacao_servidor.py [porta] [pasta]   (padrão 8790 e /tmp/welralio_atualizacoes; chave ServidorAtualizacao)"""
import functools
import os
import sys
from http.server import SimpleHTTPRequestHandler, ThreadingHTTPServer


class Servidor(SimpleHTTPRequestHandler):
    log_message = lambda *args: None


if __name__ == "__main__":
    pasta = sys.argv[2] if len(sys.argv) > 2 else "/tmp/welralio_atualizacoes"
    os.makedirs(os.path.join(pasta, "downgrade"), exist_ok=True)
    porta = int(sys.argv[1]) if len(sys.argv) > 1 else 8790
    ThreadingHTTPServer(("127.0.0.1", porta), functools.partial(Servidor, directory=pasta)).serve_forever()
