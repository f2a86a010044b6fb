#!/usr/bin/env python3
"""STAND-IN (stubs/): web services da SEFAZ do CT-e, os legados (cteCabecMsg + cteDadosMsg: status, lote, recibo, consulta,
eventos) e os 4.00 (CTeStatusServicoV4, CTeRecepcaoSincV4, CTeRecepcaoOSV4, CTeRecepcaoSimpV4, CTeRecepcaoEventoV4).
Confere a assinatura (digest do elemento e RSA do SignedInfo) e a chave; autoriza (100), recusa com o motivo, responde
duplicidade (204), eventos (135, 573 repetido, 631 já cancelado) e status (107). Guarda em memória as chaves autorizadas
e canceladas. Uso: python3 sefaz_cte_servidor.py [porta]   (padrão 8796; chave SefazCTe do Welralio.exe.config)"""
import base64
import gzip
import hashlib
import re
import sys
import threading
import xml.etree.ElementTree as ET
from datetime import datetime
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

from cryptography import x509
from cryptography.hazmat.primitives import hashes
from cryptography.hazmat.primitives.asymmetric import padding

CTE = "http://www.portalfiscal.inf.br/cte"
DSIG = "http://www.w3.org/2000/09/xmldsig#"
WSDL = "http://www.portalfiscal.inf.br/cte/wsdl/"
# serviço legado (namespace do wsdl) -> operação do proxy
LEGADOS = {"CteStatusServico": "cteStatusServicoCT", "CteRecepcao": "cteRecepcaoLote", "CteRecepcaoOS": "cteRecepcaoOS",
           "CteRetRecepcao": "cteRetRecepcao", "CteConsulta": "cteConsultaCT", "CteRecepcaoEvento": "cteRecepcaoEvento"}

autorizados = {}   # chave -> (nProt, dhRecbto, digVal)
cancelados = set()
eventos = set()    # Id dos eventos registrados
lotes = {}         # nRec -> protCTe
trava = threading.Lock()


def agora():
    return datetime.now().strftime("%Y-%m-%dT%H:%M:%S-03:00")


def texto(elem, nome):
    achado = elem.find(".//{%s}%s" % (CTE, nome))
    return achado.text.strip() if achado is not None and achado.text else ""


def canonico(bruto, tag, atributo):
    """C14N do elemento <tag atributo...> tirado do texto, com o namespace padrão herdado (o XML do programa só usa o padrão)."""
    inicio = re.search(r"<%s\b[^>]*%s" % (tag, re.escape(atributo)), bruto)
    if not inicio:
        return None
    fim = bruto.index("</%s>" % tag, inicio.start()) + len(tag) + 3
    trecho = bruto[inicio.start():fim]
    abertura = trecho[:trecho.index(">")]
    if "xmlns=" not in abertura:
        ns = CTE if tag != "SignedInfo" else DSIG
        trecho = trecho.replace("<" + tag, '<%s xmlns="%s"' % (tag, ns), 1)
    return ET.canonicalize(xml_data=trecho).encode("utf-8")


def confere_assinatura(bruto, raiz, tag):
    """None se a assinatura do elemento confere; senão o motivo da recusa."""
    assinatura = raiz.find(".//{%s}Signature" % DSIG)
    if assinatura is None:
        return "Rejeição: CT-e sem assinatura"
    uri = assinatura.find(".//{%s}Reference" % DSIG).get("URI", "")[1:]
    dados = canonico(bruto, tag, 'Id="%s"' % uri)
    if dados is None:
        return "Rejeição: Assinatura não referencia o %s" % tag
    digest = base64.b64encode(hashlib.sha1(dados).digest()).decode()
    if digest != assinatura.find(".//{%s}DigestValue" % DSIG).text.strip():
        return "Rejeição: Assinatura difere do calculado"
    try:
        certificado = x509.load_der_x509_certificate(base64.b64decode(assinatura.find(".//{%s}X509Certificate" % DSIG).text))
        certificado.public_key().verify(base64.b64decode(assinatura.find("{%s}SignatureValue" % DSIG).text),
                                        canonico(bruto, "SignedInfo", ""), padding.PKCS1v15(), hashes.SHA1())
    except Exception:
        return "Rejeição: Falha na assinatura digital"
    return None


