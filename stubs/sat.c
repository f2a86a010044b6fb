/* Substituto do equipamento SAT (CF-e-SAT) e das bibliotecas dos fabricantes (SAT.dll, BemaSAT32/64.dll, dllsat.dll,
   GERSAT_x32/64.dll, libsatid.dll, SATDLL_1_0_6_*.dll, ...): exporta as 7 funções usadas pelas classes ComunicacaoSAT*.
   Faz o trabalho do equipamento a partir da entrada: confere o código de ativação (variável SAT_CODIGO_ATIVACAO,
   padrão 12345678), soma itens e pagamentos, numera o CF-e (contador no arquivo sat_ncfe.txt da pasta corrente),
   monta a chave de 44 dígitos com o dígito verificador, devolve as respostas no leiaute do SAT (campos separados por |),
   guarda cada resposta pelo número de sessão, cancela só a última venda e extrai o log.
   Compilado pelo build: gcc -shared -fPIC -o libsat.so stubs/sat.c; ligado pelos <dllmap> do Welralio.exe.config. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define SERIE "900000001"
#define MAX_SESSOES 100

static int sessoes[MAX_SESSOES];
static char *respostas[MAX_SESSOES];
static int proxima;
static char *retorno;
static char registro[8192];
static char ultima_chave[45];
static char ultima_venda_total[32], ultima_venda_doc[20];

static const char *codigo_valido(void)
{
    const char *c = getenv("SAT_CODIGO_ATIVACAO");
    return c ? c : "12345678";
}

static void anota(const char *linha)
{
    size_t n = strlen(registro);
    char agora[32];
    time_t t = time(NULL);
    strftime(agora, sizeof agora, "%Y%m%d%H%M%S", localtime(&t));
    if (n + strlen(linha) + 40 >= sizeof registro) n = registro[0] = 0; /* cheio: recomeça */
    if (strlen(linha) + 40 < sizeof registro)
        sprintf(registro + n, "%s|SAT|%s\n", agora, linha);
}

/* guarda a resposta da sessão e a devolve (o ponteiro vale até a próxima chamada) */
static const char *responde(int sessao, const char *texto)
{
    int i = proxima++ % MAX_SESSOES;
    free(respostas[i]);
    respostas[i] = strdup(texto);
    sessoes[i] = sessao;
    free(retorno);
    retorno = strdup(texto);
    return retorno;
}

static const char *erro(int sessao, const char *codigo, const char *mensagem, int com_cccc)
{
    char r[512];
    snprintf(r, sizeof r, com_cccc ? "%d|%s|0000|%s||" : "%d|%s|%s||", sessao, codigo, mensagem);
    anota(mensagem);
    return responde(sessao, r);
}

