#!/usr/bin/env python3
"""STAND-IN (stubs/): web services SOAP 1.2 do MDF-e 3.00 na SEFAZ (SVRS) usados por Welralio.classes.mdfe.
Recepção síncrona (MDF-e em GZip base64) e em lote, consulta do recibo, status, consulta pela chave e eventos
(cancelamento 110111, encerramento 110112). Confere a chave (dígito do módulo 11) e a assinatura (digest de infMDFe ou
infEvento e RSA-SHA1 do SignedInfo com o certificado que veio no XML); autoriza, cancela e encerra guardando a situação
de cada chave; recusa o que não confere, a recepção síncrona sem o cabeçalho mdfeCabecMsg, o MDF-e repetido (204 com
o recibo), o evento sobre MDF-e encerrado ou cancelado.
Uso: python3 mdfe_servidor.py [porta]   (padrão 8797; o programa chega aqui pela chave url_mdfe do Welralio.exe.config)"""
import base64
import gzip
import hashlib
import os
import re
import subprocess
import sys
import tempfile
import threading
from datetime import datetime
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
import xml.etree.ElementTree as ET

NS = "http://www.portalfiscal.inf.br/mdfe"
DSIG = "http://www.w3.org/2000/09/xmldsig#"
RESULTADO = {"MDFeRecepcaoSinc": "mdfeRecepcaoResult", "MDFeRecepcao": "mdfeRecepcaoLoteResult",
             "MDFeRetRecepcao": "mdfeRetRecepcaoResult", "MDFeStatusServico": "mdfeStatusServicoMDFResult",
             "MDFeConsulta": "mdfeConsultaMDFResult", "MDFeRecepcaoEvento": "mdfeRecepcaoEventoResult"}
UFS = {"11", "12", "13", "14", "15", "16", "17", "21", "22", "23", "24", "25", "26", "27", "28", "29", "31", "32", "33",
       "35", "41", "42", "43", "50", "51", "52", "53"}
mdfes = {}     # chave -> {"situacao": 100 | 101 (cancelado) | 132 (encerrado), "nProt", "nRec", "digVal", "dhRecbto"}
recibos = {}   # nRec -> lista de protMDFe
trava = threading.Lock()


def agora():
    return datetime.now().astimezone().isoformat(timespec="seconds")


def numero(prefixo, texto):
    return prefixo + str(int(hashlib.sha1(texto.encode()).hexdigest(), 16) % 10 ** (15 - len(prefixo))).zfill(15 - len(prefixo))


def campo(no, nome):
    achado = no.find(".//{%s}%s" % (NS, nome))
    return achado.text.strip() if achado is not None and achado.text else ""


def chave_confere(chave):
    if not re.fullmatch(r"\d{44}", chave) or chave[:2] not in UFS or chave[20:22] != "58":
        return False
    soma = sum(int(c) * (2 + i % 8) for i, c in enumerate(reversed(chave[:43])))
    return (0 if soma % 11 < 2 else 11 - soma % 11) == int(chave[43])


def c14n(texto, tag, ns):
    """Forma canônica do elemento tag (com o namespace herdado), como a referência da assinatura a calcula"""
    trecho = re.search(r"<%s[\s>][\s\S]*?</%s>" % (tag, tag), texto).group(0)
    if "xmlns=" not in trecho[:trecho.find(">")]:
        trecho = '<%s xmlns="%s"' % (tag, ns) + trecho[len(tag) + 1:]
    return ET.canonicalize(trecho).encode()