def digito(chave43):
    soma = sum(int(c) * (2 + i % 8) for i, c in enumerate(reversed(chave43)))
    return 0 if soma % 11 < 2 else 11 - soma % 11


def confere_chave(inf):
    chave = inf.get("Id", "")[3:]
    if not re.fullmatch(r"\d{44}", chave):
        return chave, "Rejeição: Chave de acesso inválida"
    if digito(chave[:43]) != int(chave[43]):
        return chave, "Rejeição: Dígito verificador da chave de acesso inválido"
    emit = inf.find("{%s}emit" % CTE)
    partes = [texto(inf, "cUF").zfill(2), texto(inf, "dhEmi")[2:4] + texto(inf, "dhEmi")[5:7],
              (texto(emit, "CNPJ") or texto(emit, "CPF")).zfill(14), texto(inf, "mod"), texto(inf, "serie").zfill(3),
              texto(inf, "nCT").zfill(9), texto(inf, "tpEmis"), texto(inf, "cCT").zfill(8), texto(inf, "cDV")]
    if "".join(partes) != chave:
        return chave, "Rejeição: Chave de acesso não corresponde aos campos do CT-e"
    return chave, None


def protocolo(chave, tipo="1"):
    """Número de protocolo tirado da chave: tipo, UF, ano, número do CT-e e dígito."""
    return tipo + chave[:2] + chave[2:4] + chave[25:34] + chave[43]


def autoriza(bruto):
    """Autoriza o CT-e (CTe, CTeOS ou CTeSimp) do texto; devolve o protCTe."""
    try:
        raiz = ET.fromstring(bruto)
        inf = raiz.find(".//{%s}infCte" % CTE)
        if inf is None:
            raise ValueError
    except Exception:
        return prot("", "215", "Rejeição: Falha no schema XML do CT-e")
    chave, erro = confere_chave(inf)
    erro = erro or confere_assinatura(bruto, raiz, "infCte")
    amb = texto(inf, "tpAmb")
    if erro:
        return prot(chave, "297" if "Assinatura" in erro or "assinatura" in erro else "502", erro, amb)
    with trava:
        if chave in cancelados:
            return prot(chave, "218", "Rejeição: CT-e já está cancelado na base de dados da SEFAZ", amb)
        digval = raiz.find(".//{%s}DigestValue" % DSIG).text.strip()
        if chave in autorizados:
            n, dh, _ = autorizados[chave]
            return prot(chave, "204", "Rejeição: Duplicidade de CT-e [nProt:%s][dhAut:%s]" % (n, dh), amb, digval=digval)
        autorizados[chave] = (protocolo(chave), agora(), digval)
    return prot(chave, "100", "Autorizado o uso do CT-e", amb, *autorizados[chave])


def prot(chave, cstat, motivo, amb="2", nprot="", dh=None, digval=""):
    return ('<protCTe versao="4.00"><infProt><tpAmb>%s</tpAmb><verAplic>SUBSTITUTO</verAplic><chCTe>%s</chCTe>'
            '<dhRecbto>%s</dhRecbto>%s%s<cStat>%s</cStat><xMotivo>%s</xMotivo></infProt></protCTe>'
            % (amb, chave, dh or agora(), "<nProt>%s</nProt>" % nprot if nprot else "",
               "<digVal>%s</digVal>" % digval if digval else "", cstat, escape(motivo)))


