#!/usr/bin/env python3
"""STAND-IN (stubs/): servidor SMTP dos avisos por e-mail (cadastro de teste, senha errada, autorização de instalação).
Aceita as mensagens em 127.0.0.1 e grava cada uma, como recebida, num arquivo .eml da pasta dada.
Uso: python3 smtp_servidor.py [porta] [pasta]   (padrão 8725 e /tmp/welralio_emails; chaves smtp_* do Welralio.exe.config)"""
import os
import socketserver
import sys
import time

PASTA = sys.argv[2] if len(sys.argv) > 2 else "/tmp/welralio_emails"


class Sessao(socketserver.StreamRequestHandler):
    def escrever(self, linha):
        self.wfile.write((linha + "\r\n").encode())

    def handle(self):
        self.escrever("220 127.0.0.1 SMTP")
        remetente, destinos = "", []
        while True:
            linha = self.rfile.readline().decode("utf-8", "replace").rstrip("\r\n")
            if not linha:
                return
            comando = linha[:4].upper()
            if comando in ("EHLO", "HELO"):
                self.escrever("250 127.0.0.1")
            elif comando == "MAIL":
                remetente, destinos = linha[10:].strip(), []
                self.escrever("250 OK")
            elif comando == "RCPT":
                destinos.append(linha[8:].strip())
                self.escrever("250 OK")
            elif comando == "DATA":
                self.escrever("354 fim com <CRLF>.<CRLF>")
                dados = []
                while True:
                    l = self.rfile.readline()
                    if l in (b".\r\n", b".\n", b""):
                        break
                    dados.append(l[1:] if l.startswith(b"..") else l)
                os.makedirs(PASTA, exist_ok=True)
                nome = os.path.join(PASTA, "%d_%d.eml" % (time.time() * 1000, os.getpid()))
                with open(nome, "wb") as f:
                    f.write(("X-De: %s\r\nX-Para: %s\r\n" % (remetente, ",".join(destinos))).encode())
                    f.write(b"".join(dados))
                self.escrever("250 OK gravado")
            elif comando == "QUIT":
                self.escrever("221 tchau")
                return
            else:
                self.escrever("250 OK")


if __name__ == "__main__":
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8725), Sessao).serve_forever()
