#!/usr/bin/env python3
"""STAND-IN (stubs/): páginas públicas de consulta de CNPJ e de CPF da Receita Federal, com captcha, usadas por cnpj_cpf_receita.
Cada página de consulta abre uma sessão (cookie) com viewstate e captcha de 6 caracteres, servido como imagem SVG;
a consulta só é aceita com o viewstate e o captcha da página do mesmo tipo (CNPJ ou CPF). Responde em ISO-8859-1.
Uso: python3 receita_servidor.py [porta]   (padrão 8785; o programa chega aqui pela chave ReceitaFederal do Welralio.exe.config)"""
import random
import string
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

EMPRESAS = {"11222333000181": ("EMPRESA TESTE COMERCIO LTDA", "LOJA TESTE", "RUA DAS FLORES", "100", "SALA 2",
                               "88.210-000", "CENTRO", "PORTO BELO", "SC")}
PESSOAS = {"12345678909": "MARIA DA SILVA TESTE"}
SESSOES = {}  # cookie -> {"pagina": "cnpj"/"cpf", "viewstate": ..., "captcha": ...}
CNPJ, CPF = "/pessoajuridica/cnpj/cnpjreva/", "/aplicacoes/atcta/cpf/"
ERRO_CAPTCHA = "<html><body><b>Erro na Consulta</b><p>Os caracteres da imagem não foram preenchidos corretamente.</p></body></html>"


def sorteio(n):
    return "".join(random.choice(string.ascii_uppercase + string.digits) for _ in range(n))


def tabela(*celulas):
    return "<table><tr>" + "".join("<td>%s</td>" % c for c in celulas) + "</tr></table>"


class Servidor(BaseHTTPRequestHandler):
    def responder(self, corpo, tipo="text/html", cookie=None):
        dados = corpo.encode("iso-8859-1")
        self.send_response(200)
        self.send_header("Content-Type", tipo + "; charset=ISO-8859-1")
        if cookie:
            self.send_header("Set-Cookie", "ASPSESSIONID=%s; path=/" % cookie)
        self.send_header("Content-Length", str(len(dados)))
        self.end_headers()
        self.wfile.write(dados)

    def sessao(self):
        for parte in self.headers.get("Cookie", "").split(";"):
            nome, _, valor = parte.strip().partition("=")
            if nome == "ASPSESSIONID" and valor in SESSOES:
                return SESSOES[valor]
        return {}

    def formulario(self, pagina):
        cookie, captcha = sorteio(12), sorteio(6)
        SESSOES[cookie] = {"pagina": pagina, "viewstate": sorteio(20), "captcha": captcha}
        self.responder("<html><body><form><input type=hidden id=viewstate name=viewstate value='%s'>"
                       "<img border='0' id='imgcaptcha' alt='Imagem com os caracteres anti robô' src='/scripts/captcha.asp?sessao=%s&amp;t=1'>"
                       "</form></body></html>" % (SESSOES[cookie]["viewstate"], cookie), cookie=cookie)

    def do_GET(self):
        url = urlsplit(self.path)
        caminho, consulta = url.path.lower(), parse_qs(url.query)
        if caminho == CNPJ + "cnpjreva_solicitacao2.asp" and "cnpj" not in consulta:
            self.formulario("cnpj")
        elif caminho == CPF + "consultapublica.asp":
            self.formulario("cpf")
        elif caminho == CNPJ + "cnpjreva_solicitacao2.asp":
            self.responder("<html><body>Consulta do CNPJ %s</body></html>" % consulta["cnpj"][0])
        elif caminho == "/scripts/captcha.asp" and consulta.get("sessao", [""])[0] in SESSOES:
            texto = SESSOES[consulta["sessao"][0]]["captcha"]
            self.responder("<svg xmlns='http://www.w3.org/2000/svg' width='180' height='50'><text x='10' y='35' font-size='30'>%s</text></svg>"
                           % texto, "image/svg+xml")
        else:
            self.send_error(404)

    def do_POST(self):
        campos = parse_qs(self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("iso-8859-1"), keep_blank_values=True)
        valor = lambda nome: campos.get(nome, [""])[0]
        caminho, sessao = urlsplit(self.path).path.lower(), self.sessao()
        pagina = {CNPJ + "valida.asp": "cnpj", CPF + "consultapublicaexibir.asp": "cpf"}.get(caminho)
        if pagina is None:
            self.send_error(404)
        elif sessao.get("pagina") != pagina or valor("viewstate") != sessao["viewstate"] or valor("captcha").upper() != sessao["captcha"]:
            self.responder(ERRO_CAPTCHA)
        elif pagina == "cnpj" and valor("cnpj") in EMPRESAS:
            e = EMPRESAS[valor("cnpj")]
            tabelas = [tabela("COMPROVANTE DE INSCRIÇÃO")] * 5 + [tabela("NOME EMPRESARIAL", e[0]), tabela("TÍTULO DO ESTABELECIMENTO", e[1])]
            tabelas += [tabela("-")] * 3 + [tabela("LOGRADOURO", e[2], "NÚMERO", e[3], "COMPLEMENTO", e[4]),
                                           tabela("CEP", e[5], "BAIRRO", e[6], "MUNICÍPIO", e[7], "UF", e[8])]
            self.responder("<html><body>" + "".join(tabelas) + "</body></html>")
        elif pagina == "cpf" and valor("txtCPF") in PESSOAS:
            spans = ["Comprovante de Situação Cadastral no CPF", "No do CPF: " + valor("txtCPF"), "", "", "",
                     "Nome da Pessoa Física: " + PESSOAS[valor("txtCPF")]]
            self.responder("<html><body>" + "".join("<span>%s</span>" % s for s in spans) + "</body></html>")
        else:
            self.responder("<html><body><p>Não existe no cadastro o número informado.</p></body></html>")

    log_message = lambda *args: None


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8785), Servidor).serve_forever()