def assinatura_confere(texto, tag):
    """Digest do elemento assinado e RSA-SHA1 do SignedInfo com a chave pública do certificado do próprio XML"""
    try:
        raiz = ET.fromstring(texto)
        alvo = raiz.find(".//{%s}%s" % (NS, tag))
        ref = raiz.find(".//{%s}Reference" % DSIG)
        if alvo is None or ref is None or ref.get("URI") != "#" + alvo.get("Id", ""):
            return False
        digest = base64.b64encode(hashlib.sha1(c14n(texto, tag, NS)).digest()).decode()
        if digest != raiz.findtext(".//{%s}DigestValue" % DSIG, "").strip():
            return False
        with tempfile.TemporaryDirectory() as pasta:
            arq = lambda nome, dados: open(os.path.join(pasta, nome), "wb").write(dados)
            arq("cert.der", base64.b64decode(raiz.findtext(".//{%s}X509Certificate" % DSIG, "")))
            arq("assinatura", base64.b64decode(raiz.findtext(".//{%s}SignatureValue" % DSIG, "")))
            arq("signedinfo", c14n(texto, "SignedInfo", DSIG))
            chave = subprocess.run(["openssl", "x509", "-inform", "DER", "-in", os.path.join(pasta, "cert.der"), "-pubkey", "-noout"],
                                   capture_output=True).stdout
            arq("pub.pem", chave)
            return subprocess.run(["openssl", "dgst", "-sha1", "-verify", os.path.join(pasta, "pub.pem"), "-signature",
                                   os.path.join(pasta, "assinatura"), os.path.join(pasta, "signedinfo")],
                                  capture_output=True).returncode == 0
    except (ET.ParseError, AttributeError, ValueError):
        return False


def prot(chave, cstat, motivo, tpamb="2"):
    m = mdfes.get(chave, {})
    return ('<protMDFe versao="3.00"><infProt><tpAmb>%s</tpAmb><verAplic>SUBSTITUTO</verAplic><chMDFe>%s</chMDFe>'
            '<dhRecbto>%s</dhRecbto><nProt>%s</nProt><digVal>%s</digVal><cStat>%s</cStat><xMotivo>%s</xMotivo></infProt></protMDFe>'
            % (tpamb, chave, m.get("dhRecbto", agora()), m.get("nProt", ""), m.get("digVal", ""), cstat, motivo))


def autorizar(texto, nrec):
    """Confere um MDF-e assinado: (cStat, xMotivo, chave) e guarda o autorizado"""
    try:
        raiz = ET.fromstring(texto)
    except ET.ParseError:
        return "225", "Rejeição: Falha no Schema XML do MDF-e", ""
    inf = raiz.find("{%s}infMDFe" % NS)
    if raiz.tag != "{%s}MDFe" % NS or inf is None:
        return "225", "Rejeição: Falha no Schema XML do MDF-e", ""
    chave = inf.get("Id", "")[4:]
    if not chave_confere(chave) or campo(inf, "cUF") != chave[:2] or campo(inf, "cDV") != chave[43]:
        return "253", "Rejeição: Dígito verificador da chave de acesso composta inválida", chave
    if not assinatura_confere(texto, "infMDFe"):
        return "297", "Rejeição: Assinatura difere do calculado", chave
    if chave in mdfes:
        return "204", "Rejeição: Duplicidade de MDF-e [nRec:%s]" % mdfes[chave]["nRec"], chave
    mdfes[chave] = {"situacao": 100, "nProt": numero(chave[:2] + "3", chave), "nRec": nrec, "dhRecbto": agora(),
                    "digVal": raiz.findtext(".//{%s}DigestValue" % DSIG, "").strip()}
    recibos.setdefault(nrec, []).append(prot(chave, "100", "Autorizado o uso do MDF-e", campo(inf, "tpAmb")))
    return "100", "Autorizado o uso do MDF-e", chave


