/*
 * Holds the data of one Conhecimento in memory. The main class gathers numbering, issuing and
 * route strings, six Pessoa parties, monetary totals, DataTables of related rows, one object for
 * each ModalTipo nested class, a Situacao_Tributaria, and the CTeOutros complement and annulment
 * objects. Every property in this file stores and returns its value unchanged, with no validation,
 * conversion or computation, so any normalization happens before values arrive here. Pessoa, for
 * example, does its own in its setters. An object is filled either through the long constructor,
 * which routes each argument through the matching setter, or through the parameterless one
 * followed by individual assignments.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Welralio.nCTe;
namespace Welralio.classes
{
    /// <summary>
    /// Members that are objects (Pessoa, DataTable, modal, tax and CTeOutros objects) are held by
    /// reference. The caller and this object therefore share the same instances, and a row added to
    /// a DataTable after construction is visible through the property.
    /// </summary>
    public class Conhecimento
    {
        /// <summary>
        /// Leaves every field at its default: strings and object members null, Numero, Ambiente and
        /// the decimals 0, and Data_emissao at default(DateTime). Code that reads something like
        /// Emitente.Nome must assign the member first, or it gets a NullReferenceException.
        /// </summary>
        public Conhecimento()
        {
        }
        /// <summary>
        /// Arguments are positional, and many neighbouring ones share a type: long runs of strings,
        /// three decimals and eight DataTables. Swapping two of them, say _uf_inicio and
        /// _cod_cidade_inicio, still compiles and silently stores each value in the other's
        /// property. Keep call sites in this exact order, including _ambiente, which sits between
        /// _cteAnulacao and rodoviarioOS.
        /// </summary>
        public Conhecimento(int _numero,
        DateTime _data_emissao,
        string _serie,
        string _xtomador,
        string _forma_pagto,
        string _tipo_servico,
        string _finalidade_emissao,
        string _tipo_emissao,
        string versao_aplicativo,
        string _cfo,
        string _descricao_cfo,
        string _modal,
        string _chave_acesso,
        string _uf_emissao,
        string _cod_cidade_emissao,
        string _cidade_emissao,
        string _uf_inicio,
        string _cod_cidade_inicio,
        string _cidade_inicio,
        string _uf_fim,
        string _cod_cidade_fim,
        string _cidade_fim,
        Pessoa _emitente,
        Pessoa _remetente,
        Pessoa _destinatario,
        Pessoa _expedidor,
        Pessoa _recebedor,
        Pessoa _tomador,
        string _observacao,
        string _conhecimento_impressao,
        decimal _total_prest_servico,
        decimal _valor_receber,
        decimal _valor_cargastring,
        string _produto_predominante,
        string _tipo_Documento,
        DataTable _dtImpostos,
        DataTable _dtNotas,
        DataTable _dtSeguros,
        DataTable _dtVeiculos,
            DataTable _dtVagao,
        DataTable _dtQtdCarga,
        DataTable _dtErros,
        DataTable _dtFinanceiro,
        ModalTipo.Rodoviario modalRodoviario,
        ModalTipo.Aereo modalAereo,
        ModalTipo.Aquaviario modalAquaviario,
        ModalTipo.Ferroviario modalFerroviario,
        ModalTipo.Dutoviario modalDutoviario,
        Situacao_Tributaria _situacao_tributaria,
        CTeOutros.Complemento _cteComplemento,
        CTeOutros.Anulacao _cteAnulacao, int _ambiente,
        ModalTipo.RodoviarioOS rodoviarioOS )
        {
            // The parameters carry the same names as the private fields (_numero, _serie and so
            // on), so inside this body those names refer to the parameters. Each value reaches its
            // field through the property setter. Rewriting a line as _numero = _numero would
            // assign the parameter to itself and leave the field at its default.
            Numero = _numero;
            Data_emissao = _data_emissao;
            Serie = _serie;
            Xtomador = _xtomador;
            Forma_pagto = _forma_pagto;
            Tipo_servico = _tipo_servico;
            Finalidade_emissao = _finalidade_emissao;
            Tipo_emissao = _tipo_emissao;
            // versao_aplicativo has no leading underscore and so does not share its field's name,
            // but it still lands in _versao_aplicativo through the Versao_aplicativo setter.
            Versao_aplicativo = versao_aplicativo;
            Cfo = _cfo;
            Descricao_cfo = _descricao_cfo;
            Modal = _modal;
            Chave_acesso = _chave_acesso;
            Uf_emissao = _uf_emissao;
            Cod_cidade_emissao = _cod_cidade_emissao;
            Cidade_emissao = _cidade_emissao;
            Uf_inicio = _uf_inicio;
            Cod_cidade_inicio = _cod_cidade_inicio;
            Cidade_inicio = _cidade_inicio;
            Uf_fim = _uf_fim;
            Cod_cidade_fim = _cod_cidade_fim;
            Cidade_fim = _cidade_fim;
            Emitente = _emitente;
            Remetente = _remetente;
            Destinatario = _destinatario;
            Expedidor = _expedidor;
            Recebedor = _recebedor;
            Tomador = _tomador;
            Observacao = _observacao;
            Conhecimento_impressao = _conhecimento_impressao;
            Total_prest_servico = _total_prest_servico;
            Valor_receber = _valor_receber;
            // _valor_cargastring is declared decimal, so the value arrives as a number and goes
            // into Valor_carga without any parsing.
            Valor_carga = _valor_cargastring;
            Produto_predominante = _produto_predominante;
            Tipo_Documento = _tipo_Documento;
            DtImpostos = _dtImpostos;
            DtNotas = _dtNotas;
            DtSeguros = _dtSeguros;
            DtVeiculos = _dtVeiculos;
            // This DtVagao is separate from modalFerroviario.DtVagao, and the constructor copies
            // neither into the other. The two refer to the same table only if the caller passes
            // the same instance to both.
            DtVagao = _dtVagao;
            DtQtdCarga = _dtQtdCarga;
            DtErros = _dtErros;
            DtFinanceiro = _dtFinanceiro;
            // Any of the modal arguments may be null and is stored as given. Nothing here checks
            // that the filled one matches the Modal string.
            ModalRodoviario = modalRodoviario;
            ModalAereo = modalAereo;
            ModalAquaviario = modalAquaviario;
            ModalFerroviario = modalFerroviario;
            ModalDutoviario = modalDutoviario;
            Situacao_tributaria = _situacao_tributaria;
            CteComplemento = _cteComplemento;
            CteAnulacao = _cteAnulacao;
            Ambiente = _ambiente;
            // The last parameter, rodoviarioOS, is stored through the property spelled
            // ModaRodoviarioOS, backed by _modalRodoviarioOS.
            ModaRodoviarioOS = rodoviarioOS;
        }
        
        /// <summary>
        /// Backing fields for the properties below, one per property. Until assigned, value-type
        /// fields hold their defaults (0, 0m, default(DateTime)) and reference fields hold null.
        /// </summary>
        private int _ambiente;
        private int _numero;
        private DateTime _data_emissao;
        private string _serie;
        private string _xtomador;
        private string _forma_pagto;
        private string _tipo_servico;
        private string _finalidade_emissao;
        private string _tipo_emissao;
        private string _versao_aplicativo;
        private string _cfo;
        private string _descricao_cfo;
        private string _modal;
        private string _chave_acesso;
        private string _uf_emissao;
        private string _cod_cidade_emissao;
        private string _cidade_emissao;
        private string _uf_inicio;
        private string _cod_cidade_inicio;
        private string _cidade_inicio;
        private string _uf_fim;
        private string _cod_cidade_fim;
        private string _cidade_fim;
        private Pessoa _emitente;
        private Pessoa _remetente;
        private Pessoa _destinatario;
        private Pessoa _expedidor;
        private Pessoa _recebedor;
        private Pessoa _tomador;
        private string _observacao;
        private string _conhecimento_impressao;
        /// <summary>
        /// The three decimal amounts are independent. None is computed from another or from
        /// DtImpostos, and no rounding is applied when they are stored.
        /// </summary>
        private decimal _total_prest_servico;
        private decimal _valor_receber;
        private decimal _valor_carga;
        private string _produto_predominante;
        private string _tipo_Documento;
        /// <summary>
        /// Each DataTable field is null until assigned, because the class never creates a table
        /// itself. Code that adds rows must first make sure a table has been set.
        /// </summary>
        private DataTable _dtImpostos;
        private DataTable _dtNotas;
        private DataTable _dtSeguros;
        private DataTable _dtVeiculos;
        private DataTable _dtVagao;
        private DataTable _dtQtdCarga;
        private DataTable _dtErros;
        private DataTable _dtFinanceiro;
        private ModalTipo.Rodoviario _modalRodoviario;
        private ModalTipo.Aereo _modalAereo;
        private ModalTipo.Aquaviario _modalAquaviario;
        private ModalTipo.Ferroviario _modalFerroviario;
        private ModalTipo.Dutoviario _modalDutoviario;
        private ModalTipo.RodoviarioOS _modalRodoviarioOS;
        private Situacao_Tributaria _situacao_tributaria;
        private CTeOutros.Complemento _cteComplemento;
        private CTeOutros.Anulacao _cteAnulacao;


        /// <summary>
        /// Accepts any int; no range is enforced here.
        /// </summary>
        public int Ambiente
        {
            get
            {
                return _ambiente;
            }
            set
            {
                _ambiente = value;
            }
        }
        /// <summary>
        /// Numero is an int, so it cannot keep leading zeros or non-digit characters; text such as
        /// "000123" parsed into it becomes 123. Serie, a string, keeps whatever text it is given.
        /// </summary>
        public int Numero
        {
            get
            {
                return _numero;
            }
            set
            {
                _numero = value;
            }
        }
        /// <summary>
        /// Stores the full DateTime, time of day and Kind included; nothing strips or converts it.
        /// </summary>
        public DateTime Data_emissao
        {
            get
            {
                return _data_emissao;
            }
            set
            {
                _data_emissao = value;
            }
        }
        public string Serie
        {
            get
            {
                return _serie;
            }
            set
            {
                _serie = value;
            }
        }
        /// <summary>
        /// Xtomador is a plain string kept alongside the Tomador Pessoa below. The two are stored
        /// independently, and nothing keeps them consistent.
        /// </summary>
        public string Xtomador
        {
            get
            {
                return _xtomador;
            }
            set
            {
                _xtomador = value;
            }
        }
        public string Forma_pagto
        {
            get
            {
                return _forma_pagto;
            }
            set
            {
                _forma_pagto = value;
            }
        }
        public string Tipo_servico
        {
            get
            {
                return _tipo_servico;
            }
            set
            {
                _tipo_servico = value;
            }
        }
        public string Finalidade_emissao
        {
            get
            {
                return _finalidade_emissao;
            }
            set
            {
                _finalidade_emissao = value;
            }
        }
        public string Tipo_emissao
        {
            get
            {
                return _tipo_emissao;
            }
            set
            {
                _tipo_emissao = value;
            }
        }
        public string Versao_aplicativo
        {
            get
            {
                return _versao_aplicativo;
            }
            set
            {
                _versao_aplicativo = value;
            }
        }
        public string Cfo
        {
            get
            {
                return _cfo;
            }
            set
            {
                _cfo = value;
            }
        }
        public string Descricao_cfo
        {
            get
            {
                return _descricao_cfo;
            }
            set
            {
                _descricao_cfo = value;
            }
        }
        /// <summary>
        /// Modal is free text. No code in this class compares it with ModalRodoviario, ModalAereo
        /// or the other modal properties.
        /// </summary>
        public string Modal
        {
            get
            {
                return _modal;
            }
            set
            {
                _modal = value;
            }
        }
        /// <summary>
        /// Chave_acesso is kept as given; its length and characters are not checked here.
        /// </summary>
        public string Chave_acesso
        {
            get
            {
                return _chave_acesso;
            }
            set
            {
                _chave_acesso = value;
            }
        }
        /// <summary>
        /// Each place (emissao, inicio, fim) is held as three separate strings: Uf_*, Cod_cidade_*
        /// and Cidade_*. Setting one neither updates nor checks the other two.
        /// </summary>
        public string Uf_emissao
        {
            get
            {
                return _uf_emissao;
            }
            set
            {
                _uf_emissao = value;
            }
        }
        public string Cod_cidade_emissao
        {
            get
            {
                return _cod_cidade_emissao;
            }
            set
            {
                _cod_cidade_emissao = value;
            }
        }
        public string Cidade_emissao
        {
            get
            {
                return _cidade_emissao;
            }
            set
            {
                _cidade_emissao = value;
            }
        }
        public string Uf_inicio
        {
            get
            {
                return _uf_inicio;
            }
            set
            {
                _uf_inicio = value;
            }
        }
        public string Cod_cidade_inicio
        {
            get
            {
                return _cod_cidade_inicio;
            }
            set
            {
                _cod_cidade_inicio = value;
            }
        }
        public string Cidade_inicio
        {
            get
            {
                return _cidade_inicio;
            }
            set
            {
                _cidade_inicio = value;
            }
        }
        public string Uf_fim
        {
            get
            {
                return _uf_fim;
            }
            set
            {
                _uf_fim = value;
            }
        }
        public string Cod_cidade_fim
        {
            get
            {
                return _cod_cidade_fim;
            }
            set
            {
                _cod_cidade_fim = value;
            }
        }
        public string Cidade_fim
        {
            get
            {
                return _cidade_fim;
            }
            set
            {
                _cidade_fim = value;
            }
        }
        /// <summary>
        /// Any normalization of a Pessoa (such as dots removed from CNPJ) happens in Pessoa's own
        /// setters when that object is built. Storing it here keeps the reference and applies
        /// nothing further.
        /// </summary>
        public Pessoa Emitente
        {
            get
            {
                return _emitente;
            }
            set
            {
                _emitente = value;
            }
        }
        public Pessoa Remetente
        {
            get
            {
                return _remetente;
            }
            set
            {
                _remetente = value;
            }
        }
        public Pessoa Destinatario
        {
            get
            {
                return _destinatario;
            }
            set
            {
                _destinatario = value;
            }
        }
        public Pessoa Expedidor
        {
            get
            {
                return _expedidor;
            }
            set
            {
                _expedidor = value;
            }
        }
        public Pessoa Recebedor
        {
            get
            {
                return _recebedor;
            }
            set
            {
                _recebedor = value;
            }
        }
        public Pessoa Tomador
        {
            get
            {
                return _tomador;
            }
            set
            {
                _tomador = value;
            }
        }
        public string Observacao
        {
            get
            {
                return _observacao;
            }
            set
            {
                _observacao = value;
            }
        }
        /// <summary>
        /// Conhecimento_impressao is just a string; nothing in this class fills it from the other
        /// members.
        /// </summary>
        public string Conhecimento_impressao
        {
            get
            {
                return _conhecimento_impressao;
            }
            set
            {
                _conhecimento_impressao = value;
            }
        }
        public decimal Total_prest_servico
        {
            get
            {
                return _total_prest_servico;
            }
            set
            {
                _total_prest_servico = value;
            }
        }
        public decimal Valor_receber
        {
            get
            {
                return _valor_receber;
            }
            set
            {
                _valor_receber = value;
            }
        }
        public decimal Valor_carga
        {
            get
            {
                return _valor_carga;
            }
            set
            {
                _valor_carga = value;
            }
        }
        public string Produto_predominante
        {
            get
            {
                return _produto_predominante;
            }
            set
            {
                _produto_predominante = value;
            }
        }
        public string Tipo_Documento
        {
            get
            {
                return _tipo_Documento;
            }
            set
            {
                _tipo_Documento = value;
            }
        }
        /// <summary>
        /// Returns the same DataTable instance that was assigned, not a copy. Rows added or removed
        /// through this property change the table the caller holds as well, and the other DataTable
        /// properties below behave the same way.
        /// </summary>
        public DataTable DtImpostos
        {
            get
            {
                return _dtImpostos;
            }
            set
            {
                _dtImpostos = value;
            }
        }
        public DataTable DtNotas
        {
            get
            {
                return _dtNotas;
            }
            set
            {
                _dtNotas = value;
            }
        }
        public DataTable DtSeguros
        {
            get
            {
                return _dtSeguros;
            }
            set
            {
                _dtSeguros = value;
            }
        }
        public DataTable DtVeiculos
        {
            get
            {
                return _dtVeiculos;
            }
            set
            {
                _dtVeiculos = value;
            }
        }
        /// <summary>
        /// Holds whatever table was assigned here or passed as the constructor's _dtVagao.
        /// ModalFerroviario.DtVagao is a separate reference.
        /// </summary>
        public DataTable DtVagao
        {
            get
            {
                return _dtVagao;
            }
            set
            {
                _dtVagao = value;
            }
        }
        public DataTable DtQtdCarga
        {
            get
            {
                return _dtQtdCarga;
            }
            set
            {
                _dtQtdCarga = value;
            }
        }
        /// <summary>
        /// DtErros is only a container here; this class neither adds rows to it nor reads it.
        /// </summary>
        public DataTable DtErros
        {
            get
            {
                return _dtErros;
            }
            set
            {
                _dtErros = value;
            }
        }
        public DataTable DtFinanceiro
        {
            get
            {
                return _dtFinanceiro;
            }
            set
            {
                _dtFinanceiro = value;
            }
        }
        /// <summary>
        /// Each modal property may be null, so reading a member such as ModalRodoviario.RNTRC
        /// requires that the object was assigned.
        /// </summary>
        public ModalTipo.Rodoviario ModalRodoviario
        {
            get
            {
                return _modalRodoviario;
            }
            set
            {
                _modalRodoviario = value;
            }
        }
        public ModalTipo.Aereo ModalAereo
        {
            get
            {
                return _modalAereo;
            }
            set
            {
                _modalAereo = value;
            }
        }
        public ModalTipo.Aquaviario ModalAquaviario
        {
            get
            {
                return _modalAquaviario;
            }
            set
            {
                _modalAquaviario = value;
            }
        }
        public ModalTipo.Ferroviario ModalFerroviario
        {
            get
            {
                return _modalFerroviario;
            }
            set
            {
                _modalFerroviario = value;
            }
        }
        public ModalTipo.Dutoviario ModalDutoviario
        {
            get
            {
                return _modalDutoviario;
            }
            set
            {
                _modalDutoviario = value;
            }
        }
        /// <summary>
        /// The RodoviarioOS object is reached only through this name, ModaRodoviarioOS, exactly as
        /// spelled.
        /// </summary>
        public ModalTipo.RodoviarioOS ModaRodoviarioOS
        {
            get
            {
                return _modalRodoviarioOS;
            }
            set
            {
                _modalRodoviarioOS = value;
            }
        }
        /// <summary>
        /// Holds a reference to one Situacao_Tributaria rather than copies of its figures, so later
        /// changes to that object show through here.
        /// </summary>
        public Situacao_Tributaria Situacao_tributaria
        {
            get
            {
                return _situacao_tributaria;
            }
            set
            {
                _situacao_tributaria = value;
            }
        }
        /// <summary>
        /// CteComplemento and CteAnulacao are null unless set. This class does not relate them to
        /// Finalidade_emissao or Tipo_Documento.
        /// </summary>
        public CTeOutros.Complemento CteComplemento
        {
            get
            {
                return _cteComplemento;
            }
            set
            {
                _cteComplemento = value;
            }
        }
        public CTeOutros.Anulacao CteAnulacao
        {
            get
            {
                return _cteAnulacao;
            }
            set
            {
                _cteAnulacao = value;
            }
        }
    }
    /// <summary>
    /// Carries one set of tax figures exactly as the caller supplies them. Valor_icms is not
    /// computed from Valor_base, Red_base or Aliquota_icms, so the class keeps whatever combination
    /// it receives, consistent or not.
    /// </summary>
    public class Situacao_Tributaria
    {

        /// <summary>
        /// Leaves Cod_sit null and all five decimals at 0.
        /// </summary>
        public Situacao_Tributaria() { }
        /// <summary>
        /// Five decimal parameters follow one another. Their order (_red_base, _valor_base,
        /// _aliquota_icms, _valor_icms, _valor_cred_ort) is the only thing that puts each amount
        /// into the right property, since a swap still compiles.
        /// </summary>
        public Situacao_Tributaria(string _cod_sit, decimal _red_base, decimal _valor_base, decimal _aliquota_icms, decimal _valor_icms, decimal _valor_cred_ort)
        {
            Cod_sit = _cod_sit;
            Red_base = _red_base;
            Valor_base = _valor_base;
            Aliquota_icms = _aliquota_icms;
            Valor_icms = _valor_icms;
            Valor_cred_ort = _valor_cred_ort;
        }
        
        private string _cod_sit;
        private decimal _red_base;
        private decimal _valor_base;
        private decimal _aliquota_icms;
        private decimal _valor_icms;
        private decimal _valor_cred_ort;


        /// <summary>
        /// Cod_sit is text, so a code with leading zeros keeps them.
        /// </summary>
        public string Cod_sit
        {
            get
            {
                return _cod_sit;
            }
            set
            {
                _cod_sit = value;
            }
        }
        public decimal Red_base
        {
            get
            {
                return _red_base;
            }
            set
            {
                _red_base = value;
            }
        }
        public decimal Valor_base
        {
            get
            {
                return _valor_base;
            }
            set
            {
                _valor_base = value;
            }
        }
        public decimal Aliquota_icms
        {
            get
            {
                return _aliquota_icms;
            }
            set
            {
                _aliquota_icms = value;
            }
        }
        public decimal Valor_icms
        {
            get
            {
                return _valor_icms;
            }
            set
            {
                _valor_icms = value;
            }
        }
        public decimal Valor_cred_ort
        {
            get
            {
                return _valor_cred_ort;
            }
            set
            {
                _valor_cred_ort = value;
            }
        }
    }

    /// <summary>
    /// Serves as a grouping for the per-modal holder classes, which are referenced from outside as
    /// ModalTipo.Rodoviario, ModalTipo.Aereo and so on. ModalTipo itself has no data members, so an
    /// instance of it stores nothing.
    /// </summary>
    public class ModalTipo
    {
        public ModalTipo(){ }

        public class Rodoviario
        {
            public Rodoviario()
            {
            }

            /// <summary>
            /// Three of the four parameters are strings, so only their position tells RNTRC,
            /// Indicador_lotacao and CIOT apart.
            /// </summary>
            public Rodoviario(string _RNTRC,
        DateTime _data_previsao,
        string _indicador_lotacao,
        string _CIOT)
            {
                RNTRC = _RNTRC;
                Data_previsao = _data_previsao;
                Indicador_lotacao = _indicador_lotacao;
                // _CIOT here is the parameter, which hides the field of the same name. this.CIOT
                // names the property, so the value goes through its setter just like the lines
                // above, which reach their properties without this.
                this.CIOT = _CIOT;
            }

            private string _RNTRC;
            private DateTime _data_previsao;
            private string _indicador_lotacao;
            private string _CIOT;
            public string RNTRC
            {
                get
                {
                    return _RNTRC;
                }
                set
                {
                    _RNTRC = value;
                }
            }
            public DateTime Data_previsao
            {
                get
                {
                    return _data_previsao;
                }
                set
                {
                    _data_previsao = value;
                }
            }
            public string Indicador_lotacao
            {
                get
                {
                    return _indicador_lotacao;
                }
                set
                {
                    _indicador_lotacao = value;
                }
            }
            public string CIOT
            {
                get
                {
                    return _CIOT;
                }
                set
                {
                    _CIOT = value;
                }
            }
        }
        public class Aereo
        {
            public Aereo()
            {

            }
            /// <summary>
            /// Classe has no constructor parameter, so after this constructor it is still null and
            /// must be assigned through its setter when needed.
            /// </summary>
            public Aereo(string _minuta,
        DateTime _dt_prev_entrega,
        decimal _valor_tarifa)
            {
                Minuta = _minuta;
                Dt_prev_entrega = _dt_prev_entrega;
                Valor_tarifa = _valor_tarifa;
            }
            private string _minuta;
            private DateTime _dt_prev_entrega;
            private string _classe;
            private decimal _valor_tarifa;


            public string Minuta
            {
                get
                {
                    return _minuta;
                }
                set
                {
                    _minuta = value;
                }
            }
            public DateTime Dt_prev_entrega
            {
                get
                {
                    return _dt_prev_entrega;
                }
                set
                {
                    _dt_prev_entrega = value;
                }
            }
            public string Classe
            {
                get
                {
                    return _classe;
                }
                set
                {
                    _classe = value;
                }
            }
            public decimal Valor_tarifa
            {
                get
                {
                    return _valor_tarifa;
                }
                set
                {
                    _valor_tarifa = value;
                }
            }
        }
        /// <summary>
        /// Seven independent values. Valor_bc and Valor_frete are stored as given and not derived
        /// from each other.
        /// </summary>
        public class Aquaviario
        {
            public Aquaviario()
            {

            }
            /// <summary>
            /// Five string parameters come first in a fixed order (_nro_controle, _irin, _direcao,
            /// _tipo_navegacao, _idNavio), then the two decimals. Swapping neighbours compiles
            /// unnoticed.
            /// </summary>
            public Aquaviario(string _nro_controle,
        string _irin, string _direcao,
        string _tipo_navegacao, string _idNavio,
        decimal _valor_bc,
        decimal _valor_frete)
            {
                Nro_controle = _nro_controle;
                Irin = _irin;
                Direcao = _direcao;
                Tipo_navegacao = _tipo_navegacao;
                IdNavio = _idNavio;
                Valor_bc = _valor_bc;
                Valor_frete = _valor_frete;
            }


            private string _nro_controle;
            private string _irin;
            private string _direcao;
            private string _tipo_navegacao;
            private string _idNavio;
            private decimal _valor_bc;
            private decimal _valor_frete;


            public string Nro_controle
            {
                get
                {
                    return _nro_controle;
                }
                set
                {
                    _nro_controle = value;
                }
            }
            public string Irin
            {
                get
                {
                    return _irin;
                }
                set
                {
                    _irin = value;
                }
            }
            public string Direcao
            {
                get
                {
                    return _direcao;
                }
                set
                {
                    _direcao = value;
                }
            }
            public string Tipo_navegacao
            {
                get
                {
                    return _tipo_navegacao;
                }
                set
                {
                    _tipo_navegacao = value;
                }
            }
            public string IdNavio
            {
                get
                {
                    return _idNavio;
                }
                set
                {
                    _idNavio = value;
                }
            }
            public decimal Valor_bc
            {
                get
                {
                    return _valor_bc;
                }
                set
                {
                    _valor_bc = value;
                }
            }
            public decimal Valor_frete
            {
                get
                {
                    return _valor_frete;
                }
                set
                {
                    _valor_frete = value;
                }
            }
        }
        /// <summary>
        /// Keeps Tipo_trafego and a DataTable reference. Its DtVagao is independent of
        /// Conhecimento.DtVagao.
        /// </summary>
        public class Ferroviario
        {
            public Ferroviario()
            {

            }
            /// <summary>
            /// Stores the given DataTable reference, so rows the caller adds to it later are
            /// visible through DtVagao.
            /// </summary>
            public Ferroviario(string _tipo_trafego,
            DataTable _dtVagao)
            {
                Tipo_trafego = _tipo_trafego;
                DtVagao = _dtVagao;
            }

            private string _tipo_trafego;
            private DataTable _dtVagao;


            public string Tipo_trafego
            {
                get
                {
                    return _tipo_trafego;
                }
                set
                {
                    _tipo_trafego = value;
                }
            }
            public DataTable DtVagao
            {
                get
                {
                    return _dtVagao;
                }
                set
                {
                    _dtVagao = value;
                }
            }
        }
        /// <summary>
        /// The two dates are stored as given; nothing here checks that DtFim is on or after
        /// DtInicio.
        /// </summary>
        public class Dutoviario
        {
            public Dutoviario()
            {

            }
            /// <summary>
            /// Two DateTime parameters in a row compile either way, so callers must pass the start
            /// date first.
            /// </summary>
            public Dutoviario(DateTime _dtInicio,
        DateTime _dtFim,
        decimal _valor_tarifa)
            {
                DtInicio = _dtInicio;
                DtFim = _dtFim;
                Valor_tarifa = _valor_tarifa;
            }

            private DateTime _dtInicio;
            private DateTime _dtFim;
            private decimal _valor_tarifa;


            public DateTime DtInicio
            {
                get
                {
                    return _dtInicio;
                }
                set
                {
                    _dtInicio = value;
                }
            }
            public DateTime DtFim
            {
                get
                {
                    return _dtFim;
                }
                set
                {
                    _dtFim = value;
                }
            }
            public decimal Valor_tarifa
            {
                get
                {
                    return _valor_tarifa;
                }
                set
                {
                    _valor_tarifa = value;
                }
            }
        }
        /// <summary>
        /// Unlike the other holders, uses auto-implemented properties. All five are strings and
        /// stay null until set; DadosCTe does create an empty instance in its constructor.
        /// </summary>
        public class RodoviarioOS
        {
            public RodoviarioOS()
            {

            }
            public string taf { get; set; }
            public string registro_estadual { get; set; }
            public string placa_veiculo { get; set; }
            public string renavam { get; set; }
            public string cnpj_cpf { get; set; }


        }
    }
}
