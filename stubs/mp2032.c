/* Substituto da impressora térmica Bematech MP-4200 TH e da sua biblioteca MP2032.DLL: exporta as funções usadas pela
   classe BematechMP4200 (Welralio/classes/BematechMP4200.cs). Em vez de imprimir, grava o que recebe num arquivo, como a
   impressora imprimiria: o texto como vem, o código de barras como [CODE128: ...], o QR Code como [QRCODE: ...] e o
   corte do papel (ESC w) como [CORTE]. Arquivo: variável MP2032_ARQUIVO, padrão impressora.txt na pasta corrente.
   Sem porta aberta (IniciaPorta) as funções devolvem 0, como a impressora desligada.
   Compilado pelo build: gcc -shared -fPIC -o libmp2032.so stubs/mp2032.c; ligado pelo <dllmap> do Welralio.exe.config. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static FILE *porta;
static int modelo = -1;

static int escreve(const char *texto, size_t tamanho)
{
    if (!porta) return 0;
    fwrite(texto, 1, tamanho, porta);
    fflush(porta);
    return 1;
}

int ConfiguraModeloImpressora(int modelo_impressora)
{
    if (modelo_impressora < 0 || modelo_impressora > 8) return 0;
    modelo = modelo_impressora;
    return 1;
}

int IniciaPorta(const char *nome_porta)
{
    const char *arquivo = getenv("MP2032_ARQUIVO");
    if (modelo < 0 || !nome_porta || !*nome_porta) return 0;
    if (porta) fclose(porta);
    porta = fopen(arquivo ? arquivo : "impressora.txt", "a");
    return porta ? 1 : 0;
}

int FechaPorta(void)
{
    if (!porta) return 0;
    fclose(porta);
    porta = NULL;
    return 1;
}

int BematechTX(const char *texto)
{
    return escreve(texto, strlen(texto));
}

int FormataTX(const char *texto, int tipo_letra, int italico, int sublinhado, int expandido, int enfatizado)
{
    return escreve(texto, strlen(texto));
}

/* Envia os primeiros "tamanho" bytes do comando; ESC w corta o papel */
int ComandoTX(const char *comando, int tamanho)
{
    int i, n = (int)strlen(comando);
    if (!porta) return 0;
    if (tamanho < n) n = tamanho;
    for (i = 0; i < n; i++)
    {
        if (comando[i] == 27 && i + 1 < n && comando[i + 1] == 'w') { escreve("[CORTE]\n", 8); i++; }
        else escreve(comando + i, 1);
    }
    return 1;
}

int ConfiguraCodigoBarras(int altura, int largura, int posicao_hri, int fonte, int margem)
{
    return porta ? 1 : 0;
}

static int marca(const char *tipo, const char *dados)
{
    if (!porta || !dados || !*dados) return 0;
    fprintf(porta, "[%s: %s]\n", tipo, dados);
    fflush(porta);
    return 1;
}

int ImprimeCodigoBarrasCODE128(const char *codigo)
{
    return marca("CODE128", codigo);
}

int ImprimeCodigoQRCODE(int correcao, int modulo, int tipo, int versao, int codificacao, const char *dados)
{
    return marca("QRCODE", dados);
}
