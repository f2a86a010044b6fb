/*
 * Builds and returns a report object for a service-type transport document from the values in a
 * DadosCTe. The shared reportServico field is recreated, and the shared header table dtCabeca is
 * refilled with a single row. One database query loads both the tomador and the emitente, and a QR
 * code and a table of referenced documents are built. All tables are then bound to named report
 * tables and named report parameters are set. The wait cursor is shown while this runs and is
 * reset to the arrow just before the report is returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MessagingToolkit.QRCode.Codec;
using nota;
using padrao;

namespace Welralio.classes
{
    public partial class conhecimento_eletronico
    {
        /// <summary>
        /// Returns the refilled reportServico field typed as object, so every call replaces the
        /// report returned by the previous call.
        /// </summary>
        public object MontaDanfeServico(int orientacao, bool imprimir, DadosCTe dadosCTe)
        {

            // Set on the main form here and restored only on the normal path at the end of the
            // method.
            Ge_00_00.welralio.Cursor = Cursors.WaitCursor;
            try
            {
                // Closes and disposes the previous report before a new one is assigned. Any
                // exception is swallowed, including the one thrown when no report exists yet.
                reportServico.Close();
                reportServico.Dispose();
            }
            catch
            {
                // ignored
            }

            reportServico = new Cp_01_12();
            var sql = new sql_padrao1();
            // Header columns are prepared before the rows are cleared and the one header row is
            // added below. Every later dtCabeca.Rows[0] access depends on that single row.
            CriarCamposCabecaCTe();
            dtCabeca.Rows.Clear();

            // Parallel.Invoke returns only after CarregaLogoTipo finishes, and the scheduler runs
            // it on the current synchronization context. FromCurrentSynchronizationContext throws
            // if the calling thread has no such context.
            var opcoesThread = new ParallelOptions { TaskScheduler = TaskScheduler.FromCurrentSynchronizationContext() };
            Parallel.Invoke(opcoesThread, CarregaLogoTipo);

            DataRow dr1 = dtCabeca.NewRow();
            dtCabeca.Rows.Add(dr1);

            // Empty ids become "0" so the IN list and RowFilter strings built below stay well
            // formed. For example, an empty tomador id gives the filter "record_id = 0".
            if (String.IsNullOrEmpty(dadosCTe.id_remetente)) dadosCTe.id_remetente = "0";
            if (String.IsNullOrEmpty(dadosCTe.id_expedidor)) dadosCTe.id_expedidor = "0";
            if (String.IsNullOrEmpty(dadosCTe.id_recebedor)) dadosCTe.id_recebedor = "0";
            if (String.IsNullOrEmpty(dadosCTe.id_destinatario)) dadosCTe.id_destinatario = "0";
            if (String.IsNullOrEmpty(dadosCTe.id_tomador)) dadosCTe.id_tomador = "0";
            if (String.IsNullOrEmpty(dadosCTe.id_emitente)) dadosCTe.id_emitente = "0";

            // Only dtTomador, dtEmit and dtDados get rows in this method. The destinatario,
            // recebedor and bank tables are bound to the report with no rows.
            DataTable dtRemetente = new DataTable();
            DataTable dtRecebedor = new DataTable();
            DataTable dtDestinatario = new DataTable();
            DataTable dtTomador = new DataTable();
            DataTable dtEmit = new DataTable();
            DataTable dt_bancos_carteira = new DataTable();
            DataTable dtDados = new DataTable();
            dtRemetente.Rows.Clear();
            // A single query fetches both parties. With tomador "15" and emitente "3", the extra
            // condition is " AND d.record_id in (15,3)".
            dtRemetente.Merge(sql.CarregaDiversos(" AND d.record_id in (" + string.Join(",", new string[] { dadosCTe.id_tomador, dadosCTe.id_emitente }) + ")", new List<string> { "1" }));

            // The same view is refiltered for each party. ToTable copies the matching rows, so the
            // masking below changes dtTomador and dtEmit but not dtRemetente.
            DataView dv = new DataView(dtRemetente);
            dv.RowFilter = "record_id = " + dadosCTe.id_tomador;
            dtTomador.Merge(dv.ToTable(), true, MissingSchemaAction.Add);
            if (dtTomador.Rows.Count > 0)
            {
                // Only the first matching row is formatted: document and CEP get masks, and the
                // street number is appended to the address after a comma.
                dtTomador.Rows[0]["cgc_cic"] = utilitarios.RetornaMascaraCPFCNPJ(dtTomador.Rows[0]["cgc_cic"].ToString());
                dtTomador.Rows[0]["cep"] = utilitarios.RetornaMascaraCep(dtTomador.Rows[0]["cep"].ToString());
                dtTomador.Rows[0]["endereco"] = dtTomador.Rows[0]["endereco"] + ", " + dtTomador.Rows[0]["numero_imovel"];
            }
            dv.RowFilter = "record_id = " + dadosCTe.id_emitente;
            dtEmit.Merge(dv.ToTable(), true, MissingSchemaAction.Add);
            if (dtEmit.Rows.Count > 0)
            {
                dtEmit.Rows[0]["cgc_cic"] = utilitarios.RetornaMascaraCPFCNPJ(dtEmit.Rows[0]["cgc_cic"].ToString());
                dtEmit.Rows[0]["cep"] = utilitarios.RetornaMascaraCep(dtEmit.Rows[0]["cep"].ToString());
                dtEmit.Rows[0]["endereco"] = dtEmit.Rows[0]["endereco"] + ", " + dtEmit.Rows[0]["numero_imovel"];
            }
            else
            {
                // If the emitente is not found, a blank row is added so the emitente parameters
                // set further down can still read Rows[0]. Its DBNull fields turn into empty
                // strings through ToString.
                dtEmit.Rows.Add(dtEmit.NewRow());
            }
            dtCabeca.Rows[0]["tipoCTe"] = dadosCTe.finalidade;
            dtCabeca.Rows[0]["tipo_servico"] = dadosCTe.tipo_servico;
            dtCabeca.Rows[0]["tomador_servico"] = dadosCTe.nome_tomador;

            // The payment form is filled only when versaoXML is exactly "2.00"; any other version
            // gets an empty string.
            if (dadosCTe.versaoXML == "2.00")
                dtCabeca.Rows[0]["formapagto"] = dadosCTe.forma_pagto;
            else
                dtCabeca.Rows[0]["formapagto"] = "";

            dtCabeca.Rows[0]["cfop"] = dadosCTe.cfop;
            dtCabeca.Rows[0]["inicio_prestacao"] = dadosCTe.cidade_inicio;
            dtCabeca.Rows[0]["termino_prestacao"] = dadosCTe.cidade_fim;
            dtCabeca.Rows[0]["produto"] = dadosCTe.produto_predominante;
            dtCabeca.Rows[0]["outras_caracteristicas"] = "";
            dtCabeca.Rows[0]["valor_mercadoria"] = dadosCTe.valor_mercadoria;
            // Status is false only for the exact text "CANCELADO"; any other situation gives true.
            dtCabeca.Rows[0]["status"] = dadosCTe.situacao == "CANCELADO" ? false : true;

            // Only the first insurance row is used. With no rows, seguradora is left unset while
            // the other three fields are blanked.
            if (dadosCTe.dtSeguro.Rows.Count > 0)
            {
                dtCabeca.Rows[0]["seguradora"] = dadosCTe.dtSeguro.Rows[0]["seguradora"];
                dtCabeca.Rows[0]["responsavel"] = dadosCTe.dtSeguro.Rows[0]["responsavel"];
                dtCabeca.Rows[0]["apolice"] = dadosCTe.dtSeguro.Rows[0]["apolice"];
                dtCabeca.Rows[0]["averbacao"] = dadosCTe.dtSeguro.Rows[0]["averbacao"];
            }
            else
            {
                dtCabeca.Rows[0]["responsavel"] = "";
                dtCabeca.Rows[0]["apolice"] = "";
                dtCabeca.Rows[0]["averbacao"] = "";
            }
            dtCabeca.Rows[0]["valor_servico"] = dadosCTe.valor_prest_servico;
            dtCabeca.Rows[0]["valor_receber"] = dadosCTe.valor_receber;
            dtCabeca.Rows[0]["situacao_tributaria"] = dadosCTe.cod_situacao_trib;
            dtCabeca.Rows[0]["base_calculo"] = dadosCTe.valorBase;
            dtCabeca.Rows[0]["icms"] = dadosCTe.aliquota_icms;
            dtCabeca.Rows[0]["valor_icms"] = dadosCTe.valor_icms;
            dtCabeca.Rows[0]["reducao"] = dadosCTe.valor_red_base;
            dtCabeca.Rows[0]["observacao"] = dadosCTe.observacao;
            dtCabeca.Rows[0]["msgImposto"] = dadosCTe.impostos_aproximado;
            dtCabeca.Rows[0]["rntrc"] = dadosCTe.rntrc;
            dtCabeca.Rows[0]["ciot"] = dadosCTe.ciot;
            dtCabeca.Rows[0]["data_prev_entrega"] = dadosCTe.previsao_entrega;
            dtCabeca.Rows[0]["nota"] = dadosCTe.numero_cte;
            dtCabeca.Rows[0]["data_emissao"] = dadosCTe.data_emissao;

            // Splits the key into eleven groups of four separated by spaces, so a 44-character key
            // becomes 54 characters. A non-empty key shorter than 44 characters makes Substring
            // throw.
            if (!String.IsNullOrEmpty(dadosCTe.chave_acesso))
                dtCabeca.Rows[0]["nfe_chave_acesso"] = (dadosCTe.chave_acesso.Substring(0, 4) + " " + dadosCTe.chave_acesso.Substring(4, 4) + " " + dadosCTe.chave_acesso.Substring(8, 4) + " " + dadosCTe.chave_acesso.Substring(12, 4) + " " + dadosCTe.chave_acesso.Substring(16, 4) + " " + dadosCTe.chave_acesso.Substring(20, 4) + " " + dadosCTe.chave_acesso.Substring(24, 4) + " " + dadosCTe.chave_acesso.Substring(28, 4) + " " + dadosCTe.chave_acesso.Substring(32, 4) + " " + dadosCTe.chave_acesso.Substring(36, 4) + " " + dadosCTe.chave_acesso.Substring(40, 4));
            else
                dtCabeca.Rows[0]["nfe_chave_acesso"] = "";

            dtCabeca.Rows[0]["protocolo_nfe"] = dadosCTe.protocolo_nfe;
            dtCabeca.Rows[0]["serie"] = dadosCTe.serie;
            // Unit and quantity come from the first cargo row. With no cargo rows, both become
            // "0".
            dtCabeca.Rows[0]["tipo_medida"] = dadosCTe.dtQtdCarga.Rows.Count > 0 ? dadosCTe.dtQtdCarga.Rows[0]["unid_medida"] : "0";
            dtCabeca.Rows[0]["qtde_medida"] = dadosCTe.dtQtdCarga.Rows.Count > 0 ? dadosCTe.dtQtdCarga.Rows[0]["qtd_carga"] : "0";

            try
            {
                // The logotipo column holds the QR code bytes returned by CriarQrCode. Any
                // exception from adding the column is ignored.
                dtDados.Columns.Add("logotipo", typeof(Byte[]));
            }
            catch
            {
                // ignored
            }

            // The environment code is "2" when the homologation option is checked and "1"
            // otherwise. For production, the URL is the state base address followed by "?chCTe="
            // plus the key and "&tpAmb=1".
            string homologacao = nota.Cp_01_00.cp_01_00.rbHomo.Checked ? "2" : "1";
            String urlConsulta = QrCodeEstado(dadosCTe.endereco_emitente.uf, homologacao) + "?chCTe=" +
                                 dadosCTe.chave_acesso + "&tpAmb=" + homologacao;

            DataRow dr = dtDados.NewRow();
            dr["logotipo"] = CriarQrCode(urlConsulta);
            dtDados.Rows.Add(dr);

            for (int i = 0; i < dtDados.Rows.Count; i++)
            {
                dtDados.Rows[i]["logotipo"] = CriarQrCode(urlConsulta);
            }

            // Lists the referenced documents shown on the report, with at most one row per live
            // row of dtNotas.
            DataTable dt_comissao = new DataTable();
            dt_comissao.Columns.Add("tipo", typeof(String));
            dt_comissao.Columns.Add("cnpj", typeof(String));
            dt_comissao.Columns.Add("nrodoc", typeof(String));

            for (int i = 0; i < dadosCTe.dtNotas.Rows.Count; i++)
            {
                // Deleted and detached rows are skipped. Reading fields of a deleted row through
                // the indexer throws.
                if ((dadosCTe.dtNotas.Rows[i].RowState != DataRowState.Deleted) &&
                    (dadosCTe.dtNotas.Rows[i].RowState != DataRowState.Detached))
                {
                    // Rows whose tipoDoc is not "2" are listed only when their key has exactly 44
                    // characters; shorter or longer keys are dropped without notice.
                    if (dadosCTe.dtNotas.Rows[i]["tipoDoc"].ToString() != "2")
                    {
                        if (dadosCTe.dtNotas.Rows[i]["chave_acesso"].ToString().Length == 44)
                        {
                            DataRow dr3 = dt_comissao.NewRow();
                            dr3["tipo"] = dadosCTe.dtNotas.Rows[i]["chave_acesso"].ToString().Length == 44 ? "NF-e" : "NF";
                            // Characters 6 to 19 of the key are masked as CPF/CNPJ. Characters 22
                            // to 24 and 25 to 33 are joined with " / ", giving for example "001 /
                            // 000012345".
                            dr3["cnpj"] =
                                utilitarios.RetornaMascaraCPFCNPJ(
                                    dadosCTe.dtNotas.Rows[i]["chave_acesso"].ToString().Substring(6, 14));
                            dr3["nrodoc"] = dadosCTe.dtNotas.Rows[i]["chave_acesso"].ToString().Substring(22, 3) + " / " + dadosCTe.dtNotas.Rows[i]["chave_acesso"].ToString().Substring(25, 9);
                            dt_comissao.Rows.Add(dr3);
                        }
                    }
                    else
                    {
                        // A tipoDoc of "2" is listed by its ndoc value with an empty CNPJ and the
                        // label "Documento".
                        DataRow dr3 = dt_comissao.NewRow();
                        dr3["tipo"] = "Documento";
                        dr3["cnpj"] = "";
                        dr3["nrodoc"] = dadosCTe.dtNotas.Rows[i]["ndoc"].ToString();
                        dt_comissao.Rows.Add(dr3);
                    }
                }
            }

            // A null driver table is replaced by an empty one so the binding below always receives
            // a table.
            if (dadosCTe.dtMotorista == null) dadosCTe.dtMotorista = new DataTable();
            // Binding goes by the table names defined in the report, which do not describe their
            // content. For example, "nota" receives the header, "centro_custo" the tomador and
            // "banco" the QR code row.
            reportServico.Database.Tables["contas"].SetDataSource(dadosCTe.dtVeicPrincipal);
            reportServico.Database.Tables["cfo"].SetDataSource(dadosCTe.dtMotorista);
            reportServico.Database.Tables["comissao"].SetDataSource(dt_comissao);
            reportServico.Database.Tables["nota"].SetDataSource(dtCabeca);
            reportServico.Database.Tables["banco"].SetDataSource(dtDados);
            reportServico.Database.Tables["banco_carteiras"].SetDataSource(dt_bancos_carteira);
            reportServico.Database.Tables["caixa"].SetDataSource(dtDestinatario);
            reportServico.Database.Tables["centro_custo"].SetDataSource(dtTomador);
            reportServico.Database.Tables["centro_custo_m"].SetDataSource(dtRecebedor);
            reportServico.Database.Tables["empresa_parametro"].SetDataSource(dtLogo);

            // The emitente parameters read Rows[0] of dtEmit, which the blank-row fallback above
            // guarantees exists.
            reportServico.DataDefinition.ParameterFields["nome_empresa"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dtEmit.Rows[0]["nome"].ToString()));
            reportServico.DataDefinition.ParameterFields["endereco_empresa"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dtEmit.Rows[0]["endereco"] + " CEP: " + utilitarios.RetornaMascaraCep(dtEmit.Rows[0]["cep"].ToString())));
            reportServico.DataDefinition.ParameterFields["cidade_empresa"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dtEmit.Rows[0]["cidade"] + "-" + dtEmit.Rows[0]["estado"] + " - " + utilitarios.RetornaMascaraCep(dtEmit.Rows[0]["bairro"].ToString()) + " Telefone: " + dtEmit.Rows[0]["fone"]));
            // The barcode parameter is built by monta_codigo_barras only when a key is present;
            // otherwise it is an empty string.
            reportServico.DataDefinition.ParameterFields["chave_acesso_barra"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(!String.IsNullOrEmpty(dadosCTe.chave_acesso) ? monta_codigo_barras(dadosCTe.chave_acesso) : ""));
            reportServico.DataDefinition.ParameterFields["situacao_cte"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dadosCTe.situacao));
            reportServico.DataDefinition.ParameterFields["cnpj_ie_emit"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros("CNPJ: " + utilitarios.RetornaMascaraCPFCNPJ(dtEmit.Rows[0]["cgc_cic"].ToString()) + " IE: " + dtEmit.Rows[0]["inscricao_estadual"]));
            reportServico.DataDefinition.ParameterFields["modelo_cte"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dadosCTe.modelo_cte));

            // With no cargo rows, this parameter defaults to "1", while the header quantity column
            // defaults to "0".
            if (dadosCTe.dtQtdCarga.Rows.Count > 0)
            {
                reportServico.DataDefinition.ParameterFields["qtdeCarga"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dadosCTe.dtQtdCarga.Rows[0]["qtd_carga"]));
            }
            else
            {
                reportServico.DataDefinition.ParameterFields["qtdeCarga"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros("1"));
            }

            // These values are read from dadosCTe.rodoviario_os, so that object must be set before
            // the call.
            reportServico.DataDefinition.ParameterFields["taf"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dadosCTe.rodoviario_os.taf));
            reportServico.DataDefinition.ParameterFields["registro_estadual"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dadosCTe.rodoviario_os.registro_estadual));
            reportServico.DataDefinition.ParameterFields["placa_v"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dadosCTe.rodoviario_os.placa_veiculo));
            reportServico.DataDefinition.ParameterFields["renavam"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dadosCTe.rodoviario_os.renavam));
            reportServico.DataDefinition.ParameterFields["cnpj_rodo"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dadosCTe.rodoviario_os.cnpj_cpf));
            // Reached only when no step above throws; an exception leaves the wait cursor in
            // place.
            Ge_00_00.welralio.Cursor = Cursors.Arrow;
            return reportServico;
        }

    }
}