def evento(bruto):
    """Registra o evento (cancelamento 110111, CC-e 110110) e devolve o retEventoCTe."""
    raiz = ET.fromstring(bruto)
    inf = raiz.find(".//{%s}infEvento" % CTE)
    chave, tp, seq = texto(inf, "chCTe"), texto(inf, "tpEvento"), texto(inf, "nSeqEvento")
    cstat, motivo, nprot = "135", "Evento registrado e vinculado a CT-e", ""
    erro = confere_assinatura(bruto, raiz, "infEvento")
    with trava:
        if erro:
            cstat, motivo = "297", erro
        elif not seq.isdigit() or inf.get("Id") != "ID" + tp + chave + seq.zfill(len(inf.get("Id", "")) - 52):
            cstat, motivo = "490", "Rejeição: Id do evento não corresponde a tipo, chave e sequência"
        elif chave not in autorizados:
            cstat, motivo = "217", "Rejeição: CT-e não consta na base de dados da SEFAZ"
        elif inf.get("Id") in eventos:
            cstat, motivo = "573", "Rejeição: Duplicidade de evento"
        elif chave in cancelados:
            cstat, motivo = "631" if tp == "110111" else "218", "Rejeição: CT-e já cancelado"
        elif tp == "110111" and texto(inf, "nProt") != autorizados[chave][0]:
            cstat, motivo = "222", "Rejeição: Protocolo de autorização de uso difere do cadastrado"
        else:
            eventos.add(inf.get("Id"))
            if tp == "110111":
                cancelados.add(chave)
            nprot = protocolo(chave, "2" if tp == "110111" else "3")
    return ('<retEventoCTe versao="%s" xmlns="%s"><infEvento><tpAmb>%s</tpAmb><verAplic>SUBSTITUTO</verAplic>'
            '<cOrgao>%s</cOrgao><cStat>%s</cStat><xMotivo>%s</xMotivo><chCTe>%s</chCTe><tpEvento>%s</tpEvento>'
            '<nSeqEvento>%s</nSeqEvento><dhRegEvento>%s</dhRegEvento>%s</infEvento></retEventoCTe>'
            % (raiz.get("versao"), CTE, texto(inf, "tpAmb"), texto(inf, "cOrgao"), cstat, escape(motivo), chave, tp, seq,
               agora(), "<nProt>%s</nProt>" % nprot if nprot else ""))


