/*
 * Builds the printable DACTE report for a CT-e from a DadosCTe object, and asks the SEFAZ status
 * web service whether it is running. MontaDacteXML rebuilds the shared dtCabeca header table,
 * loads the shared dtLogo table, copies one query's column layout into a table for each party,
 * fills one row per party, binds every table to the Crystal report by table name and sets the
 * report parameters. The status path starts in consulta_status, which stores the certificate,
 * environment, UF and emission type in class fields. VerStatusServico then writes a request XML
 * and calls StatusServico, which configures the SOAP client and calls acessa_sefaz. Finally it
 * reads the first xMotivo from the return file and deletes that file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Ionic.Zip;
using System.Xml;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using MessagingToolkit.QRCode;
using MessagingToolkit.QRCode.Codec;
using System.Security.Cryptography.X509Certificates;
using padrao;
using dataset.DataSetCTETableAdapters;
using nota;
using dataset;
using System.Threading.Tasks;
using static Welralio.funcoes.funcoes_diversas;
using Newtonsoft.Json;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using nota.wsStatusCTe;

namespace Welralio.classes
{
    public partial class conhecimento_eletronico
    {
        /// <summary>
        /// Fills and returns the class-level report field, so the object handed back is the same
        /// instance the next call will close and dispose.
        /// </summary>
        public object MontaDacteXML(int orientacao, bool imprimir, DadosCTe dadosCTe)
        {
            Ge_00_00.welralio.Cursor = Cursors.WaitCursor;
            // The previous report is closed and disposed before a new one replaces it; the empty
            // catch absorbs errors such as a null report on the first call.
            try
            {
                report.Close();
                report.Dispose();
            }
            catch
            {
            }

            report = new Cp_01_11();
            sql_padrao1 sql = new sql_padrao1();

            // The header columns must be recreated before any row is added, and the rows cleared,
            // so the single row created below is the only row and sits at index 0.
            CriarCamposCabecaCTe();
            dtCabeca.Rows.Clear();

            // Parallel.Invoke blocks until its action finishes, so dtLogo is loaded before it is
            // bound to "empresa_parametro" near the end; the scheduler comes from the calling
            // thread's synchronization context.
            var optionP = new ParallelOptions();
            optionP.TaskScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            Parallel.Invoke(
                    optionP,
                    () => CarregaLogoTipo()
                );

            // One header row is added up front so every later write can address dtCabeca.Rows[0]
            // directly.
            DataRow lin = dtCabeca.NewRow();
            dtCabeca.Rows.Add(lin);

            DataTable dtEmitente = new DataTable();
            DataTable dtDestinatario = new DataTable();
            DataTable dtCaixa = new DataTable();
            DataTable dtRecebedor = new DataTable();
            DataTable dtTomador = new DataTable();
            DataTable dtRemetente = new DataTable();
            DataTable dtDadosEmitente = new DataTable();

            dtEmitente.Rows.Clear();
            // Merge copies both the columns and any returned rows into each party table. Later
            // code reads dtDadosEmitente.Rows[0] as the row filled here, which holds only when
            // this query returns no rows.
            dtEmitente.Merge(sql.CarregaDiversos(" AND d.record_id in (0) ", new List<string>() { "1" }));

            dtRemetente.Merge(dtEmitente, true, MissingSchemaAction.Add);
            dtDadosEmitente.Merge(dtEmitente, true, MissingSchemaAction.Add);
            dtCaixa.Merge(dtEmitente, true, MissingSchemaAction.Add);
            dtTomador.Merge(dtEmitente, true, MissingSchemaAction.Add);
            dtDestinatario.Merge(dtEmitente, true, MissingSchemaAction.Add);
            dtRecebedor.Merge(dtEmitente, true, MissingSchemaAction.Add);

            // Each party row gets a masked CPF/CNPJ and CEP, and endereco joins street and number
            // with ", ", e.g. street "Rua A" and number "100" give "Rua A, 100".
            DataRow drow = dtDadosEmitente.NewRow();

            drow["cgc_cic"] = utilitarios.RetornaMascaraCPFCNPJ(dadosCTe.endereco_emitente.cnpj);
            drow["nome"] = dadosCTe.endereco_emitente.nome;
            drow["inscricao_estadual"] = dadosCTe.endereco_emitente.ie;
            drow["endereco"] = dadosCTe.endereco_emitente.endereco + ", " + dadosCTe.endereco_emitente.numero_imovel;
            drow["cidade"] = dadosCTe.endereco_emitente.cidade;
            drow["estado"] = dadosCTe.endereco_emitente.uf;
            drow["pais"] = dadosCTe.endereco_emitente.pais;
            drow["fone"] = dadosCTe.endereco_emitente.fone;
            drow["cep"] = utilitarios.RetornaMascaraCep(dadosCTe.endereco_emitente.cep);
            dtDadosEmitente.Rows.Add(drow);

            drow = dtDestinatario.NewRow();
            drow["cgc_cic"] = utilitarios.RetornaMascaraCPFCNPJ(dadosCTe.endereco_destinatario.cnpj);
            drow["nome"] = dadosCTe.endereco_destinatario.nome;
            drow["inscricao_estadual"] = dadosCTe.endereco_destinatario.ie;
            drow["endereco"] = dadosCTe.endereco_destinatario.endereco + ", " + dadosCTe.endereco_destinatario.numero_imovel;
            drow["cidade"] = dadosCTe.endereco_destinatario.cidade;
            drow["estado"] = dadosCTe.endereco_destinatario.uf;
            drow["pais"] = dadosCTe.endereco_destinatario.pais;
            drow["fone"] = dadosCTe.endereco_destinatario.fone;
            drow["cep"] = utilitarios.RetornaMascaraCep(dadosCTe.endereco_destinatario.cep);
            dtDestinatario.Rows.Add(drow);


            // dtCaixa carries the expedidor's data and is bound to the report table "caixa".
            drow = dtCaixa.NewRow();
            drow["cgc_cic"] = utilitarios.RetornaMascaraCPFCNPJ(dadosCTe.endereco_expedidor.cnpj);
            drow["nome"] = dadosCTe.endereco_expedidor.nome;
            drow["inscricao_estadual"] = dadosCTe.endereco_expedidor.ie;
            drow["endereco"] = dadosCTe.endereco_expedidor.endereco + ", " + dadosCTe.endereco_expedidor.numero_imovel;
            drow["cidade"] = dadosCTe.endereco_expedidor.cidade;
            drow["estado"] = dadosCTe.endereco_expedidor.uf;
            drow["pais"] = dadosCTe.endereco_expedidor.pais;
            drow["fone"] = dadosCTe.endereco_expedidor.fone;
            drow["cep"] = utilitarios.RetornaMascaraCep(dadosCTe.endereco_expedidor.cep);
            dtCaixa.Rows.Add(drow);


            drow = dtRecebedor.NewRow();
            drow["cgc_cic"] = utilitarios.RetornaMascaraCPFCNPJ(dadosCTe.endereco_recebedor.cnpj);
            drow["nome"] = dadosCTe.endereco_recebedor.nome;
            drow["inscricao_estadual"] = dadosCTe.endereco_recebedor.ie;
            drow["endereco"] = dadosCTe.endereco_recebedor.endereco + ", " + dadosCTe.endereco_recebedor.numero_imovel;
            drow["cidade"] = dadosCTe.endereco_recebedor.cidade;
            drow["estado"] = dadosCTe.endereco_recebedor.uf;
            drow["pais"] = dadosCTe.endereco_recebedor.pais;
            drow["fone"] = dadosCTe.endereco_recebedor.fone;
            drow["cep"] = utilitarios.RetornaMascaraCep(dadosCTe.endereco_recebedor.cep);
            dtRecebedor.Rows.Add(drow);

            drow = dtRemetente.NewRow();
            drow["cgc_cic"] = utilitarios.RetornaMascaraCPFCNPJ(dadosCTe.endereco_remetente.cnpj);
            drow["nome"] = dadosCTe.endereco_remetente.nome;
            drow["inscricao_estadual"] = dadosCTe.endereco_remetente.ie;
            drow["endereco"] = dadosCTe.endereco_remetente.endereco + ", " + dadosCTe.endereco_remetente.numero_imovel;
            drow["cidade"] = dadosCTe.endereco_remetente.cidade;
            drow["estado"] = dadosCTe.endereco_remetente.uf;
            drow["pais"] = dadosCTe.endereco_remetente.pais;
            drow["fone"] = dadosCTe.endereco_remetente.fone;
            drow["cep"] = utilitarios.RetornaMascaraCep(dadosCTe.endereco_remetente.cep);
            dtRemetente.Rows.Add(drow);

            // Chooses whose address is printed as the tomador by exact, case-sensitive match on
            // the text, e.g. "Destinatário" needs the accent. "Outro" and any unmatched value keep
            // the endereco_tomador already present. The assignment changes the caller's dadosCTe.
            switch (dadosCTe.tomador)
            {
                case "Remetente":
                    dadosCTe.endereco_tomador = dadosCTe.endereco_remetente;
                    break;
                case "Expedidor":
                    dadosCTe.endereco_tomador = dadosCTe.endereco_expedidor;
                    break;
                case "Recebedor":
                    dadosCTe.endereco_tomador = dadosCTe.endereco_recebedor;
                    break;
                case "Destinatário":
                    dadosCTe.endereco_tomador = dadosCTe.endereco_destinatario;
                    break;
                case "Outro":
                    dadosCTe.endereco_tomador = dadosCTe.endereco_tomador;
                    break;
            }

            drow = dtTomador.NewRow();
            drow["cgc_cic"] = utilitarios.RetornaMascaraCPFCNPJ(dadosCTe.endereco_tomador.cnpj);
            drow["nome"] = dadosCTe.endereco_tomador.nome;
            drow["inscricao_estadual"] = dadosCTe.endereco_tomador.ie;
            drow["endereco"] = dadosCTe.endereco_tomador.endereco + ", " + dadosCTe.endereco_tomador.numero_imovel;
            drow["cidade"] = dadosCTe.endereco_tomador.cidade;
            drow["estado"] = dadosCTe.endereco_tomador.uf;
            drow["pais"] = dadosCTe.endereco_tomador.pais;
            drow["fone"] = dadosCTe.endereco_tomador.fone;
            drow["cep"] = utilitarios.RetornaMascaraCep(dadosCTe.endereco_tomador.cep);
            dtTomador.Rows.Add(drow);


            dtCabeca.Rows[0]["tipoCTe"] = dadosCTe.finalidade;
            dtCabeca.Rows[0]["tipo_servico"] = dadosCTe.tipo_servico;
            dtCabeca.Rows[0]["tomador_servico"] = dadosCTe.nome_tomador;

            // The payment form is printed only when versaoXML is exactly "2.00"; any other
            // version, e.g. "3.00", prints an empty string.
            if (dadosCTe.versaoXML == "2.00")
                dtCabeca.Rows[0]["formapagto"] = dadosCTe.forma_pagto;
            else
                dtCabeca.Rows[0]["formapagto"] = "";

            dtCabeca.Rows[0]["cfop"] = dadosCTe.cfop;
            dtCabeca.Rows[0]["inicio_prestacao"] = dadosCTe.cidade_inicio;
            dtCabeca.Rows[0]["termino_prestacao"] = dadosCTe.cidade_fim;
            dtCabeca.Rows[0]["produto"] = dadosCTe.produto_predominante;
            dtCabeca.Rows[0]["outras_caracteristicas"] = dadosCTe.outras_caracteristicas_carga;
            dtCabeca.Rows[0]["valor_mercadoria"] = dadosCTe.valor_mercadoria;
            dtCabeca.Rows[0]["status"] = true;

            // Only the first insurance row is printed. With no rows, seguradora stays DBNull while
            // the other three insurance fields are set to "".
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

            // A non-empty key is read as 44 characters and split into eleven groups of four joined
            // by spaces, making 54 characters. A non-empty key shorter than 44 makes Substring
            // throw ArgumentOutOfRangeException.
            if (!String.IsNullOrEmpty(dadosCTe.chave_acesso))
                dtCabeca.Rows[0]["nfe_chave_acesso"] = dadosCTe.chave_acesso.Substring(0, 4) + " " +
                                                             dadosCTe.chave_acesso.Substring(4, 4) + " " +
                                                             dadosCTe.chave_acesso.Substring(8, 4) + " " +
                                                             dadosCTe.chave_acesso.Substring(12, 4) + " " +
                                                             dadosCTe.chave_acesso.Substring(16, 4) + " " +
                                                             dadosCTe.chave_acesso.Substring(20, 4) + " " +
                                                             dadosCTe.chave_acesso.Substring(24, 4) + " " +
                                                             dadosCTe.chave_acesso.Substring(28, 4) + " " +
                                                             dadosCTe.chave_acesso.Substring(32, 4) + " " +
                                                             dadosCTe.chave_acesso.Substring(36, 4) + " " +
                                                             dadosCTe.chave_acesso.Substring(40, 4);
            else
                dtCabeca.Rows[0]["nfe_chave_acesso"] = "";

            dtCabeca.Rows[0]["protocolo_nfe"] = dadosCTe.protocolo_nfe;
            dtCabeca.Rows[0]["serie"] = dadosCTe.serie;

            // Only the first cargo-quantity row is printed; with none, both fields fall back to
            // "0".
            dtCabeca.Rows[0]["tipo_medida"] = dadosCTe.dtQtdCarga.Rows.Count > 0 ? dadosCTe.dtQtdCarga.Rows[0]["unid_medida"] : "0";
            dtCabeca.Rows[0]["qtde_medida"] = dadosCTe.dtQtdCarga.Rows.Count > 0 ? dadosCTe.dtQtdCarga.Rows[0]["qtd_carga"] : "0";

            DataTable dtDetalhe = new DataTable();
            dtDetalhe.Columns.Add("tipo", typeof(String));
            dtDetalhe.Columns.Add("cnpj", typeof(String));
            dtDetalhe.Columns.Add("nrodoc", typeof(String));
            dtDetalhe.Columns.Add("chave_acesso", typeof(String));

            // Builds one detail line per linked document for the report table "comissao".
            for (int i = 0; i < dadosCTe.dtNotas.Rows.Count; i++)
            {
                // Deleted rows throw when their fields are read, and detached rows are not meant
                // to be shown, so both are skipped.
                if (dadosCTe.dtNotas.Rows[i].RowState == DataRowState.Deleted || dadosCTe.dtNotas.Rows[i].RowState == DataRowState.Detached) continue;

                // tipoDoc "2" marks a generic document printed with its ndoc. Any other row with a
                // 44-character key is treated as NF-e: the CNPJ is taken from positions 6 to 19,
                // and the number is printed as the series at 22 to 24, " / ", then the number at
                // 25 to 33. For example, "001" and "000012345" give "001 / 000012345". A shorter
                // key prints as "NF" with the nota column.
                if (dadosCTe.dtNotas.Rows[i]["tipoDoc"].ToString() != "2")
                {
                    DataRow dr = dtDetalhe.NewRow();
                    dr["tipo"] = dadosCTe.dtNotas.Rows[i]["chave_acesso"].ToString().Length == 44 ? "NF-e" : "NF";
                    dr["cnpj"] = dadosCTe.dtNotas.Rows[i]["chave_acesso"].ToString().Length == 44 ? utilitarios.RetornaMascaraCPFCNPJ(dadosCTe.dtNotas.Rows[i]["chave_acesso"].ToString().Substring(6, 14)) : "";
                    dr["nrodoc"] = dadosCTe.dtNotas.Rows[i]["chave_acesso"].ToString().Length == 44 ? dadosCTe.dtNotas.Rows[i]["chave_acesso"].ToString().Substring(22, 3) + " / " + dadosCTe.dtNotas.Rows[i]["chave_acesso"].ToString().Substring(25, 9) : dadosCTe.dtNotas.Rows[i]["nota"].ToString();
                    dtDetalhe.Rows.Add(dr);
                }
                else
                {
                    DataRow dr = dtDetalhe.NewRow();
                    dr["tipo"] = "Documento";
                    dr["cnpj"] = "";
                    dr["nrodoc"] = dadosCTe.dtNotas.Rows[i]["ndoc"].ToString();
                    dtDetalhe.Rows.Add(dr);
                }
            }




            // Adds the image column that carries the QR code; the empty catch absorbs the
            // duplicate-name error if the merged layout already has a "logotipo" column.
            try
            {
                dtRemetente.Columns.Add("logotipo", typeof(Byte[]));
            }
            catch { }

            // tpAmb is "2" when the homologation option on the CT-e form is checked, otherwise
            // "1". If reading the form throws, for example because the form does not exist, it
            // falls back to "1", so the initial "0" is never used.
            string tpAmvCTe = "0";
            try
            {
                tpAmvCTe = nota.Cp_01_00.cp_01_00.rbHomo.Checked ? "2" : "1";
            }
            catch (Exception)
            {
                tpAmvCTe = "1";
            }
            // The QR code URL is the state's base address from QrCodeEstado plus the key and
            // environment, e.g. key K in homologation gives base + "?chCTe=K&tpAmb=2".
            string qrCodeCTe = QrCodeEstado(dadosCTe.endereco_emitente.uf, tpAmvCTe) + "?chCTe=" + dadosCTe.chave_acesso + "&tpAmb=" + tpAmvCTe;

            // Every remetente row receives the same QR image, so the report reads the QR code from
            // table "banco" whichever row it uses.
            for (int i = 0; i < dtRemetente.Rows.Count; i++)
            {
                dtRemetente.Rows[i]["logotipo"] = CriarQrCode(qrCodeCTe);
            }

            // dtNota keeps the detail layout but gets no rows before it is bound to
            // "classificacao_fiscal".
            DataTable dtNota = new DataTable();
            dtNota.Columns.Add("tipo", typeof(String));
            dtNota.Columns.Add("cnpj", typeof(String));
            dtNota.Columns.Add("nrodoc", typeof(String));
            dtNota.Columns.Add("chave_acesso", typeof(String));

            // A null driver table is replaced by an empty one so SetDataSource always receives a
            // table.
            if (dadosCTe.dtMotorista == null) dadosCTe.dtMotorista = new DataTable();

            // The report table names do not describe their contents; the binding is purely by
            // name, e.g. the header goes to "nota", the tomador to "centro_custo" and the
            // recebedor to "centro_custo_m", and the report layout decides which fields read them.
            report.Database.Tables["contas"].SetDataSource(dadosCTe.dtVeicPrincipal);
            report.Database.Tables["cfo"].SetDataSource(dadosCTe.dtMotorista);
            report.Database.Tables["comissao"].SetDataSource(dtDetalhe);
            report.Database.Tables["nota"].SetDataSource(dtCabeca);
            report.Database.Tables["banco"].SetDataSource(dtRemetente);
            report.Database.Tables["banco_carteiras"].SetDataSource(dtDestinatario);
            report.Database.Tables["caixa"].SetDataSource(dtCaixa);
            report.Database.Tables["centro_custo"].SetDataSource(dtTomador);
            report.Database.Tables["centro_custo_m"].SetDataSource(dtRecebedor);
            report.Database.Tables["empresa_parametro"].SetDataSource(dtLogo);
            report.Database.Tables["classificacao_fiscal"].SetDataSource(dtNota);

            // The emitter parameters are read from dtDadosEmitente.Rows[0]; the city parameter
            // joins city and state with "-", e.g. "Cidade-UF".
            report.DataDefinition.ParameterFields["cnpj_ie_emit"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros("CNPJ: " + utilitarios.RetornaMascaraCPFCNPJ(dtDadosEmitente.Rows[0]["cgc_cic"].ToString()) + " IE: " + dtDadosEmitente.Rows[0]["inscricao_estadual"]?.ToString()));
            report.DataDefinition.ParameterFields["nome_empresa"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dtDadosEmitente.Rows[0]["nome"]));
            report.DataDefinition.ParameterFields["endereco_empresa"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dtDadosEmitente.Rows[0]["endereco"].ToString()));
            report.DataDefinition.ParameterFields["cidade_empresa"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dtDadosEmitente.Rows[0]["cidade"].ToString() + "-" + dtDadosEmitente.Rows[0]["estado"].ToString()));
            // The barcode parameter is built from the access key only when a key exists; otherwise
            // it is an empty string.
            report.DataDefinition.ParameterFields["chave_acesso_barra"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(!String.IsNullOrEmpty(dadosCTe.chave_acesso) ? monta_codigo_barras(dadosCTe.chave_acesso) : ""));
            report.DataDefinition.ParameterFields["situacao_cte"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dadosCTe.situacao));
            // A null or empty model is normalized to "" before it becomes a report parameter.
            if (String.IsNullOrEmpty(dadosCTe.modelo_cte))
            {
                dadosCTe.modelo_cte = "";
            }
            report.DataDefinition.ParameterFields["modelo_cte"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dadosCTe.modelo_cte));
            Ge_00_00.welralio.Cursor = Cursors.Arrow;
            return report;
        }

        /// <summary>
        /// Recreates the header columns with the types the report expects, so values written by
        /// MontaDacteXML must convert: the amounts to double, nota and serie to int, and the two
        /// dates to DateTime. Columns such as cubagem, volume and the second and third measures are
        /// never written there and stay DBNull. The empty catch swallows any failure while
        /// rebuilding.
        /// </summary>
        private void CriarCamposCabecaCTe()
        {
            try
            {
                dtCabeca.Columns.Clear();
                dtCabeca.Columns.Add("tipoCTe", typeof(String));
                dtCabeca.Columns.Add("tipo_servico", typeof(String));
                dtCabeca.Columns.Add("tomador_servico", typeof(String));
                dtCabeca.Columns.Add("formapagto", typeof(String));
                dtCabeca.Columns.Add("cfop", typeof(String));
                dtCabeca.Columns.Add("inicio_prestacao", typeof(String));
                dtCabeca.Columns.Add("termino_prestacao", typeof(String));
                dtCabeca.Columns.Add("produto", typeof(String));
                dtCabeca.Columns.Add("outras_caracteristicas", typeof(String));
                dtCabeca.Columns.Add("valor_mercadoria", typeof(double));
                dtCabeca.Columns.Add("seguradora", typeof(String));
                dtCabeca.Columns.Add("responsavel", typeof(String));
                dtCabeca.Columns.Add("apolice", typeof(String));
                dtCabeca.Columns.Add("averbacao", typeof(String));
                dtCabeca.Columns.Add("valor_servico", typeof(double));
                dtCabeca.Columns.Add("valor_receber", typeof(double));
                dtCabeca.Columns.Add("situacao_tributaria", typeof(String));
                dtCabeca.Columns.Add("base_calculo", typeof(double));
                dtCabeca.Columns.Add("icms", typeof(double));
                dtCabeca.Columns.Add("valor_icms", typeof(double));
                dtCabeca.Columns.Add("reducao", typeof(double));
                dtCabeca.Columns.Add("observacao", typeof(String));
                dtCabeca.Columns.Add("rntrc", typeof(String));
                dtCabeca.Columns.Add("ciot", typeof(String));
                dtCabeca.Columns.Add("data_prev_entrega", typeof(DateTime));
                dtCabeca.Columns.Add("nota", typeof(int));
                dtCabeca.Columns.Add("data_emissao", typeof(DateTime));
                dtCabeca.Columns.Add("nfe_chave_acesso", typeof(String));
                dtCabeca.Columns.Add("protocolo_nfe", typeof(String));
                dtCabeca.Columns.Add("tipo_medida", typeof(String));
                dtCabeca.Columns.Add("qtde_medida", typeof(double));
                dtCabeca.Columns.Add("serie", typeof(int));
                dtCabeca.Columns.Add("msgImposto", typeof(String));
                dtCabeca.Columns.Add("cubagem", typeof(double));
                dtCabeca.Columns.Add("volume", typeof(double));
                dtCabeca.Columns.Add("tipo_medida2", typeof(String));
                dtCabeca.Columns.Add("tipo_medida3", typeof(String));
                dtCabeca.Columns.Add("qtde_medida2", typeof(double));
                dtCabeca.Columns.Add("qtde_medida3", typeof(double));
                dtCabeca.Columns.Add("status", typeof(bool));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Empties the current dtLogo object and then replaces the reference with the first table
        /// of a query filtered by item 48 and the current Empresa, so anything still holding the
        /// old object sees it empty.
        /// </summary>
        public void CarregaLogoTipo()
        {
            dtLogo.Rows.Clear();
            dtLogo = ConsultaSQL.RetornaDataSet("SELECT * FROM empresa_parametro WHERE item = 48 AND empresa_id = " + Empresa.ToString()).Tables[0];
        }

        /// <summary>
        /// Maps an upper-case color name to a two-digit code from "01" to "16", e.g. "PRATA" gives
        /// "10". Matching is exact, so "prata" or any unknown name returns "".
        /// </summary>
        public string RetornaCodigoCor(string cor)
        {
            switch (cor)
            {
                case "AMARELA":
                    return "01";
                case "AZUL":
                    return "02";
                case "BEGE":
                    return "03";
                case "BRANCA":
                    return "04";
                case "CINZA":
                    return "05";
                case "DOURADA":
                    return "06";
                case "GRENA":
                    return "07";
                case "LARANJA":
                    return "08";
                case "MARROM":
                    return "09";
                case "PRATA":
                    return "10";
                case "PRETA":
                    return "11";
                case "ROSA":
                    return "12";
                case "ROXA":
                    return "13";
                case "VERDE":
                    return "14";
                case "VERMELHA":
                    return "15";
                case "FANTASIA":
                    return "16";
                default:
                    return "";
            }
        }


        /// <summary>
        /// Stores the certificate, environment, UF and emission type in the fields that
        /// VerStatusServico and StatusServico read, so they must be set before the request is
        /// built. The certificate may be null when none matches.
        /// </summary>
        public string consulta_status(int tp_emit, int ambiente, int uf)
        {
            oCertificado = pega_certificado();
            vAmbiente = ambiente;
            vUF = uf;
            TpEmis = tp_emit;

            return VerStatusServico();
        }

        /// <summary>
        /// Searches the current user's personal store for the subject name saved in the settings.
        /// Because validOnly is false, expired or untrusted certificates also match; the first
        /// match is returned, or null when there are none.
        /// </summary>
        public X509Certificate2 pega_certificado()
        {
            X509Store store = new X509Store("My", StoreLocation.CurrentUser);
            store.Open(OpenFlags.OpenExistingOnly);
            X509Certificate2Collection collection = (X509Certificate2Collection)store.Certificates;
            X509Certificate2Collection collection1 = collection.Find(X509FindType.FindBySubjectDistinguishedName,
                                                                     Properties.Settings.Default.certificado_nfe, false);

            if (collection1.Count == 0)
            {
                return null;
            }
            else
            {
                return collection1[0];
            }
        }


        /// <summary>
        /// Returns the failure message below unless a return file exists and contains an xMotivo
        /// element.
        /// </summary>
        public string VerStatusServico()
        {
            string retorno = "Ocorreu uma falha ao tentar obter a situação do serviço. Aguarde um momento e tente novamente.";
            vXmlNfeDadosMsg = CriarArqXMLStatusServico();
            StatusServico();

            // After the xMotivo element is found, one more Read moves to its text node, whose
            // Value is the message. Only the first xMotivo is used.
            if (File.Exists(vArqXMLRetorno))
            {
                XmlTextReader leitor = new XmlTextReader(vArqXMLRetorno);
                while (leitor.Read())
                {
                    if (leitor.NodeType == XmlNodeType.Element)
                    {
                        if (leitor.Name == "xMotivo")
                        {
                            leitor.Read();
                            retorno = leitor.Value;

                            break;
                        }
                    }
                }

                // The reader is closed first so its handle does not stop the return file from
                // being deleted.
                leitor.Close();

                //Deleta arq retorno
                FileInfo apagar = new FileInfo(vArqXMLRetorno);
                apagar.Delete();
            }

            return retorno;
        }


        /// <summary>
        /// Builds a consStatServCte request in the CT-e namespace with the environment and the
        /// STATUS service, using versao_xml as its version.
        /// </summary>
        private string CriarArqXMLStatusServico()
        {
            string texto = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                        "<consStatServCte versao=\"" + versao_xml + "\" xmlns=\"http://www.portalfiscal.inf.br/cte\">" +
                            "<tpAmb>" + vAmbiente.ToString() + "</tpAmb>" +
                            "<xServ>STATUS</xServ>" +
                        "</consStatServCte>";

            //Pega path e gera o arq XML no path escolhido pelo usuario.
            string arquivo = vPastaXMLEnvio + "/" + DateTime.Now.ToString("yyyyMMddThhmmss") + "-ped-sta.xml";
            // The file is named with the current timestamp followed by "-ped-sta.xml"; that suffix
            // is the same one StatusServico passes to acessa_sefaz and to DeletarArqXMLErro.
            StreamWriter arqtxt = File.CreateText(arquivo);
            arqtxt.Write(texto);
            arqtxt.Close();

            return arquivo;
        }

        /// <summary>
        /// Looks up the endpoint for a UF, environment and service type in dtEnderecoWebService and
        /// passes the stored address through EnderecoSefaz. The versao argument is overwritten with
        /// "2.00", so the lookup uses "2.00" whatever is passed. The result is "" when no row
        /// matches.
        /// </summary>
        public string RetornaWebService(string uf, string ambiente, string versao, string tipo)
        {
            versao = "2.00";

            DataRow[] linha = dtEnderecoWebService.Select("uf = '" + uf + "' and ambiente = '" + ambiente + "' and versao = '" + versao + "' AND tipo = '" + tipo + "'");
            if (linha.Length > 0)
                return EnderecoSefaz(linha[0]["endereco"].ToString());
            else return "";
        }

        /// <summary>
        /// Appends one endpoint row to the table RetornaWebService searches; duplicates are not
        /// checked.
        /// </summary>
        private void CriaLinhaWebService(string uf, string endereco, string tipo, string ambiente, string versao)
        {
            DataRow drow = dtEnderecoWebService.NewRow();
            drow["uf"] = uf;
            drow["ambiente"] = ambiente;
            drow["versao"] = versao;
            drow["endereco"] = endereco;
            drow["tipo"] = tipo;
            dtEnderecoWebService.Rows.Add(drow);
        }

        /// <summary>
        /// Writes a fresh request file and configures the SOAP client with the stored certificate
        /// and a header carrying cUF and versaoDados. The header object is attached before it is
        /// filled, so the later values are the ones sent. The URL comes from service type "4" for
        /// the stored UF and environment.
        /// </summary>
        public void StatusServico()
        {
            vXmlNfeDadosMsg = CriarArqXMLStatusServico();

            wsStatusCTeCabeca = new cteCabecMsg();
            wsStatusCTe = new CteStatusServico();
            wsStatusCTe.ClientCertificates.Add(oCertificado);

            wsStatusCTe.cteCabecMsgValue = wsStatusCTeCabeca;
            wsStatusCTeCabeca.cUF = vUF.ToString();
            wsStatusCTeCabeca.versaoDados = versao_xml;

            wsStatusCTe.Url = RetornaWebService(vUF.ToString(), vAmbiente.ToString(), versao_xml, "4");

            // When acessa_sefaz reports success, the request file is removed through MoveDeleteArq
            // with "D", and error files for this service are cleared. When it fails, the request
            // file is deleted directly if it still exists.
            if (acessa_sefaz("STATUS", "-ped-sta", "-sta", "N"))
            {
                MoveDeleteArq(vPastaXMLEnvio, vXmlNfeDadosMsg, "D");
                DeletarArqXMLErro(vPastaXMLErro, "-sta -ped-sta", "STATUS");
            }
            else
            {
                if (File.Exists(vXmlNfeDadosMsg)) File.Delete(vXmlNfeDadosMsg);
            }
        }
    }
}
