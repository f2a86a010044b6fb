#!/usr/bin/env python3
"""STAND-IN (stubs/): web services SOAP do e-Frete (CIOT) usados por Welralio.classes.CIOT.e_frete_ciot: login, motoristas,
proprietários, veículos e a operação de transporte (abrir, cancelar, PDF, pagamentos, viagens).
Grava cada pedido recebido (<n>-<operação>.xml) na pasta dada e responde Sucesso ou Excecao {Codigo, Mensagem} conforme o
que foi enviado: confere CPF/CNPJ, placa e código de município; abre a operação com o CIOT tirado do contratado e do número
da operação do cliente, e só cancela, dá o PDF ou aceita pagamentos e viagens de operação aberta e não cancelada.
Uso: python3 efrete_servidor.py [porta] [pasta]   (padrão 8798 e /tmp/welralio_efrete; chave url_efrete do Welralio.exe.config)"""
import base64
import hashlib
import itertools
import os
import re
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
import xml.etree.ElementTree as ET

PASTA = sys.argv[2] if len(sys.argv) > 2 else "/tmp/welralio_efrete"
XSI_NIL = "{http://www.w3.org/2001/XMLSchema-instance}nil"
operacoes = {}   # CIOT -> {"cancelada": bool}
sequencia = itertools.count(1)
trava = threading.Lock()


def local(no):
    return no.tag.split("}")[-1]


def filho(no, caminho):
    for nome in caminho.split("/"):
        no = next((f for f in (no if no is not None else []) if local(f) == nome), None)
    return no


def texto(no, caminho):
    achado = filho(no, caminho)
    return (achado.text or "").strip() if achado is not None else ""


def digitos_conferem(numero):
    numero = numero.zfill(11) if len(numero) <= 11 else numero.zfill(14)
    pesos = ([10, 9, 8, 7, 6, 5, 4, 3, 2], [11, 10, 9, 8, 7, 6, 5, 4, 3, 2]) if len(numero) == 11 else \
        ([5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2], [6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2])
    for n, peso in enumerate(pesos):
        resto = sum(int(c) * p for c, p in zip(numero, peso)) % 11
        if int(numero[len(peso)]) != (0 if resto < 2 else 11 - resto):
            return False
    return len(set(numero)) > 1


def municipio_confere(codigo):
    return re.fullmatch(r"[1-5]\d{6}", codigo) is not None