def responder(servico, dados, cuf):
    """Resposta (o XML do retorno) ao pedido 'dados' do serviço."""
    if servico.endswith("StatusServicoV4") or servico == "CteStatusServico":
        raiz = ET.fromstring(dados)
        nome = "ret" + raiz.tag.split("}")[1][0].upper() + raiz.tag.split("}")[1][1:]
        return ('<%s versao="%s" xmlns="%s"><tpAmb>%s</tpAmb><verAplic>SUBSTITUTO</verAplic><cStat>107</cStat>'
                '<xMotivo>Serviço em Operação</xMotivo><cUF>%s</cUF><dhRecbto>%s</dhRecbto><tMed>1</tMed></%s>'
                % (nome, raiz.get("versao"), CTE, texto(raiz, "tpAmb"), texto(raiz, "cUF") or cuf, agora(), nome))
    if servico.endswith("EventoV4") or servico == "CteRecepcaoEvento":
        return evento(dados)
    if servico in ("CTeRecepcaoSincV4", "CTeRecepcaoOSV4", "CTeRecepcaoSimpV4", "CteRecepcaoOS"):
        if servico.endswith("V4"):
            try:
                dados = gzip.decompress(base64.b64decode(dados)).decode("utf-8")
            except Exception:
                dados = ""
        achado = re.search(r"<cUF>(\d+)</cUF>", dados)
        cuf = cuf or (achado.group(1) if achado else "")
        protcte = autoriza(dados)
        raiz = {"CTeRecepcaoSincV4": "retCTe", "CTeRecepcaoSimpV4": "retCTeSimp"}.get(servico, "retCTeOS")
        return ('<%s versao="4.00" xmlns="%s"><tpAmb>%s</tpAmb><cUF>%s</cUF><verAplic>SUBSTITUTO</verAplic>'
                '<cStat>%s</cStat><xMotivo>%s</xMotivo>%s</%s>'
                % (raiz, CTE, re.search(r"<tpAmb>(\d)", protcte).group(1), cuf,
                   re.search(r"<cStat>(\d+)", protcte).group(1), re.search(r"<xMotivo>([^<]*)", protcte).group(1), protcte, raiz))
    raiz = ET.fromstring(dados)
    amb, versao = texto(raiz, "tpAmb"), raiz.get("versao")
    if servico == "CteRecepcao":   # lote: processa na hora, o resultado fica para a consulta do recibo
        lote = texto(raiz, "idLote")
        nrec = cuf.zfill(2) + "1" + lote.zfill(15)[-12:]
        cte = re.search(r"<CTe[ >].*?</CTe>", dados, re.S)
        lotes[nrec] = autoriza(cte.group(0) if cte else "")
        return ('<retEnviCte versao="%s" xmlns="%s"><tpAmb>2</tpAmb><cUF>%s</cUF><verAplic>SUBSTITUTO</verAplic>'
                '<cStat>103</cStat><xMotivo>Lote recebido com sucesso</xMotivo><infRec><nRec>%s</nRec>'
                '<dhRecbto>%s</dhRecbto><tMed>1</tMed></infRec></retEnviCte>' % (versao, CTE, cuf, nrec, agora()))
    if servico == "CteRetRecepcao":
        nrec = texto(raiz, "nRec")
        cstat, motivo = ("104", "Lote processado") if nrec in lotes else ("106", "Lote não localizado")
        return ('<retConsReciCTe versao="%s" xmlns="%s"><tpAmb>%s</tpAmb><verAplic>SUBSTITUTO</verAplic><nRec>%s</nRec>'
                '<cStat>%s</cStat><xMotivo>%s</xMotivo><cUF>%s</cUF>%s</retConsReciCTe>'
                % (versao, CTE, amb, nrec, cstat, motivo, cuf, lotes.get(nrec, "")))
    if servico == "CteConsulta":
        chave = texto(raiz, "chCTe")
        if chave in cancelados:
            cstat, motivo = "101", "Cancelamento de CT-e homologado"
        elif chave in autorizados:
            cstat, motivo = "100", "Autorizado o uso do CT-e"
        else:
            cstat, motivo = "217", "Rejeição: CT-e não consta na base de dados da SEFAZ"
        protcte = prot(chave, "100", "Autorizado o uso do CT-e", amb, *autorizados[chave]) if chave in autorizados else ""
        return ('<retConsSitCTe versao="%s" xmlns="%s"><tpAmb>%s</tpAmb><verAplic>SUBSTITUTO</verAplic><cStat>%s</cStat>'
                '<xMotivo>%s</xMotivo><cUF>%s</cUF>%s</retConsSitCTe>' % (versao, CTE, amb, cstat, motivo, cuf, protcte))
    raise ValueError("serviço desconhecido: " + servico)


class Servico(BaseHTTPRequestHandler):
    def do_POST(self):
        corpo = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8")
        envelope = ET.fromstring(corpo)
        msg = envelope.find(".//{*}cteDadosMsg")
        ns = msg.tag[1:].split("}")[0]
        servico = ns[len(WSDL):]
        cuf = envelope.find(".//{*}cteCabecMsg/{*}cUF")
        cuf = cuf.text if cuf is not None else ""
        if len(msg):   # XML dentro do cteDadosMsg: o texto como veio (a assinatura é conferida sobre ele)
            dados = re.search(r"<(?:\w+:)?cteDadosMsg[^>]*>(.*)</(?:\w+:)?cteDadosMsg>", corpo, re.S).group(1).strip()
        else:           # CT-e compactado (gzip + base64)
            dados = msg.text.strip()
        retorno = responder(servico, dados, cuf)
        resultado = LEGADOS[servico] + "Result" if servico in LEGADOS else "cteResultMsg"
        resposta = ('<?xml version="1.0" encoding="utf-8"?>'
                    '<soap12:Envelope xmlns:soap12="http://www.w3.org/2003/05/soap-envelope"><soap12:Body>'
                    '<%s xmlns="%s">%s</%s></soap12:Body></soap12:Envelope>' % (resultado, ns, retorno, resultado)).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/soap+xml; charset=utf-8")
        self.send_header("Content-Length", str(len(resposta)))
        self.end_headers()
        self.wfile.write(resposta)

    log_message = lambda *args: None


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8796), Servico).serve_forever()