static char *base64(const char *s)
{
    static const char t[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
    size_t n = strlen(s), i, j = 0;
    char *r = malloc(n * 4 / 3 + 8);
    for (i = 0; i < n; i += 3) {
        unsigned v = (unsigned char)s[i] << 16 | (i + 1 < n ? (unsigned char)s[i + 1] << 8 : 0) | (i + 2 < n ? (unsigned char)s[i + 2] : 0);
        r[j++] = t[v >> 18 & 63];
        r[j++] = t[v >> 12 & 63];
        r[j++] = i + 1 < n ? t[v >> 6 & 63] : '=';
        r[j++] = i + 2 < n ? t[v & 63] : '=';
    }
    r[j] = 0;
    return r;
}

/* conteúdo da primeira <tag> entre ini e fim (fim NULL: até o fim do texto) */
static int campo(const char *ini, const char *fim, const char *tag, char *dest, size_t tam)
{
    char abre[64], fecha[64];
    const char *a, *b;
    snprintf(abre, sizeof abre, "<%s>", tag);
    snprintf(fecha, sizeof fecha, "</%s>", tag);
    a = strstr(ini, abre);
    if (!a || (fim && a > fim)) return 0;
    a += strlen(abre);
    b = strstr(a, fecha);
    if (!b || (size_t)(b - a) >= tam) return 0;
    memcpy(dest, a, b - a);
    dest[b - a] = 0;
    return 1;
}

/* número em milésimos de centavo (5 casas), sem depender da cultura do processo */
static long long milesimos(const char *s)
{
    long long inteiro = 0, fracao = 0, escala = 100000;
    int sinal = 1, decimal = 0;
    if (*s == '-') { sinal = -1; s++; }
    for (; *s; s++) {
        if (*s == '.' || *s == ',') decimal = 1;
        else if (*s >= '0' && *s <= '9') {
            if (!decimal) inteiro = inteiro * 10 + (*s - '0');
            else if (escala > 1) { escala /= 10; fracao += (*s - '0') * escala; }
        }
    }
    return sinal * (inteiro * 100000 + fracao);
}

static long long valor_tag(const char *ini, const char *fim, const char *tag)
{
    char v[64];
    return campo(ini, fim, tag, v, sizeof v) ? milesimos(v) : 0;
}

static void em_reais(long long centavos, char *dest)
{
    sprintf(dest, "%s%lld.%02lld", centavos < 0 ? "-" : "", llabs(centavos) / 100, llabs(centavos) % 100);
}

static int proximo_ncfe(void)
{
    int n = 0;
    FILE *f = fopen("sat_ncfe.txt", "r");
    if (f) { if (fscanf(f, "%d", &n) != 1) n = 0; fclose(f); }
    n = n % 999999 + 1;
    f = fopen("sat_ncfe.txt", "w");
    if (f) { fprintf(f, "%d\n", n); fclose(f); }
    return n;
}

static char digito_chave(const char *c43)
{
    int soma = 0, peso = 2, i, dv;
    for (i = 42; i >= 0; i--) {
        soma += (c43[i] - '0') * peso;
        peso = peso == 9 ? 2 : peso + 1;
    }
    dv = 11 - soma % 11;
    return dv >= 10 ? '0' : '0' + dv;
}

/* monta chave, CF-e completo e resposta de 12 campos; tipo: "06000" venda, "07000" cancelamento, "09000" teste */
static const char *emite(int sessao, const char *xml, const char *cnpj, long long total_cent, long long troco_cent,
                         const char *doc, const char *codigo, const char *mensagem, int teste)
{
    char chave[45], agora[16], aamm[5], total[32], troco[32], ide[512], *cfe, *b64, *qr, dados[256];
    const char *ini = strstr(xml, "<infCFe"), *corpo, *fim;
    time_t t = time(NULL);
    int ncfe = proximo_ncfe(), cnf = (int)(t % 1000000);
    size_t tam;
    char *r;

    strftime(agora, sizeof agora, "%Y%m%d%H%M%S", localtime(&t));
    memcpy(aamm, agora + 2, 4); aamm[4] = 0;
    snprintf(chave, sizeof chave, "35%s%014lld59%s%06d%06d", aamm, atoll(cnpj), SERIE, ncfe, cnf);
    chave[43] = digito_chave(chave); chave[44] = 0;
    em_reais(total_cent, total);
    em_reais(troco_cent, troco);
    snprintf(ide, sizeof ide, "<cUF>35</cUF><cNF>%06d</cNF><mod>59</mod><nserieSAT>%s</nserieSAT><nCFe>%06d</nCFe>"
             "<dEmi>%.8s</dEmi><hEmi>%s</hEmi><cDV>%c</cDV><tpAmb>2</tpAmb>", cnf, SERIE, ncfe, agora, agora + 8, chave[43]);
    corpo = ini ? strchr(ini, '>') + 1 : xml;
    fim = strstr(corpo, "</infCFe>");
    tam = fim ? (size_t)(fim - corpo) : strlen(corpo);
    cfe = malloc(tam + 1024);
    sprintf(cfe, "<CFe><infCFe Id=\"CFe%s\" versao=\"0.08\">%s<vCFe>%s</vCFe><vTroco>%s</vTroco>%.*s</infCFe></CFe>",
            chave, ide, total, troco, (int)tam, corpo);
    b64 = base64(cfe);
    snprintf(dados, sizeof dados, "%s|%s|%s|%s", chave, agora, total, doc);
    qr = base64(dados);
    r = malloc(strlen(b64) + strlen(qr) + 512);
    if (teste)
        sprintf(r, "%d|%s|%s|||%s|%s|%06d|CFe%s", sessao, codigo, mensagem, b64, agora, ncfe, chave);
    else
        sprintf(r, "%d|%s|0000|%s|||%s|%s|CFe%s|%s|%s|%s", sessao, codigo, mensagem, b64, agora, chave, total, doc, qr);
    if (!teste) {
        strcpy(ultima_chave, chave);
        strcpy(ultima_venda_total, total);
        snprintf(ultima_venda_doc, sizeof ultima_venda_doc, "%s", doc);
    }
    anota(mensagem);
    responde(sessao, r);
    free(cfe); free(b64); free(qr); free(r);
    return retorno;
}

/* soma itens e pagamentos da venda; devolve 0 se o pagamento não cobre o total */
static int soma_venda(const char *xml, long long *total_cent, long long *pago_cent)
{
    const char *p, *fim, *d;
    long long total = 0, pago = 0;
    for (p = xml; (p = strstr(p, "<det")) && (fim = strstr(p, "</det>")); p = fim) {
        long long q = valor_tag(p, fim, "qCom"), u = valor_tag(p, fim, "vUnCom");
        total += (q * u + 50000000) / 100000000 - valor_tag(p, fim, "vDesc") / 1000 + valor_tag(p, fim, "vOutro") / 1000;
    }
    if ((d = strstr(xml, "<DescAcrEntr>")))
        total += (valor_tag(d, strstr(d, "</DescAcrEntr>"), "vAcresSubtot") - valor_tag(d, strstr(d, "</DescAcrEntr>"), "vDescSubtot")) / 1000;
    for (p = xml; (p = strstr(p, "<vMP>")); p++)
        pago += valor_tag(p, NULL, "vMP") / 1000;
    *total_cent = total;
    *pago_cent = pago;
    return pago >= total;
}

static void cnpj_e_doc(const char *xml, char *cnpj, char *doc)
{
    const char *e = strstr(xml, "<emit>"), *d = strstr(xml, "<dest");
    strcpy(cnpj, "0");
    doc[0] = 0;
    if (e) campo(e, strstr(e, "</emit>"), "CNPJ", cnpj, 15);
    if (d && !campo(d, strstr(d, "</dest>"), "CPF", doc, 15)) campo(d, strstr(d, "</dest>"), "CNPJ", doc, 15);
}

const char *ConsultarSAT(int sessao)
{
    char r[128];
    snprintf(r, sizeof r, "%d|08000|SAT em operação||", sessao);
    anota("ConsultarSAT");
    return responde(sessao, r);
}

const char *ConsultarStatusOperacional(int sessao, const char *codigo)
{
    char r[512], agora[16];
    time_t t = time(NULL);
    if (!codigo || strcmp(codigo, codigo_valido())) return erro(sessao, "10001", "Código de ativação inválido", 0);
    strftime(agora, sizeof agora, "%Y%m%d%H%M%S", localtime(&t));
    snprintf(r, sizeof r, "%d|10000|Resposta com Sucesso.|||%s|DHCP|127.0.0.1|00:00:00:00:00:00|255.0.0.0|127.0.0.1|"
             "127.0.0.1|127.0.0.1|CONECTADO|ALTO|4 GB|1 MB|%s|01.00.00|00.08|%s|%s|%s|%s|%s|20250101|20301231|0",
             sessao, SERIE, agora, ultima_chave[0] ? ultima_chave : "0", "0", "0", agora, agora);
    anota("ConsultarStatusOperacional");
    return responde(sessao, r);
}

static const char *venda(int sessao, const char *codigo, const char *xml, int teste)
{
    long long total, pago;
    char cnpj[16], doc[20];
    const char *cod_ativacao = teste ? "09001" : "06001";
    if (!codigo || strcmp(codigo, codigo_valido())) return erro(sessao, cod_ativacao, "Código de ativação inválido", !teste);
    if (!xml || !strstr(xml, "<infCFe")) return erro(sessao, teste ? "09098" : "06098", "Erro no leiaute do CF-e", !teste);
    if (!soma_venda(xml, &total, &pago))
        return erro(sessao, teste ? "09010" : "06010", "Pagamento menor que o total do CF-e", !teste);
    cnpj_e_doc(xml, cnpj, doc);
    return emite(sessao, xml, cnpj, total, pago - total, doc, teste ? "09000" : "06000",
                 teste ? "Emitido com sucesso" : "Emitido com sucesso + conteúdo notas.", teste);
}

const char *EnviarDadosVenda(int sessao, const char *codigo, const char *xml)
{
    return venda(sessao, codigo, xml, 0);
}

const char *TesteFimAFim(int sessao, const char *codigo, const char *xml)
{
    return venda(sessao, codigo, xml, 1);
}

const char *CancelarUltimaVenda(int sessao, const char *codigo, const char *chave, const char *xml)
{
    char cnpj[16], doc[20];
    long long total;
    if (!codigo || strcmp(codigo, codigo_valido())) return erro(sessao, "07001", "Código de ativação inválido", 1);
    if (!ultima_chave[0] || !chave || strncmp(chave, "CFe", 3) || strcmp(chave + 3, ultima_chave))
        return erro(sessao, "07007", "Chave de acesso não corresponde ao último CF-e", 1);
    cnpj_e_doc(xml ? xml : "", cnpj, doc);
    if (!strcmp(cnpj, "0")) strncpy(cnpj, ultima_chave + 6, 14), cnpj[14] = 0;
    total = milesimos(ultima_venda_total) / 1000;
    snprintf(doc, sizeof doc, "%s", ultima_venda_doc);
    emite(sessao, xml ? xml : "", cnpj, total, 0, doc, "07000", "Cupom cancelado com sucesso + conteúdo CF-eSAT cancelado.", 0);
    ultima_chave[0] = 0;
    return retorno;
}

const char *ConsultarNumeroSessao(int sessao, const char *codigo, int procurada)
{
    int i;
    if (!codigo || strcmp(codigo, codigo_valido())) return erro(sessao, "11001", "Código de ativação inválido", 0);
    for (i = 0; i < MAX_SESSOES; i++)
        if (respostas[i] && sessoes[i] == procurada) {
            free(retorno);
            retorno = strdup(respostas[i]);
            return retorno;
        }
    return erro(sessao, "11003", "Sessão não existe", 0);
}

const char *ExtrairLogs(int sessao, const char *codigo)
{
    char *b64, *r;
    if (!codigo || strcmp(codigo, codigo_valido())) return erro(sessao, "15001", "Código de ativação inválido", 0);
    anota("ExtrairLogs");
    b64 = base64(registro);
    r = malloc(strlen(b64) + 128);
    sprintf(r, "%d|15000|Transferência completa|||%s", sessao, b64);
    responde(sessao, r);
    free(b64); free(r);
    return retorno;
}