def responder(operacao, pedido):
    """(Sucesso, campos a mais, código do erro, mensagem)"""
    if operacao == "Login":
        if not texto(pedido, "Usuario") or not texto(pedido, "Senha"):
            return False, "", "LOGIN", "Usuário ou senha inválidos"
        return True, "", "", ""
    if operacao == "Gravar":
        veiculo = filho(pedido, "Veiculo")
        if veiculo is not None:
            if not re.fullmatch(r"[A-Z]{3}\d[A-Z0-9]\d{2}", texto(veiculo, "Placa")):
                return False, "", "VEI01", "Placa inválida"
            if not municipio_confere(texto(veiculo, "CodigoMunicipio")) or texto(veiculo, "RNTRC") in ("", "0"):
                return False, "", "VEI02", "Município ou RNTRC inválido"
            return True, "", "", ""
        documento = texto(pedido, "CPF") or texto(pedido, "CNPJ")
        if not digitos_conferem(documento):
            return False, "", "CAD01", "CPF/CNPJ inválido"
        if not municipio_confere(texto(pedido, "Endereco/CodigoMunicipio")):
            return False, "", "CAD02", "Código do município inválido"
        if texto(pedido, "CPF") and texto(pedido, "CNH") in ("", "0"):
            return False, "", "CAD03", "CNH não informada"
        return True, "", "", ""
    if operacao == "AdicionarOperacaoTransporte":
        veiculos = filho(pedido, "Veiculos")
        if veiculos is None or len(veiculos) == 0 or any(v.get(XSI_NIL) == "true" or not texto(v, "Placa") for v in veiculos):
            return False, "", "OT01", "Veículo sem placa na operação"
        if not digitos_conferem(texto(pedido, "Contratado/CpfOuCnpj")) or not digitos_conferem(texto(pedido, "Motorista/CpfOuCnpj")):
            return False, "", "OT02", "CPF/CNPJ do contratado ou do motorista inválido"
        ciot = str(int(hashlib.sha1((texto(pedido, "Contratado/CpfOuCnpj") + "|" + texto(pedido, "IdOperacaoCliente")).encode()).hexdigest(), 16) % 10 ** 12).zfill(12)
        if ciot in operacoes and not operacoes[ciot]["cancelada"]:
            return False, "", "OT03", "Operação já aberta com o CIOT %s" % ciot
        operacoes[ciot] = {"cancelada": False}
        return True, "<CodigoIdentificacaoOperacao>%s</CodigoIdentificacaoOperacao>" % ciot, "", ""
    ciot = texto(pedido, "CodigoIdentificacaoOperacao")
    if ciot not in operacoes:
        return False, "", "OT04", "Operação %s não encontrada" % ciot
    if operacoes[ciot]["cancelada"]:
        return False, "", "OT05", "Operação %s cancelada" % ciot
    if operacao == "CancelarOperacaoTransporte":
        if not texto(pedido, "Motivo"):
            return False, "", "OT06", "Motivo do cancelamento não informado"
        operacoes[ciot]["cancelada"] = True
        return True, "", "", ""
    if operacao == "ObterOperacaoTransportePdf":
        pdf = ("%%PDF-1.4\n%% Operacao de transporte CIOT %s\n%%%%EOF\n" % ciot).encode()
        return True, "<Pdf>%s</Pdf>" % base64.b64encode(pdf).decode(), "", ""
    if operacao == "AdicionarPagamento":
        pagamentos = filho(pedido, "Pagamentos")
        if pagamentos is None or len(pagamentos) == 0 or any(not texto(p, "IdPagamentoCliente") or float(texto(p, "Valor") or 0) <= 0 for p in pagamentos):
            return False, "", "PG01", "Pagamento sem identificação ou valor"
        return True, "", "", ""
    if operacao == "AdicionarViagem":
        viagens = filho(pedido, "Viagens")
        if viagens is None or len(viagens) == 0 or any(not municipio_confere(texto(v, "CodigoMunicipioOrigem")) or not municipio_confere(texto(v, "CodigoMunicipioDestino")) for v in viagens):
            return False, "", "VG01", "Viagem sem municípios de origem e destino"
        return True, "", "", ""
    return None


class Servico(BaseHTTPRequestHandler):
    def do_POST(self):
        corpo = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        try:
            metodo = next(iter(next(n for n in ET.fromstring(corpo) if local(n) == "Body")))
            pedido = metodo[0]
        except (ET.ParseError, StopIteration, IndexError):
            self.send_response(400)
            self.end_headers()
            return
        operacao = local(metodo)
        with trava:
            os.makedirs(PASTA, exist_ok=True)
            with open(os.path.join(PASTA, "%04d-%s.xml" % (next(sequencia), operacao)), "wb") as arq:
                arq.write(corpo)
            retorno = responder(operacao, pedido)
        if retorno is None:
            self.send_response(500)
            self.end_headers()
            return
        sucesso, campos, codigo, mensagem = retorno
        ns_metodo, ns_pedido = metodo.tag[1:].split("}")[0], pedido.tag[1:].split("}")[0]
        ns_campos = (pedido[0].tag[1:].split("}")[0] if len(pedido) and pedido[0].tag.startswith("{") else "")
        excecao = "" if sucesso else "<Excecao><Codigo>%s</Codigo><Mensagem>%s</Mensagem></Excecao>" % (codigo, mensagem)
        resposta = ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/"><soap:Body>'
                    '<%sResponse xmlns="%s"><%sResult xmlns="%s"><Sucesso xmlns="%s">%s</Sucesso>%s</%sResult></%sResponse></soap:Body></soap:Envelope>'
                    % (operacao, ns_metodo, operacao, ns_pedido, ns_campos, "true" if sucesso else "false",
                       re.sub(r"<(\w+)>", r'<\1 xmlns="%s">' % ns_campos, campos + excecao), operacao, operacao)).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.end_headers()
        self.wfile.write(resposta)

    log_message = lambda *args: None


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8798), Servico).serve_forever()
