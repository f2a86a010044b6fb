/*
 * Builds a Crystal Reports document for a CT-e from a DadosCTe object and returns it. It loads the
 * registry rows of every party in one query and splits them into per-role tables with a shared
 * DataView. It fills a single header row in dtCabeca and splits the linked documents into two
 * tables. It also builds a QR code URL and binds all tables and parameters to the report. The
 * `report` and `dtCabeca` fields are shared state: each call discards the previous report and
 * rebuilds the header row from scratch.
 */
using nota;
using System;
using System.Data;
using System.Threading.Tasks;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using MessagingToolkit.QRCode.Codec;
using System.Collections.Generic;
using padrao;

namespace Welralio.classes
{
    public partial class conhecimento_eletronico
    {
        /// <summary>
        /// The caller receives the same instance stored in the `report` field, so any later call
        /// closes and disposes the object returned here.
        /// </summary>
        public Object MontaDanfe(int orientacao, bool imprimir, DadosCTe dadosCTe)
        {
            // The wait cursor is set on the main form for the whole build and is switched back to
            // the arrow just before returning.
            Ge_00_00.welralio.Cursor = Cursors.WaitCursor;

            // This releases the report from a previous call. The empty catch lets the first call
            // proceed when there is nothing yet to close or dispose.
            try
            {
                report.Close();
                report.Dispose();
            }
            catch { }

            report = new Cp_01_11();

            sql_padrao1 sql = new sql_padrao1();

            // The header table's columns must exist before its rows are cleared and the single
            // header row below is created.
            CriarCamposCabecaCTe();

            dtCabeca.Rows.Clear();

            // The scheduler is taken from the current synchronization context. Parallel.Invoke
            // returns only after its action finishes, so CarregaLogoTipo has completed before the
            // report tables are bound further down.
            ParallelOptions parallelOptions = new ParallelOptions();
            parallelOptions.TaskScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            Parallel.Invoke(parallelOptions, () =>
            {
                CarregaLogoTipo();
            });

            // dtCabeca holds exactly one row after this, and every header field below is written
            // to Rows[0].
            DataRow drCabeca = dtCabeca.NewRow();
            dtCabeca.Rows.Add(drCabeca);

            // Empty party ids become "0" so that the IN list and the "record_id = ..." filters
            // below stay syntactically valid, for example "record_id = 0" instead of "record_id =
            // ".
            if (string.IsNullOrEmpty(dadosCTe.id_remetente)) dadosCTe.id_remetente = "0";
            if (string.IsNullOrEmpty(dadosCTe.id_expedidor)) dadosCTe.id_expedidor = "0";
            if (string.IsNullOrEmpty(dadosCTe.id_recebedor)) dadosCTe.id_recebedor = "0";
            if (string.IsNullOrEmpty(dadosCTe.id_destinatario)) dadosCTe.id_destinatario = "0";
            if (string.IsNullOrEmpty(dadosCTe.id_tomador)) dadosCTe.id_tomador = "0";
            if (string.IsNullOrEmpty(dadosCTe.id_emitente)) dadosCTe.id_emitente = "0";

            DataTable dtReme = new DataTable();
            DataTable dtRece = new DataTable();
            DataTable dtDest = new DataTable();
            DataTable dtExpe = new DataTable();
            DataTable dtTomador = new DataTable();
            DataTable dtEmit = new DataTable();
            DataTable dtMotorista = new DataTable();

            dtReme.Rows.Clear();

            // One query fetches every party at once. With remetente 10, expedidor "0", recebedor
            // "0", destinatario 25, tomador 10 and emitente 3, the condition is " AND d.record_id
            // in (10,0,0,25,10,3)".
            dtReme.Merge(sql.CarregaDiversos(" AND d.record_id in (" + String.Join(",", (new string[] { dadosCTe.id_remetente, dadosCTe.id_expedidor, dadosCTe.id_recebedor, dadosCTe.id_destinatario, dadosCTe.id_tomador, dadosCTe.id_emitente })) + ")", new List<string> { "1" }));

            // A single DataView over the query result is reused for each role, and every RowFilter
            // assignment replaces the previous filter.
            DataView dv = new DataView(dtReme);

            // dtRece receives the row whose record_id equals id_remetente. Merging into an empty
            // table with MissingSchemaAction.Add copies the columns along with the row.
            dv.RowFilter = "record_id = " + dadosCTe.id_remetente;
            dtRece.Merge(dv.ToTable(), true, MissingSchemaAction.Add);
            if (dtRece.Rows.Count > 0)
            {
                // The document number and postal code are masked for display, and the house number
                // is appended to the street, so "RUA A" with numero_imovel 120 becomes "RUA A,
                // 120". The same formatting is repeated for each role below.
                dtRece.Rows[0]["cgc_cic"] = padrao.utilitarios.RetornaMascaraCPFCNPJ(dtRece.Rows[0]["cgc_cic"].ToString());
                dtRece.Rows[0]["cep"] = padrao.utilitarios.RetornaMascaraCep(dtRece.Rows[0]["cep"].ToString());
                dtRece.Rows[0]["endereco"] = dtRece.Rows[0]["endereco"].ToString() + ", " + dtRece.Rows[0]["numero_imovel"].ToString();
                // When the flag is set, the real name is replaced by "DIVERSOS" while the address
                // and document number stay as loaded.
                if (dadosCTe.remetente_diversos) dtRece.Rows[0]["nome"] = "DIVERSOS";
            }

            dv.RowFilter = "record_id = " + dadosCTe.id_destinatario;
            dtDest.Merge(dv.ToTable(), true, MissingSchemaAction.Add);
            if (dtDest.Rows.Count > 0)
            {
                dtDest.Rows[0]["cgc_cic"] = padrao.utilitarios.RetornaMascaraCPFCNPJ(dtDest.Rows[0]["cgc_cic"].ToString());
                dtDest.Rows[0]["cep"] = padrao.utilitarios.RetornaMascaraCep(dtDest.Rows[0]["cep"].ToString());
                dtDest.Rows[0]["endereco"] = dtDest.Rows[0]["endereco"].ToString() + ", " + dtDest.Rows[0]["numero_imovel"].ToString();
                if (dadosCTe.destinatario_diversos) dtDest.Rows[0]["nome"] = "DIVERSOS";
            }

            dv.RowFilter = "record_id = " + dadosCTe.id_expedidor;
            dtExpe.Merge(dv.ToTable(), true, MissingSchemaAction.Add);
            if (dtExpe.Rows.Count > 0)
            {
                dtExpe.Rows[0]["cgc_cic"] = padrao.utilitarios.RetornaMascaraCPFCNPJ(dtExpe.Rows[0]["cgc_cic"].ToString());
                dtExpe.Rows[0]["cep"] = padrao.utilitarios.RetornaMascaraCep(dtExpe.Rows[0]["cep"].ToString());
                dtExpe.Rows[0]["endereco"] = dtExpe.Rows[0]["endereco"].ToString() + ", " + dtExpe.Rows[0]["numero_imovel"].ToString();
            }


            // If tomador matches none of the five cases, RowFilter is left as it was set for the
            // expedidor, so dtTomador then receives the expedidor's row.
            switch (dadosCTe.tomador)
            {
                case "Remetente": dv.RowFilter = "record_id = " + dadosCTe.id_remetente; break;
                case "Expedidor": dv.RowFilter = "record_id = " + dadosCTe.id_expedidor; break;
                case "Recebedor": dv.RowFilter = "record_id = " + dadosCTe.id_recebedor; break;
                case "Destinatário": dv.RowFilter = "record_id = " + dadosCTe.id_destinatario; break;
                case "Outro": dv.RowFilter = "record_id = " + dadosCTe.id_tomador; break;
            }
            dtTomador.Merge(dv.ToTable(), true, MissingSchemaAction.Add);
            if (dtTomador.Rows.Count > 0)
            {
                dtTomador.Rows[0]["cgc_cic"] = padrao.utilitarios.RetornaMascaraCPFCNPJ(dtTomador.Rows[0]["cgc_cic"].ToString());
                dtTomador.Rows[0]["cep"] = padrao.utilitarios.RetornaMascaraCep(dtTomador.Rows[0]["cep"].ToString());
                dtTomador.Rows[0]["endereco"] = dtTomador.Rows[0]["endereco"].ToString() + ", " + dtTomador.Rows[0]["numero_imovel"].ToString();
            }

            // Unlike the other roles, the emitente table never stays empty: a blank row is added
            // when no match is found.
            dv.RowFilter = "record_id = " + dadosCTe.id_emitente;
            dtEmit.Merge(dv.ToTable(), true, MissingSchemaAction.Add);
            if (dtEmit.Rows.Count > 0)
            {
                dtEmit.Rows[0]["cgc_cic"] = padrao.utilitarios.RetornaMascaraCPFCNPJ(dtEmit.Rows[0]["cgc_cic"].ToString());
                dtEmit.Rows[0]["cep"] = padrao.utilitarios.RetornaMascaraCep(dtEmit.Rows[0]["cep"].ToString());
                dtEmit.Rows[0]["endereco"] = dtEmit.Rows[0]["endereco"].ToString() + ", " + dtEmit.Rows[0]["numero_imovel"].ToString();
            }
            else
            {
                // This blank row keeps the dtEmit.Rows[0] reads in the report parameters below
                // from failing when the emitente is not found.
                dtEmit.Rows.Add(dtEmit.NewRow());
            }

            // dtMotorista is filtered by id_recebedor and formatted the same way, then bound to
            // the "centro_custo_m" report table.
            dv.RowFilter = "record_id = " + dadosCTe.id_recebedor;
            dtMotorista.Merge(dv.ToTable(), true, MissingSchemaAction.Add);
            if (dtMotorista.Rows.Count > 0)
            {
                dtMotorista.Rows[0]["cgc_cic"] = padrao.utilitarios.RetornaMascaraCPFCNPJ(dtMotorista.Rows[0]["cgc_cic"].ToString());
                dtMotorista.Rows[0]["cep"] = padrao.utilitarios.RetornaMascaraCep(dtMotorista.Rows[0]["cep"].ToString());
                dtMotorista.Rows[0]["endereco"] = dtMotorista.Rows[0]["endereco"].ToString() + ", " + dtMotorista.Rows[0]["numero_imovel"].ToString();
            }


            dtCabeca.Rows[0]["tipoCTe"] = dadosCTe.finalidade;
            dtCabeca.Rows[0]["tipo_servico"] = dadosCTe.tipo_servico;
            dtCabeca.Rows[0]["tomador_servico"] = dadosCTe.nome_tomador;
            // Payment form is printed only for XML version "2.00". Every other version gets an
            // empty string.
            if (dadosCTe.versaoXML == "2.00")
                dtCabeca.Rows[0]["formapagto"] = dadosCTe.forma_pagto;
            else
                dtCabeca.Rows[0]["formapagto"] = "";

            dtCabeca.Rows[0]["cfop"] = dadosCTe.cfop;
            dtCabeca.Rows[0]["inicio_prestacao"] = dadosCTe.cidade_inicio;
            dtCabeca.Rows[0]["termino_prestacao"] = dadosCTe.cidade_fim;
            dtCabeca.Rows[0]["produto"] = dadosCTe.produto_predominante;
            dtCabeca.Rows[0]["outras_caracteristicas"] = dadosCTe.outras_caracteristicas_carga;
            dtCabeca.Rows[0]["cubagem"] = dadosCTe.cubagem;
            dtCabeca.Rows[0]["volume"] = dadosCTe.qtdeVolume;
            dtCabeca.Rows[0]["valor_mercadoria"] = dadosCTe.valor_mercadoria;
            // The status column is false only for the exact text "CANCELADO" and true for any
            // other situacao, including null.
            dtCabeca.Rows[0]["status"] = (dadosCTe.situacao == "CANCELADO" ? false : true);

            // Only the first insurance row is shown. When there is none, "seguradora" is not
            // assigned, while the other three fields are set to empty strings.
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

            // The 44-character key is shown in eleven groups of four separated by spaces, for
            // example "3519..." becomes "3519 ...". A non-empty key shorter than 44 characters
            // makes Substring throw.
            if (!string.IsNullOrEmpty(dadosCTe.chave_acesso))
                dtCabeca.Rows[0]["nfe_chave_acesso"] = dadosCTe.chave_acesso.Substring(0, 4) + " " + dadosCTe.chave_acesso.Substring(4, 4) + " " + dadosCTe.chave_acesso.Substring(8, 4) + " " + dadosCTe.chave_acesso.Substring(12, 4) + " " + dadosCTe.chave_acesso.Substring(16, 4) + " " + dadosCTe.chave_acesso.Substring(20, 4) + " " + dadosCTe.chave_acesso.Substring(24, 4) + " " + dadosCTe.chave_acesso.Substring(28, 4) + " " + dadosCTe.chave_acesso.Substring(32, 4) + " " + dadosCTe.chave_acesso.Substring(36, 4) + " " + dadosCTe.chave_acesso.Substring(40, 4);
            else
                dtCabeca.Rows[0]["nfe_chave_acesso"] = "";

            dtCabeca.Rows[0]["protocolo_nfe"] = dadosCTe.protocolo_nfe;
            dtCabeca.Rows[0]["serie"] = dadosCTe.serie;
            // Up to three cargo quantity rows fill three unit/quantity column pairs. Missing rows
            // print "" as the unit and "0,00" as the quantity, so two rows leave only the third
            // pair at its defaults.
            dtCabeca.Rows[0]["tipo_medida"] = dadosCTe.dtQtdCarga.Rows.Count > 0 ? dadosCTe.dtQtdCarga.Rows[0]["unid_medida"] : "";
            dtCabeca.Rows[0]["qtde_medida"] = dadosCTe.dtQtdCarga.Rows.Count > 0 ? dadosCTe.dtQtdCarga.Rows[0]["qtd_carga"] : "0,00";
            dtCabeca.Rows[0]["tipo_medida2"] = dadosCTe.dtQtdCarga.Rows.Count > 1 ? dadosCTe.dtQtdCarga.Rows[1]["unid_medida"] : "";
            dtCabeca.Rows[0]["qtde_medida2"] = dadosCTe.dtQtdCarga.Rows.Count > 1 ? dadosCTe.dtQtdCarga.Rows[1]["qtd_carga"] : "0,00";
            dtCabeca.Rows[0]["tipo_medida3"] = dadosCTe.dtQtdCarga.Rows.Count > 2 ? dadosCTe.dtQtdCarga.Rows[2]["unid_medida"] : "";
            dtCabeca.Rows[0]["qtde_medida3"] = dadosCTe.dtQtdCarga.Rows.Count > 2 ? dadosCTe.dtQtdCarga.Rows[2]["qtd_carga"] : "0,00";


            // Both tables share one layout. dtComissao receives documents from the first three
            // positions of dtNotas, and dtOutros receives the rest.
            DataTable dtComissao = new DataTable();
            dtComissao.Columns.Add("tipo", typeof(string));
            dtComissao.Columns.Add("cnpj", typeof(string));
            dtComissao.Columns.Add("nrodoc", typeof(string));
            dtComissao.Columns.Add("chave_acesso", typeof(string));

            DataTable dtOutros = new DataTable();
            dtOutros.Columns.Add("tipo", typeof(string));
            dtOutros.Columns.Add("cnpj", typeof(string));
            dtOutros.Columns.Add("nrodoc", typeof(string));
            dtOutros.Columns.Add("chave_acesso", typeof(string));

            // At most three positions are examined for the first table. With five notes, i is 3
            // and positions 3 and 4 are left for the second loop.
            int i = dadosCTe.dtNotas.Rows.Count;
            if (i > 3) i = 3;

            for (int t = 0; t < i; t++)
            {
                // Deleted or detached rows are skipped but still use up one of the three
                // positions. With row 1 deleted in a five-row table, dtComissao gets rows 0 and 2
                // and dtOutros gets rows 3 and 4.
                if (dadosCTe.dtNotas.Rows[t].RowState != DataRowState.Deleted && dadosCTe.dtNotas.Rows[t].RowState != DataRowState.Detached)
                {
                    // A tipoDoc of "2" becomes a generic "Documento" line using ndoc and no CNPJ.
                    // Any other type is added only when its access key has exactly 44 characters;
                    // shorter keys produce no line at all.
                    if (dadosCTe.dtNotas.Rows[t]["tipoDoc"].ToString() != "2")
                    {
                        if (dadosCTe.dtNotas.Rows[t]["chave_acesso"].ToString().Length == 44)
                        {
                            DataRow dr = dtComissao.NewRow();
                            dr["tipo"] = dadosCTe.dtNotas.Rows[t]["chave_acesso"].ToString().Length == 44 ? "NF-e" : "NF";
                            // From the 44-digit NF-e key, positions 6 to 19 give the issuer CNPJ,
                            // which is then masked. Positions 22 to 24 give the series and 25 to
                            // 33 the number, shown as "series / number".
                            dr["cnpj"] = padrao.utilitarios.RetornaMascaraCPFCNPJ(dadosCTe.dtNotas.Rows[t]["chave_acesso"].ToString().Substring(6, 14));
                            dr["nrodoc"] = dadosCTe.dtNotas.Rows[t]["chave_acesso"].ToString().Substring(22, 3) + " / " + dadosCTe.dtNotas.Rows[t]["chave_acesso"].ToString().Substring(25, 9);
                            dr["chave_acesso"] = dadosCTe.dtNotas.Rows[t]["chave_acesso"].ToString();
                            dtComissao.Rows.Add(dr);
                        }
                    }
                    else
                    {
                        DataRow dr = dtComissao.NewRow();
                        dr["tipo"] = "Documento";
                        dr["cnpj"] = "";
                        dr["nrodoc"] = dadosCTe.dtNotas.Rows[t]["ndoc"].ToString();
                        dtComissao.Rows.Add(dr);
                    }
                }
            }

            // Same rules as the first loop, applied from position 3 to the end of dtNotas.
            if (dadosCTe.dtNotas.Rows.Count > 3)
            {
                for (int e = 3; e < dadosCTe.dtNotas.Rows.Count; e++)
                {
                    if (dadosCTe.dtNotas.Rows[e].RowState != DataRowState.Deleted && dadosCTe.dtNotas.Rows[e].RowState != DataRowState.Detached)
                    {
                        if (dadosCTe.dtNotas.Rows[e]["tipoDoc"].ToString() != "2")
                        {
                            if (dadosCTe.dtNotas.Rows[e]["chave_acesso"].ToString().Length == 44)
                            {
                                DataRow dr = dtOutros.NewRow();
                                dr["tipo"] = dadosCTe.dtNotas.Rows[e]["chave_acesso"].ToString().Length == 44 ? "NF-e" : "NF";
                                dr["cnpj"] = padrao.utilitarios.RetornaMascaraCPFCNPJ(dadosCTe.dtNotas.Rows[e]["chave_acesso"].ToString().Substring(6, 14));
                                dr["nrodoc"] = dadosCTe.dtNotas.Rows[e]["chave_acesso"].ToString().Substring(22, 3) + " / " + dadosCTe.dtNotas.Rows[e]["chave_acesso"].ToString().Substring(25, 9);
                                dr["chave_acesso"] = dadosCTe.dtNotas.Rows[e]["chave_acesso"].ToString();
                                dtOutros.Rows.Add(dr);
                            }
                        }
                        else
                        {
                            DataRow dr = dtOutros.NewRow();
                            dr["tipo"] = "Documento";
                            dr["cnpj"] = "";
                            dr["nrodoc"] = dadosCTe.dtNotas.Rows[e]["ndoc"].ToString();
                            dtOutros.Rows.Add(dr);
                        }
                    }
                }
            }

            // A null driver table is replaced with an empty one so that the report data source
            // below always receives a table.
            if (dadosCTe.dtMotorista == null) dadosCTe.dtMotorista = new DataTable();

            try
            {
                // The QR code image is stored in a byte[] column on the sender rows. The empty
                // catch lets processing continue if the column already exists.
                dtRece.Columns.Add("logotipo", typeof(byte[]));
            }
            catch { }

            // The environment code defaults to "1" and becomes "2" when rbHomo is checked. The
            // Cp_01_00 form is tried first, then Cp_06_00, and if both lookups throw, "1" is kept.
            string dt = "1";
            try
            {
                dt = nota.Cp_01_00.cp_01_00.rbHomo.Checked ? "2" : "1";
            }
            catch (Exception)
            {
                try
                {
                    dt = nota.Cp_06_00.cp_06_00.rbHomo.Checked ? "2" : "1";
                }
                catch (Exception)
                { }
            }
            // The URL is the state-specific base from QrCodeEstado plus the key and environment,
            // for example base + "?chCTe=" + key + "&tpAmb=2".
            string param = QrCodeEstado(dadosCTe.endereco_emitente.uf, dt) + "?chCTe=" + dadosCTe.chave_acesso + "&tpAmb=" + dt;

            // Every sender row gets the same QR code image. If no sender was found, dtRece has no
            // rows and no image is set.
            for (int x = 0; x < dtRece.Rows.Count; x++)
            {
                dtRece.Rows[x]["logotipo"] = CriarQrCode(param);
            }

            // Each named report table is fed one of the prepared DataTables, and several report
            // table names differ from the data they receive: "banco" gets the sender,
            // "banco_carteiras" the destinatario, "caixa" the expedidor and "centro_custo" the
            // tomador.
            report.Database.Tables["contas"].SetDataSource(dadosCTe.dtVeicPrincipal);
            report.Database.Tables["cfo"].SetDataSource(dadosCTe.dtMotorista);
            report.Database.Tables["comissao"].SetDataSource(dtComissao);

            report.Database.Tables["nota"].SetDataSource(dtCabeca);
            report.Database.Tables["banco"].SetDataSource(dtRece);
            report.Database.Tables["banco_carteiras"].SetDataSource(dtDest);
            report.Database.Tables["caixa"].SetDataSource(dtExpe);
            report.Database.Tables["centro_custo"].SetDataSource(dtTomador);
            report.Database.Tables["centro_custo_m"].SetDataSource(dtMotorista);
            report.Database.Tables["empresa_parametro"].SetDataSource(dtLogo);
            report.Database.Tables["classificacao_fiscal"].SetDataSource(dtOutros);



            // All emitente parameters read dtEmit.Rows[0], which is guaranteed to exist because of
            // the blank row added when the emitente is missing. In that case these parameters show
            // only their fixed labels.
            report.DataDefinition.ParameterFields["nome_empresa"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dtEmit.Rows[0]["nome"].ToString()));
            report.DataDefinition.ParameterFields["endereco_empresa"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dtEmit.Rows[0]["endereco"].ToString() + " CEP: " + padrao.utilitarios.RetornaMascaraCep(dtEmit.Rows[0]["cep"].ToString())));
            // The city line combines city, state, bairro and phone, for example "CITY-SP - CENTRO
            // Telefone: 1234".
            report.DataDefinition.ParameterFields["cidade_empresa"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dtEmit.Rows[0]["cidade"].ToString() + "-" + dtEmit.Rows[0]["estado"].ToString() + " - " + padrao.utilitarios.RetornaMascaraCep(dtEmit.Rows[0]["bairro"].ToString()) + " Telefone: " + dtEmit.Rows[0]["fone"].ToString()));
            // The barcode parameter comes from monta_codigo_barras only when an access key exists;
            // otherwise it is an empty string.
            report.DataDefinition.ParameterFields["chave_acesso_barra"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(!string.IsNullOrEmpty(dadosCTe.chave_acesso) ? monta_codigo_barras(dadosCTe.chave_acesso) : ""));
            report.DataDefinition.ParameterFields["situacao_cte"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dadosCTe.situacao));
            report.DataDefinition.ParameterFields["cnpj_ie_emit"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros("CNPJ: " + padrao.utilitarios.RetornaMascaraCPFCNPJ(dtEmit.Rows[0]["cgc_cic"].ToString()) + " IE: " + dtEmit.Rows[0]["inscricao_estadual"]?.ToString()));

            // A null or empty model is normalized to "" before it is passed as a report parameter.
            if (string.IsNullOrEmpty(dadosCTe.modelo_cte))
            {
                dadosCTe.modelo_cte = "";
            }

            report.DataDefinition.ParameterFields["modelo_cte"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dadosCTe.modelo_cte));

            // The normal cursor is restored only on this path, after all bindings and parameters
            // are applied.
            Ge_00_00.welralio.Cursor = Cursors.Arrow;

            // The report is returned as Object, so callers must cast it to use it as a report
            // document.
            return report;
        }
    }
}