def evento(texto, cuf):
    try:
        inf = ET.fromstring(texto).find("{%s}infEvento" % NS)
    except ET.ParseError:
        inf = None
    if inf is None:
        return "215", "Rejeição: Falha no schema XML", "", "", ""
    chave, tp, nprot = campo(inf, "chMDFe"), campo(inf, "tpEvento"), campo(inf, "nProt")
    m = mdfes.get(chave)
    if cuf not in UFS or campo(inf, "cOrgao") != cuf:
        cstat, motivo = "226", "Rejeição: Código do órgão diverge do órgão autorizador"
    elif inf.get("Id") != "ID" + tp + chave + campo(inf, "nSeqEvento").zfill(2) or not assinatura_confere(texto, "infEvento"):
        cstat, motivo = "297", "Rejeição: Assinatura difere do calculado"
    elif m is None:
        cstat, motivo = "217", "Rejeição: MDF-e não consta na base de dados da SEFAZ"
    elif nprot != m["nProt"]:
        cstat, motivo = "222", "Rejeição: Protocolo de autorização de uso difere do cadastrado"
    elif tp == "110111" and m["situacao"] == 101:
        cstat, motivo = "631", "Rejeição: Duplicidade de evento"
    elif m["situacao"] == 132:
        cstat, motivo = "609", "Rejeição: MDF-e já está encerrado"
    elif m["situacao"] == 101:
        cstat, motivo = "218", "Rejeição: MDF-e já está cancelado"
    elif tp == "110112" and not (campo(inf, "cMun")[:2] == campo(inf, "cUF") and re.fullmatch(r"\d{7}", campo(inf, "cMun"))):
        cstat, motivo = "611", "Rejeição: Município de encerramento inválido"
    elif tp in ("110111", "110112"):
        m["situacao"] = 101 if tp == "110111" else 132
        cstat, motivo = "135", "Evento registrado e vinculado ao MDF-e"
    else:
        cstat, motivo = "490", "Rejeição: Tipo de evento inválido"
    return cstat, motivo, chave, tp, numero(cuf + "3", texto) if cstat == "135" else ""


def responder(servico, dados, cuf):
    if servico == "MDFeRecepcaoSinc":
        if not cuf:
            return ('<retMDFe versao="3.00" xmlns="%s"><tpAmb>2</tpAmb><cUF>00</cUF><verAplic>SUBSTITUTO</verAplic><cStat>242</cStat>'
                    '<xMotivo>Rejeição: Elemento mdfeCabecMsg inexistente no SOAP Header</xMotivo></retMDFe>' % NS)
        try:
            texto = gzip.decompress(base64.b64decode(dados)).decode("utf-8")
        except (ValueError, OSError):
            texto = ""
        cstat, motivo, chave = autorizar(texto, numero(chave_uf(texto) + "0", texto))
        if cstat in ("100", "204"):
            return ('<retMDFe versao="3.00" xmlns="%s"><tpAmb>2</tpAmb><cUF>%s</cUF><verAplic>SUBSTITUTO</verAplic><cStat>100</cStat>'
                    '<xMotivo>Lote processado</xMotivo>%s</retMDFe>' % (NS, chave[:2], prot(chave, cstat, motivo)))
        return ('<retMDFe versao="3.00" xmlns="%s"><tpAmb>2</tpAmb><cUF>%s</cUF><verAplic>SUBSTITUTO</verAplic><cStat>%s</cStat>'
                '<xMotivo>%s</xMotivo></retMDFe>' % (NS, chave[:2], cstat, motivo))
    if servico == "MDFeRecepcao":
        lote = re.search(r"<MDFe[\s>][\s\S]*?</MDFe>", dados)
        nrec = numero(cuf + "0", dados)
        cstat, motivo, chave = autorizar(lote.group(0) if lote else "", nrec)
        if cstat != "100":
            recibos.setdefault(nrec, []).append(prot(chave, cstat, motivo))
        return ('<retEnviMDFe versao="3.00" xmlns="%s"><tpAmb>2</tpAmb><cUF>%s</cUF><verAplic>SUBSTITUTO</verAplic><cStat>103</cStat>'
                '<xMotivo>Lote recebido com sucesso</xMotivo><infRec><nRec>%s</nRec><dhRecbto>%s</dhRecbto><tMed>1</tMed></infRec></retEnviMDFe>'
                % (NS, cuf, nrec, agora()))
    if servico == "MDFeRetRecepcao":
        nrec = re.sub(r"\D", "", re.search(r"<nRec>([^<]*)</nRec>", dados).group(1)) if "<nRec>" in dados else ""
        achados = recibos.get(nrec)
        cstat, motivo = ("104", "Lote processado") if achados else ("248", "Rejeição: Recibo do lote inexistente")
        return ('<retConsReciMDFe versao="3.00" xmlns="%s"><tpAmb>2</tpAmb><verAplic>SUBSTITUTO</verAplic><nRec>%s</nRec><cStat>%s</cStat>'
                '<xMotivo>%s</xMotivo><cUF>%s</cUF>%s</retConsReciMDFe>' % (NS, nrec, cstat, motivo, cuf, "".join(achados or [])))
    if servico == "MDFeStatusServico":
        cstat, motivo = ("107", "Servico em Operacao") if cuf in UFS else ("226", "Rejeição: Código da UF do emitente diverge da UF autorizadora")
        return ('<retConsStatServMDFe versao="3.00" xmlns="%s"><tpAmb>2</tpAmb><verAplic>SUBSTITUTO</verAplic><cStat>%s</cStat>'
                '<xMotivo>%s</xMotivo><cUF>%s</cUF><dhRecbto>%s</dhRecbto><tMed>1</tMed></retConsStatServMDFe>' % (NS, cstat, motivo, cuf, agora()))
    if servico == "MDFeConsulta":
        chave = (re.search(r"<chMDFe>([^<]*)</chMDFe>", dados) or re.search("()", "")).group(1)
        m = mdfes.get(chave)
        cstat, motivo = {None: ("217", "Rejeição: MDF-e não consta na base de dados da SEFAZ"),
                         100: ("100", "Autorizado o uso do MDF-e"), 101: ("101", "Cancelamento de MDF-e homologado"),
                         132: ("132", "Encerramento de MDF-e homologado")}[m and m["situacao"]]
        return ('<retConsSitMDFe versao="3.00" xmlns="%s"><tpAmb>2</tpAmb><verAplic>SUBSTITUTO</verAplic><cStat>%s</cStat>'
                '<xMotivo>%s</xMotivo><cUF>%s</cUF>%s</retConsSitMDFe>' % (NS, cstat, motivo, cuf, prot(chave, "100", "Autorizado o uso do MDF-e") if m else ""))
    if servico == "MDFeRecepcaoEvento":
        cstat, motivo, chave, tp, nprot = evento(dados, cuf)
        return ('<retEventoMDFe versao="3.00" xmlns="%s"><infEvento><tpAmb>2</tpAmb><verAplic>SUBSTITUTO</verAplic><cOrgao>%s</cOrgao>'
                '<cStat>%s</cStat><xMotivo>%s</xMotivo><chMDFe>%s</chMDFe><tpEvento>%s</tpEvento><nSeqEvento>1</nSeqEvento>'
                '<dhRegEvento>%s</dhRegEvento><nProt>%s</nProt></infEvento></retEventoMDFe>' % (NS, cuf, cstat, motivo, chave, tp, agora(), nprot))
    return None


