/*
 * Bundles the tables and values that are read together as one group. The constructor stores
 * seventeen DataTable references plus the accountant's id and CRC string. The header fields, both
 * dates, dtProdutosE and drEmitente are left at their defaults for callers to fill in through the
 * public setters. Nothing here reads or validates the tables, and every property stays mutable
 * after construction.
 */
using System;
using System.Data;
using System.IO;
using System.Net.Http;
using System.Windows.Forms;
using DataTable = System.Data.DataTable;
using Path = System.IO.Path;
using Meus_Controles;

namespace Welralio.classes
{
    public class Bloco0
    {
        /// <summary>
        /// All seventeen table parameters are DataTable, so two swapped arguments at a call site
        /// still compile and silently land in the wrong properties; callers must keep this exact
        /// positional order. Nulls are stored as given.
        /// </summary>
        public Bloco0(
            DataTable tableContribuintesSubst, 
            DataTable dtParticipantes_, 
            DataTable dtAlteracoes_, 
            DataTable dtUnidadeMedida_, 
            DataTable dtUnidadeConversao_, 
            DataTable dtProdutos_, 
            DataTable dtServicoE_, 
            DataTable dtAlteracaoProduto_, 
            DataTable dtCombustiveis_, 
            DataTable dtConsumo_, 
            DataTable dtAtivoImobilizado_, 
            DataTable dtUtilizacaoAtivo_, 
            DataTable dtCFOPs_,
            DataTable dtInfoComplementares_, 
            DataTable dtLivroFiscal_,         
            DataTable dtContas_,
            DataTable dtCentrosCusto_,
            int id_contabilista_,
            string crcContabilista_)
        {
            idContabilista = id_contabilista_;
            dtContribuintesSubstitutos = tableContribuintesSubst;
            // drContabilista starts null even though idContabilista is set here, and stays null
            // until a caller assigns a row.
            drContabilista = null;
            dtParticipantes = dtParticipantes_;
            dtAlteracoes = dtAlteracoes_;
            dtUnidadeMedida = dtUnidadeMedida_;
            dtProdutos = dtProdutos_;
            dtServicoE = dtServicoE_;
            dtAlteracaoProduto = dtAlteracaoProduto_;
            dtCombustiveis = dtCombustiveis_;
            dtConsumo = dtConsumo_;
            dtUnidadeConversao = dtUnidadeConversao_;
            dtAtivoImobilizado = dtAtivoImobilizado_;
            dtUtilizacaoAtivo = dtUtilizacaoAtivo_;
            dtCFOPs = dtCFOPs_;
            dtInfoComplementares = dtInfoComplementares_;
            dtLivroFiscal = dtLivroFiscal_;
            dtContas = dtContas_;
            dtCentrosCusto = dtCentrosCusto_;
            crcContabilista = crcContabilista_;
        }

        /// <summary>
        /// Not set by the constructor, so it stays null until assigned, as Perfil does; the two int
        /// fields below start at 0.
        /// </summary>
        public string codigo_leiaute { get; set; }

        public System.Int32 codigo_finalidade { get; set; }

        public System.Int32 indicador_atividade { get; set; }

        public System.String Perfil { get; set; }

        /// <summary>
        /// Data_Inicial and Data_Final are not constructor arguments in this class, so they hold
        /// DateTime.MinValue until a caller assigns them.
        /// </summary>
        public DateTime Data_Inicial { get; set; }

        public DateTime Data_Final { get; set; }

        public DataTable dtContribuintesSubstitutos { get; set; }
        public DataTable dtParticipantes { get; set; }
        public DataTable dtAlteracoes { get; set; }
        public DataTable dtUnidadeMedida { get; set; }
        public DataTable dtProdutos { get; set; }
        /// <summary>
        /// dtProdutosE has no constructor parameter and stays null unless set directly.
        /// </summary>
        public DataTable dtProdutosE { get; set; }
        public DataTable dtServicoE { get; set; }
        public DataTable dtAlteracaoProduto { get; set; }
        public DataTable dtCombustiveis { get; set; }
        public DataTable dtConsumo { get; set; }
        public DataTable dtUnidadeConversao { get; set; }
        public DataTable dtAtivoImobilizado { get; set; }
        public DataTable dtUtilizacaoAtivo { get; set; }
        public DataTable dtCFOPs { get; set; }
        public DataTable dtInfoComplementares { get; set; }
        public DataTable dtLivroFiscal { get; set; }
        public DataTable dtContas { get; set; }
        public DataTable dtCentrosCusto { get; set; }
        /// <summary>
        /// drEmitente is likewise never set in this class and starts null.
        /// </summary>
        public DataRow drEmitente { get; set; }
        public int idContabilista { get; set; }
        public DataRow drContabilista { get; set; }

        public string crcContabilista { get; set; }
    }
}
