using System.Collections.Generic;
using System.Data;

namespace Welralio.classes
{
    public partial class sql_padrao1
    {
        // Log ligado para a empresa (item 39): o mesmo teste de log_empresa
        public bool gera_log()
        {
            return new log_empresa().gera_log();
        }

        // Registra na tabela logs um erro ocorrido num formulário
        public void relata_erros(string formulario, string mensagem, string metodo, string pilha)
        {
            new log_empresa().Inserir("ERRO", "", 0, pilha ?? "", formulario, metodo, mensagem ?? "");
        }

        // Participantes (emitente, tomador, ...) com endereço dos tipos pedidos e telefone, para o CT-e;
        // filtro é um trecho SQL (" AND d.record_id in (...)")
        public DataTable CarregaDiversos(string filtro, List<string> tipos)
        {
            return new comandos_sql().RetornaDataSet("SELECT d.record_id, d.nome, d.cgc_cic, j.inscricao_estadual, en.endereco, en.numero_imovel, en.bairro, en.cidade, en.estado, p.nome AS pais, en.cep, ct.descricao AS fone" +
                " FROM diversos d LEFT JOIN diversos_juridica j ON j.empresa_id = d.record_id" +
                " LEFT JOIN diversos_enderecos en ON en.empresa_id = d.record_id AND en.tipo_endereco IN (" + string.Join(",", tipos) + ")" +
                " LEFT JOIN estados e ON e.uf = en.estado LEFT JOIN pais p ON p.record_id = e.pais_id" +
                " LEFT JOIN diversos_contatos ct ON ct.empresa_id = d.record_id AND ct.tipo = 1 AND ct.local = 1 WHERE 1=1 " + filtro).Tables[0];
        }
    }
}