def chave_uf(texto):
    achado = re.search(r'Id="MDFe(\d{2})', texto)
    return achado.group(1) if achado else "00"


class Servico(BaseHTTPRequestHandler):
    def do_POST(self):
        corpo = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8")
        achado = re.search(r'<mdfeDadosMsg[^>]*xmlns="[^"]*/wsdl/(\w+)"[^>]*>([\s\S]*)</mdfeDadosMsg>', corpo)
        cuf = (re.search(r"<cUF>([^<]*)</cUF>", corpo[:corpo.find("mdfeDadosMsg")]) or re.search("()", "")).group(1) if achado else ""
        with trava:
            retorno = responder(achado.group(1), achado.group(2).strip(), cuf) if achado else None
        if retorno is None:
            self.send_response(500)
            self.end_headers()
            return
        servico = achado.group(1)
        resposta = ('<?xml version="1.0" encoding="utf-8"?><soap12:Envelope xmlns:soap12="http://www.w3.org/2003/05/soap-envelope">'
                    '<soap12:Body><%s xmlns="%s/wsdl/%s">%s</%s></soap12:Body></soap12:Envelope>'
                    % (RESULTADO[servico], NS, servico, retorno, RESULTADO[servico])).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/soap+xml; charset=utf-8")
        self.end_headers()
        self.wfile.write(resposta)

    log_message = lambda *args: None


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8797), Servico).serve_forever()
