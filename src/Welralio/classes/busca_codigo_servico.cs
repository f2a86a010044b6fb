/*
 * Keeps an in-memory catalogue of service codes, each with a description and a tax percentage, and
 * answers lookups by code against it. The constructor first defines the columns of both tables and
 * gives the second table a primary key on its code. It then fills the service table through
 * carrega_servicos, which clears the table and adds each code through lista_servicos, and finally
 * calls CarregaNBS. localiza_codigo stores the description it finds in a field that
 * Descricao_Servico exposes, so a caller runs the lookup first and then reads the property.
 * localiza_imposto returns its result directly, and both lookups match the code as an exact string
 * through a DataTable filter expression and take the first matching row.
 */
using System;
using System.Linq;
using padrao;
using System.Data;
using System.Windows.Forms;
using dataset;

namespace Welralio.classes
{
    public partial class busca_codigo_servico
    {
        
        /// <summary>
        /// Holds the result of the latest localiza_codigo call: null until the first lookup, the
        /// matching description after a hit and an empty string after a miss.
        /// </summary>
        private string descricao_servico = null;
        /// <summary>
        /// Read this after calling localiza_codigo, because the getter only returns what the last
        /// lookup stored. The setter lets callers overwrite the text, and the next lookup replaces
        /// whatever was set.
        /// </summary>
        public string Descricao_Servico
        {
            set
            {
                descricao_servico = value;
            }
            get
            {
                return descricao_servico;
            }
        }
        /// <summary>
        /// Service catalogue with a string codigo, a string descricao and a double imposto column.
        /// It is public and has no primary key, so callers can add or edit rows and a repeated code
        /// would be accepted; the lookups would then use only the first matching row.
        /// </summary>
        public DataTable dtServicoes = new DataTable();
        /// <summary>
        /// Second code table with codigo and descricao columns. Its primary key on codigo is what
        /// lets lista_NBS test for an existing code before adding one.
        /// </summary>
        public DataTable dtNBS = new DataTable();

        /// <summary>
        /// Construtor da classe de busca de códigos de serviço de NFS-e
        /// </summary>
        public busca_codigo_servico()
        {
            // Columns must exist before any NewRow call, which is why they are added ahead of the
            // loading calls below. NewRow takes its schema from the columns present at that
            // moment, so a row built earlier would lack them.
            dtServicoes.Columns.Add("codigo", typeof(string));
            dtServicoes.Columns.Add("descricao", typeof(string));
            // Typed as double so localiza_imposto can convert the stored value. Integer values
            // assigned later, such as the 0 in lista_servicos, are converted by the column to 0.0.
            dtServicoes.Columns.Add("imposto", typeof(double));
            // Declared without a type, these two columns default to string.
            dtNBS.Columns.Add("codigo");
            dtNBS.Columns.Add("descricao");
            // The key is set before any rows are loaded so that Rows.Contains in lista_NBS can
            // search by codigo. Without a primary key, Contains throws MissingPrimaryKeyException.
            // Once the key exists, Rows.Add rejects a duplicate code with a ConstraintException.
            dtNBS.PrimaryKey = new[] { dtNBS.Columns["codigo"] };
            // Runs only after the columns are defined because it adds rows to dtServicoes. It
            // clears the table first, so the constructor always starts from the fixed list alone.
            carrega_servicos();
            // Called last, once dtNBS already has its columns and primary key in place.
            CarregaNBS();
        }

        /// <summary>
        /// Adiciona um serviço à tabela de serviços de NFS-e
        /// </summary>
        private void lista_servicos(string codigo, string descricao)
        {

            // NewRow builds a detached row with the table's current columns. The row joins the
            // table only when Rows.Add runs below.
            DataRow linha = dtServicoes.NewRow();

            // Values are stored exactly as given, with no trimming or padding, so a lookup must
            // pass the same spelling of the code.
            linha["codigo"] = codigo;
            linha["descricao"] = descricao;
            // Every row added here starts with a zero tax, so localiza_imposto returns 0 for these
            // codes unless a caller changes the imposto value through the public table.
            linha["imposto"] = 0;
            // No duplicate check happens here, because dtServicoes has no key. Adding the same
            // code twice would create two rows, and lookups would see only the first.
            this.dtServicoes.Rows.Add(linha);
        }

        /// <summary>
        /// Adds a code and description to dtNBS and ignores a code that is already present, so the
        /// first description given for a code is the one kept.
        /// </summary>
        private void lista_NBS(string codigo, string descricao)
        {
            // The early return keeps Rows.Add from throwing a ConstraintException on the primary
            // key. For example, adding the same code twice with different descriptions leaves a
            // single row holding the first description.
            if (dtNBS.Rows.Contains(codigo)) return;

            // The row takes dtNBS's columns, so it has only codigo and descricao and no tax value.
            DataRow linha = dtNBS.NewRow();

            linha["codigo"] = codigo;
            linha["descricao"] = descricao;
            this.dtNBS.Rows.Add(linha);
        }

        /// <summary>
        /// Localiza o descritivo do código de serviço
        /// </summary>
        /// <param name="cod_servico">código do serviço</param>
        public void localiza_codigo(string cod_servico)
        {
            // Builds a filter expression for DataTable.Select. A null code becomes an empty
            // string, and each single quote is doubled so the value stays inside the quoted
            // literal; for instance, a code of 1'0 becomes the filter codigo = '1''0'. The
            // comparison covers the whole string, so 101 matches, but 0101 or 1.01 does not.
            DataRow[] dr = dtServicoes.Select("codigo = '" + (cod_servico ?? "").Replace("'", "''") + "'");

            // An empty result means no row has that code. This includes a null or empty input,
            // since every code loaded by carrega_servicos is non-empty.
            if (dr.Length != 0)
            {
                // Only the first match is used, and ToString turns the stored value into the text
                // kept in the field.
                descricao_servico = dr[0]["descricao"].ToString();
            }
            else
            {
                // A miss resets the field to an empty string rather than leaving the previous
                // description, so a stale result does not survive a failed lookup.
                descricao_servico = "";
            }
        }

        /// <summary>
        /// Localiza o percentual do imposto do serviço
        /// </summary>
        /// <param name="cod_servico">código do serviço</param>
        public double localiza_imposto(string cod_servico)
        {

            // Starts at 0, so an unknown or null code returns 0. Callers cannot tell that result
            // apart from a known code whose tax is 0.
            double imposto = 0;
            // Uses the same escaped, whole-string filter as localiza_codigo: null becomes an empty
            // string and single quotes are doubled before matching.
            DataRow[] dr = dtServicoes.Select("codigo = '" + (cod_servico ?? "").Replace("'", "''") + "'");

            // Guards the index below, since dr[0] on an empty array would throw
            // IndexOutOfRangeException.
            if (dr.Length != 0)
            {
                imposto = Convert.ToDouble(dr[0]["imposto"]);
            }

            return imposto;
        }

        /// <summary>
        /// Rebuilds the service catalogue from the fixed list below. Because it is public, it can
        /// be called again after callers have edited dtServicoes, and any rows they added or
        /// imposto values they changed are then lost.
        /// </summary>
        public void carrega_servicos()
        {
            // Clearing first is needed because dtServicoes has no primary key. Without it, a
            // second call would leave every code listed twice, and lookups would keep returning
            // the first copy.
            dtServicoes.Rows.Clear();

            // Codes are digit strings, three characters long up to 909 and four from 1001 on,
            // listed in increasing numeric order. A lookup must pass a code in exactly this form
            // to find it.
            lista_servicos("101", "Análise e desenvolvimento de sistemas");
            lista_servicos("102", "Programação");
            lista_servicos("103", "Processamento de dados e congêneres");
            lista_servicos("104", "Elaboração de programas de computadores, inclusive de jogos eletrônicos");
            lista_servicos("105", "Licenciamento ou cessão de direito de uso de programas de computação");
            lista_servicos("106", "Assessoria e consultoria em informática");
            lista_servicos("107", "Suporte técnico em informática, inclusive instalação, configuração e manutenção de programas de computação e bancos de dados");
            lista_servicos("108", "Planejamento, confecção, manutenção e atualização de páginas eletrônicas");
            // Long descriptions with commas, parentheses and semicolons are stored verbatim. The
            // descricao column keeps its default unlimited length, so nothing is truncated.
            lista_servicos("109", "Disponibilização, sem cessão definitiva, de conteúdos de áudio, vídeo, imagem e texto por meio da internet, respeitada a imunidade de livros, jornais e periódicos(exceto a distribuição de conteúdos pelas prestadoras de Serviço de Acesso Condicionado,de que trata a Lei nº 12.485, de 12 de setembro de 2011, sujeita ao ICMS)");
            lista_servicos("201", "Serviços de pesquisas e desenvolvimento de qualquer natureza");
            // Codes whose description is (VETADO) are still loaded. localiza_codigo therefore
            // reports a hit with that text for them, not an empty string.
            lista_servicos("301", "(VETADO)");
            lista_servicos("302", "Cessão de direito de uso de marcas e de sinais de propaganda");
            lista_servicos("303", "Exploração de salões de festas, centro de convenções, escritórios virtuais, stands, quadras esportivas, estádios, ginásios, auditórios, casas de espetáculos, parques de diversões, canchas e congêneres, para realização de eventos ou negócios de qualquer natureza");
            lista_servicos("304", "Locação, sublocação, arrendamento, direito de passagem ou permissão de uso, compartilhado ou não, de ferrovia, rodovia, postes, cabos, dutos e condutos de qualquer natureza");
            lista_servicos("305", "Cessão de andaimes, palcos, coberturas e outras estruturas de uso temporário");
            lista_servicos("401", "Medicina e biomedicina");
            lista_servicos("402", "Análises clínicas, patologia, eletricidade médica, radioterapia, quimioterapia, ultra-sonografia, ressonância magnética, radiologia, tomografia e congêneres");
            lista_servicos("403", "Hospitais, clínicas, laboratórios, sanatórios, manicômios, casas de saúde, prontos-socorros, ambulatórios e congêneres");
            lista_servicos("404", "Instrumentação cirúrgica");
            lista_servicos("405", "Acupuntura");
            lista_servicos("406", "Enfermagem, inclusive serviços auxiliares");
            lista_servicos("407", "Serviços farmacêuticos");
            lista_servicos("408", "Terapia ocupacional, fisioterapia e fonoaudiologia");
            lista_servicos("409", "Terapias de qualquer espécie destinadas ao tratamento físico, orgânico e mental");
            lista_servicos("410", "Nutrição");
            lista_servicos("411", "Obstetrícia");
            lista_servicos("412", "Odontologia");
            lista_servicos("413", "Ortóptica");
            lista_servicos("414", "Próteses sob encomenda");
            lista_servicos("415", "Psicanálise");
            lista_servicos("416", "Psicologia");
            lista_servicos("417", "Casas de repouso e de recuperação, creches, asilos e congêneres");
            lista_servicos("418", "Inseminação artificial, fertilização in vitro e congêneres");
            lista_servicos("419", "Bancos de sangue, leite, pele, olhos, óvulos, sêmen e congêneres");
            lista_servicos("420", "Coleta de sangue, leite, tecidos, sêmen, órgãos e materiais biológicos de qualquer espécie");
            lista_servicos("421", "Unidade de atendimento, assistência ou tratamento móvel e congêneres");
            lista_servicos("422", "Planos de medicina de grupo ou individual e convênios para prestação de assistência médica, hospitalar, odontológica e congêneres");
            lista_servicos("423", "Outros planos de saúde que se cumpram através de serviços de terceiros contratados, credenciados, cooperados ou apenas pagos pelo operador do plano mediante indicação do beneficiário");
            lista_servicos("501", "Medicina veterinária e zootecnia");
            lista_servicos("502", "Hospitais, clínicas, ambulatórios, prontos-socorros e congêneres, na área veterinária");
            lista_servicos("503", "Laboratórios de análise na área veterinária");
            // This code repeats the description of 418, as several other codes here repeat one
            // another. Lookups are keyed only by codigo, so the repeated text causes no conflict.
            lista_servicos("504", "Inseminação artificial, fertilização in vitro e congêneres");
            lista_servicos("505", "Bancos de sangue e de órgãos e congêneres");
            lista_servicos("506", "Coleta de sangue, leite, tecidos, sêmen, órgãos e materiais biológicos de qualquer espécie");
            lista_servicos("507", "Unidade de atendimento, assistência ou tratamento móvel e congêneres");
            lista_servicos("508", "Guarda, tratamento, amestramento, embelezamento, alojamento e congêneres");
            lista_servicos("509", "Planos de atendimento e assistência médico-veterinária");
            lista_servicos("601", "Barbearia, cabeleireiros, manicuros, pedicuros e congêneres");
            lista_servicos("602", "Esteticistas, tratamento de pele, depilação e congêneres");
            lista_servicos("603", "Banhos, duchas, sauna, massagens e congêneres");
            lista_servicos("604", "Ginástica, dança, esportes, natação, artes marciais e demais atividades físicas");
            lista_servicos("605", "Centros de emagrecimento, spa e congêneres");
            lista_servicos("606", "Aplicação de tatuagens, piercings e congêneres");
            lista_servicos("701", "Engenharia, agronomia, agrimensura, arquitetura, geologia, urbanismo, paisagismo e congêneres");
            // Mentions of another tax inside a description are only text. No tax value is taken
            // from them, and imposto stays 0 for this row as for every other.
            lista_servicos("702", "Execução, por administração, empreitada ou subempreitada, de obras de construção civil, hidráulica ou elétrica e de outras obras semelhantes, inclusive sondagem, perfuração de poços, escavação, drenagem e irrigação, terraplanagem, pavimentação, concretagem e a instalação e montagem de produtos, peças e equipamentos (exceto o fornecimento de mercadorias produzidas pelo prestador de serviços fora do local da prestação dos serviços, que fica sujeito ao ICMS)");
            lista_servicos("703", "Elaboração de planos diretores, estudos de viabilidade, estudos organizacionais e outros, relacionados com obras e serviços de engenharia; elaboração de anteprojetos, projetos básicos e projetos executivos para trabalhos de engenharia");
            lista_servicos("704", "Demolição");
            lista_servicos("705", "Reparação, conservação e reforma de edifícios, estradas, pontes, portos e congêneres (exceto o fornecimento de mercadorias produzidas pelo prestador dos serviços, fora do local da prestação dos serviços, que fica sujeito ao ICMS)");
            lista_servicos("706", "Colocação e instalação de tapetes, carpetes, assoalhos, cortinas, revestimentos de parede, vidros, divisórias, placas de gesso e congêneres, com material fornecido pelo tomador do serviço");
            lista_servicos("707", "Recuperação, raspagem, polimento e lustração de pisos e congêneres");
            lista_servicos("708", "Calafetação");
            lista_servicos("709", "Varrição, coleta, remoção, incineração, tratamento, reciclagem, separação e destinação final de lixo, rejeitos e outros resíduos quaisquer");
            lista_servicos("710", "Limpeza, manutenção e conservação de vias e logradouros públicos, imóveis, chaminés, piscinas, parques, jardins e congêneres");
            lista_servicos("711", "Decoração e jardinagem, inclusive corte e poda de árvores");
            lista_servicos("712", "Controle e tratamento de efluentes de qualquer natureza e de agentes físicos, químicos e biológicos");
            lista_servicos("713", "Dedetização, desinfecção, desinsetização, imunização, higienização, desratização, pulverização e congêneres");
            lista_servicos("714", "(VETADO)");
            lista_servicos("715", "(VETADO)");
            lista_servicos("716", "Florestamento, reflorestamento, semeadura, adubação e congêneres");
            lista_servicos("717", "Escoramento, contenção de encostas e serviços congêneres");
            lista_servicos("718", "Limpeza e dragagem de rios, portos, canais, baías, lagos, lagoas, represas, açudes e congêneres");
            lista_servicos("719", "Acompanhamento e fiscalização da execução de obras de engenharia, arquitetura e urbanismo");
            lista_servicos("720", "Aerofotogrametria (inclusive interpretação), cartografia, mapeamento, levantamentos topográficos, batimétricos, geográficos, geodésicos, geológicos, geofísicos e congêneres");
            lista_servicos("721", "Pesquisa, perfuração, cimentação, mergulho, perfilagem, concretação, testemunhagem, pescaria, estimulação e outros serviços relacionados com a exploração e explotação de petróleo, gás natural e de outros recursos minerais");
            lista_servicos("722", "Nucleação e bombardeamento de nuvens e congêneres");
            lista_servicos("801", "Ensino regular pré-escolar, fundamental, médio e superior");
            lista_servicos("802", "Instrução, treinamento, orientação pedagógica e educacional, avaliação de conhecimentos de qualquer natureza");
            lista_servicos("901", "Hospedagem de qualquer natureza em hotéis, apart-service condominiais, flat, apart-hotéis, hotéis residência, residence-service, suite service, hotelaria marítima, motéis, pensões e congêneres; ocupação por temporada com fornecimento de serviço (o valor da alimentação e gorjeta, quando incluído no preço da diária, fica sujeito ao Imposto Sobre Serviços)");
            lista_servicos("902", "Agenciamento, organização, promoção, intermediação e execução de programas de turismo, passeios, viagens, excursões, hospedagens e congêneres");
            lista_servicos("903", "Guias de turismo");
            // From here on, codes are four characters long. Because matching is by string, 1001
            // and 101 are separate entries and never match each other.
            lista_servicos("1001", "Agenciamento, corretagem ou intermediação de câmbio, de seguros, de cartões de crédito, de planos de saúde e de planos de previdência privada");
            lista_servicos("1002", "Agenciamento, corretagem ou intermediação de títulos em geral, valores mobiliários e contratos quaisquer");
            lista_servicos("1003", "Agenciamento, corretagem ou intermediação de direitos de propriedade industrial, artística ou literária");
            lista_servicos("1004", "Agenciamento, corretagem ou intermediação de contratos de arrendamento mercantil (leasing), de franquia (franchising) e de faturização (factoring)");
            lista_servicos("1005", "Agenciamento, corretagem ou intermediação de bens móveis ou imóveis, não abrangidos em outros itens ou subitens, inclusive aqueles realizados no âmbito de Bolsas de Mercadorias e Futuros, por quaisquer meios");
            lista_servicos("1006", "Agenciamento marítimo");
            lista_servicos("1007", "Agenciamento de notícias");
            lista_servicos("1008", "Agenciamento de publicidade e propaganda, inclusive o agenciamento de veiculação por quaisquer meios");
            lista_servicos("1009", "Representação de qualquer natureza, inclusive comercial");
            lista_servicos("1010", "Distribuição de bens de terceiros");
            lista_servicos("1101", "Guarda e estacionamento de veículos terrestres automotores, de aeronaves e de embarcações");
            lista_servicos("1102", "Vigilância, segurança ou monitoramento de bens e pessoas");
            lista_servicos("1103", "Escolta, inclusive de veículos e cargas");
            lista_servicos("1104", "Armazenamento, depósito, carga, descarga, arrumação e guarda de bens de qualquer espécie");
            lista_servicos("1201", "Espetáculos teatrais");
            lista_servicos("1202", "Exibições cinematográficas");
            lista_servicos("1203", "Espetáculos circenses");
            lista_servicos("1204", "Programas de auditório");
            lista_servicos("1205", "Parques de diversões, centros de lazer e congêneres");
            lista_servicos("1206", "Boates, taxi-dancing e congêneres");
            lista_servicos("1207", "Shows, ballet, danças, desfiles, bailes, óperas, concertos, recitais, festivais e congêneres");
            lista_servicos("1208", "Feiras, exposições, congressos e congêneres");
            lista_servicos("1209", "Bilhares, boliches e diversões eletrônicas ou não");
            lista_servicos("1210", "Corridas e competições de animais");
            lista_servicos("1211", "Competições esportivas ou de destreza física ou intelectual, com ou sem a participação do espectador");
            lista_servicos("1212", "Execução de música");
            lista_servicos("1213", "Produção, mediante ou sem encomenda prévia, de eventos, espetáculos, entrevistas, shows, ballet, danças, desfiles, bailes, teatros, óperas, concertos, recitais, festivais e congêneres");
            lista_servicos("1214", "Fornecimento de música para ambientes fechados ou não, mediante transmissão por qualquer processo");
            lista_servicos("1215", "Desfiles de blocos carnavalescos ou folclóricos, trios elétricos e congêneres");
            lista_servicos("1216", "Exibição de filmes, entrevistas, musicais, espetáculos, shows, concertos, desfiles, óperas, competições esportivas, de destreza intelectual ou congêneres");
            lista_servicos("1217", "Recreação e animação, inclusive em festas e eventos de qualquer natureza");
            lista_servicos("1301", "(VETADO)");
            lista_servicos("1302", "Fonografia ou gravação de sons, inclusive trucagem, dublagem, mixagem e congêneres");
            lista_servicos("1303", "Fotografia e cinematografia, inclusive revelação, ampliação, cópia, reprodução, trucagem e congêneres");
            lista_servicos("1304", "Reprografia, microfilmagem e digitalização");
            lista_servicos("1305", "Composição gráfica, fotocomposição, clicheria, zincografia, litografia, fotolitografia");
            lista_servicos("1401", "Lubrificação, limpeza, lustração, revisão, carga e recarga, conserto, restauração, blindagem, manutenção e conservação de máquinas, veículos, aparelhos, equipamentos, motores, elevadores ou de qualquer objeto (exceto peças e partes empregadas, que ficam sujeitas ao ICMS)");
            lista_servicos("1402", "Assistência técnica");
            lista_servicos("1403", "Recondicionamento de motores (exceto peças e partes empregadas, que ficam sujeitas ao ICMS)");
            lista_servicos("1404", "Recauchutagem ou regeneração de pneus");
            lista_servicos("1405", "Restauração, recondicionamento, acondicionamento, pintura, beneficiamento, lavagem, secagem, tingimento, galvanoplastia, anodização, corte, recorte, polimento, plastificação e congêneres, de objetos quaisquer");
            lista_servicos("1406", "Instalação e montagem de aparelhos, máquinas e equipamentos, inclusive montagem industrial, prestados ao usuário final, exclusivamente com material por ele fornecido");
            lista_servicos("1407", "Colocação de molduras e congêneres");
            lista_servicos("1408", "Encadernação, gravação e douração de livros, revistas e congêneres");
            lista_servicos("1409", "Alfaiataria e costura, quando o material for fornecido pelo usuário final, exceto aviamento");
            lista_servicos("1410", "Tinturaria e lavanderia");
            lista_servicos("1411", "Tapeçaria e reforma de estofamentos em geral");
            lista_servicos("1412", "Funilaria e lanternagem");
            lista_servicos("1413", "Carpintaria e serralheria");
            lista_servicos("1414", "Guincho intramunicipal, guindaste e içamento");
            lista_servicos("1501", "Administração de fundos quaisquer, de consórcio, de cartão de crédito ou débito e congêneres, de carteira de clientes, de cheques pré-datados e congêneres");
            lista_servicos("1502", "Abertura de contas em geral, inclusive conta-corrente, conta de investimentos e aplicação e caderneta de poupança, no País e no exterior, bem como a manutenção das referidas contas ativas e inativas");
            lista_servicos("1503", "Locação e manutenção de cofres particulares, de terminais eletrônicos, de terminais de atendimento e de bens e equipamentos em geral");
            lista_servicos("1504", "Fornecimento ou emissão de atestados em geral, inclusive atestado de idoneidade, atestado de capacidade financeira e congêneres");
            lista_servicos("1505", "Cadastro, elaboração de ficha cadastral, renovação cadastral e congêneres, inclusão ou exclusão no Cadastro de Emitentes de Cheques sem Fundos CCF ou em quaisquer outros bancos cadastrais");
            lista_servicos("1506", "Emissão, reemissão e fornecimento de avisos, comprovantes e documentos em geral; abono de firmas; coleta e entrega de documentos, bens e valores; comunicação com outra agência ou com a administração central; licenciamento eletrônico de veículos; transferência de veículos; agenciamento fiduciário ou depositário; devolução de bens em custódia");
            lista_servicos("1507", "Acesso, movimentação, atendimento e consulta a contas em geral, por qualquer meio ou processo, inclusive por telefone, fac-símile, internet e telex, acesso a terminais de atendimento, inclusive vinte e quatro horas; acesso a outro banco e a rede compartilhada; fornecimento de saldo, extrato e demais informações relativas a contas em geral, por qualquer meio ou processo");
            lista_servicos("1508", "Emissão, reemissão, alteração, cessão, substituição, cancelamento e registro de contrato de crédito; estudo, análise e avaliação de operações de crédito; emissão, concessão, alteração ou contratação de aval, fiança, anuência e congêneres; serviços relativos a abertura de crédito, para quaisquer fins");
            lista_servicos("1509", "Arrendamento mercantil (leasing) de quaisquer bens, inclusive cessão de direitos e obrigações, substituição de garantia, alteração, cancelamento e registro de contrato, e demais serviços relacionados ao arrendamento mercantil (leasing)");
            lista_servicos("1510", "Serviços relacionados a cobranças, recebimentos ou pagamentos em geral, de títulos quaisquer, de contas ou carnês, de câmbio, de tributos e por conta de terceiros, inclusive os efetuados por meio eletrônico, automático ou por máquinas de atendimento; fornecimento de posição de cobrança, recebimento ou pagamento; emissão de carnês, fichas de compensação, impressos e documentos em geral");
            lista_servicos("1511", "Devolução de títulos, protesto de títulos, sustação de protesto, manutenção de títulos, reapresentação de títulos, e demais serviços a eles relacionados");
            lista_servicos("1512", "Custódia em geral, inclusive de títulos e valores mobiliários");
            lista_servicos("1513", "Serviços relacionados a operações de câmbio em geral, edição, alteração, prorrogação, cancelamento e baixa de contrato de câmbio; emissão de registro de exportação ou de crédito; cobrança ou depósito no exterior; emissão, fornecimento e cancelamento de cheques de viagem; fornecimento, transferência, cancelamento e demais serviços relativos a carta de crédito de importação, exportação e garantias recebidas; envio e recebimento de mensagens em geral relacionadas a operações de câmbio");
            lista_servicos("1514", "Fornecimento, emissão, reemissão, renovação e manutenção de cartão magnético, cartão de crédito, cartão de débito, cartão salário e congêneres");
            lista_servicos("1515", "Compensação de cheques e títulos quaisquer; serviços relacionados a depósito, inclusive depósito identificado, a saque de contas quaisquer, por qualquer meio ou processo, inclusive em terminais eletrônicos e de atendimento");
            lista_servicos("1516", "Emissão, reemissão, liquidação, alteração, cancelamento e baixa de ordens de pagamento, ordens de crédito e similares, por qualquer meio ou processo; serviços relacionados à transferência de valores, dados, fundos, pagamentos e similares, inclusive entre contas em geral");
            lista_servicos("1517", "Emissão, fornecimento, devolução, sustação, cancelamento e oposição de cheques quaisquer, avulso ou por talão");
            lista_servicos("1518", "Serviços relacionados a crédito imobiliário, avaliação e vistoria de imóvel ou obra, análise técnica e jurídica, emissão, reemissão, alteração, transferência e renegociação de contrato, emissão e reemissão do termo de quitação e demais serviços relacionados a crédito imobiliário");
            lista_servicos("1601", "Serviços de transporte de natureza municipal");
            lista_servicos("1602", "Transporte rodoviário de carga, exceto produtos perigosos e mudanças, municipal");
            lista_servicos("1701", "Assessoria ou consultoria de qualquer natureza, não contida em outros itens desta lista; análise, exame, pesquisa, coleta, compilação e fornecimento de dados e informações de qualquer natureza, inclusive cadastro e similares");
            lista_servicos("1702", "Datilografia, digitação, estenografia, expediente, secretaria em geral, resposta audível, redação, edição, interpretação, revisão, tradução, apoio e infra-estrutura administrativa e congêneres");
            lista_servicos("1703", "Planejamento, coordenação, programação ou organização técnica, financeira ou administrativa");
            lista_servicos("1704", "Recrutamento, agenciamento, seleção e colocação de mão-de-obra");
            lista_servicos("1705", "Fornecimento de mão-de-obra, mesmo em caráter temporário, inclusive de empregados ou trabalhadores, avulsos ou temporários, contratados pelo prestador de serviço");
            lista_servicos("1706", "Propaganda e publicidade, inclusive promoção de vendas, planejamento de campanhas ou sistemas de publicidade, elaboração de desenhos, textos e demais materiais publicitários");
            lista_servicos("1707", "(VETADO)");
            lista_servicos("1708", "Franquia (franchising)");
            lista_servicos("1709", "Perícias, laudos, exames técnicos e análises técnicas");
            lista_servicos("1710", "Planejamento, organização e administração de feiras, exposições, congressos e congêneres");
            lista_servicos("1711", "Organização de festas e recepções; bufê (exceto o fornecimento de alimentação e bebidas, que fica sujeito ao ICMS)");
            lista_servicos("1712", "Administração em geral, inclusive de bens e negócios de terceiros");
            lista_servicos("1713", "Leilão e congêneres");
            lista_servicos("1714", "Advocacia");
            lista_servicos("1715", "Arbitragem de qualquer espécie, inclusive jurídica");
            lista_servicos("1716", "Auditoria");
            lista_servicos("1717", "Análise de Organização e Métodos");
            lista_servicos("1718", "Atuária e cálculos técnicos de qualquer natureza");
            lista_servicos("1719", "Contabilidade, inclusive serviços técnicos e auxiliares");
            lista_servicos("1720", "Consultoria e assessoria econômica ou financeira");
            lista_servicos("1721", "Estatística");
            lista_servicos("1722", "Cobrança em geral");
            lista_servicos("1723", "Assessoria, análise, avaliação, atendimento, consulta, cadastro, seleção, gerenciamento de informações, administração de contas a receber ou a pagar e em geral, relacionados a operações de faturização (factoring)");
            lista_servicos("1724", "Apresentação de palestras, conferências, seminários e congêneres");
            // The leading hyphen and the trailing period are part of the stored text and come back
            // unchanged from localiza_codigo.
            lista_servicos("1725", "- Inserção de textos, desenhos e outros materiais de propaganda e publicidade, em qualquer meio(exceto em livros,jornais, periódicos e nas modalidades de serviços de radiodifusão sonora e de sons e imagens de recepção livre e gratuita).");
            lista_servicos("1801", "Serviços de regulação de sinistros vinculados a contratos de seguros; inspeção e avaliação de riscos para cobertura de contratos de seguros; prevenção e gerência de riscos seguráveis e congêneres");
            lista_servicos("1901", "Serviços de distribuição e venda de bilhetes e demais produtos de loteria, bingos, cartões, pules ou cupons de apostas, sorteios, prêmios, inclusive os decorrentes de títulos de capitalização e congêneres");
            lista_servicos("2001", "Serviços portuários, ferroportuários, utilização de porto, movimentação de passageiros, reboque de embarcações, rebocador escoteiro, atracação, desatracação, serviços de praticagem, capatazia, armazenagem de qualquer natureza, serviços acessórios, movimentação de mercadorias, serviços de apoio marítimo, de movimentação ao largo, serviços de armadores, estiva, conferência, logística e congêneres");
            lista_servicos("2002", "Serviços aeroportuários, utilização de aeroporto, movimentação de passageiros, armazenagem de qualquer natureza, capatazia, movimentação de aeronaves, serviços de apoio aeroportuários, serviços acessórios, movimentação de mercadorias, logística e congêneres");
            lista_servicos("2003", "Serviços de terminais rodoviários, ferroviários, metroviários, movimentação de passageiros, mercadorias, inclusive suas operações, logística e congêneres");
            lista_servicos("2101", "Serviços de registros públicos, cartorários e notariais");
            lista_servicos("2201", "Serviços de exploração de rodovia mediante cobrança de preço ou pedágio dos usuários, envolvendo execução de serviços de conservação, manutenção, melhoramentos para adequação de capacidade e segurança de trânsito, operação, monitoração, assistência aos usuários e outros serviços definidos em contratos, atos de concessão ou de permissão ou em normas oficiais");
            lista_servicos("2301", "Serviços de desenho técnico relacionados à arquitetura e engenharia");
            lista_servicos("2401", "Serviços de chaveiros, confecção de carimbos, placas, sinalização visual, banners, adesivos e congêneres");
            lista_servicos("2501", "Funerais, inclusive fornecimento de caixão, urna ou esquifes; aluguel de capela; transporte do corpo cadavérico; fornecimento de flores, coroas e outros paramentos; desembaraço de certidão de óbito; fornecimento de véu, essa e outros adornos; embalsamento, embelezamento, conservação ou restauração de cadáveres");
            lista_servicos("2502", "Cremação de corpos e partes de corpos cadavéricos");
            lista_servicos("2503", "Planos ou convênio funerários");
            lista_servicos("2504", "Manutenção e conservação de jazigos e cemitérios");
            lista_servicos("2505", "Cessão de uso de espaços em cemitérios para sepultamento");
            lista_servicos("2601", "Serviços de coleta, remessa ou entrega de correspondências, documentos, objetos, bens ou valores, inclusive pelos correios e suas agências franqueadas; courrier e congêneres");
            lista_servicos("2701", "Serviços de assistência social");
            lista_servicos("2801", "Serviços de avaliação de bens e serviços de qualquer natureza");
            lista_servicos("2901", "Serviços de biblioteconomia");
            lista_servicos("3001", "Serviços de biologia, biotecnologia e química");
            lista_servicos("3101", "Serviços técnicos em edificações, eletrônica, eletrotécnica, mecânica, telecomunicações e congêneres");
            lista_servicos("3201", "Serviços de desenhos técnicos");
            lista_servicos("3301", "Serviços de desembaraço aduaneiro, comissários, despachantes e congêneres");
            lista_servicos("3401", "Serviços de investigações particulares, detetives e congêneres");
            lista_servicos("3501", "Serviços de reportagem, assessoria de imprensa, jornalismo e relações públicas");
            lista_servicos("3601", "Serviços de meteorologia");
            lista_servicos("3701", "Serviços de artistas, atletas, modelos e manequins");
            lista_servicos("3801", "Serviços de museologia");
            lista_servicos("3901", "Serviços de ourivesaria e lapidação (quando o material for fornecido pelo tomador do serviço)");
            // Last entry. After this call, the table holds exactly the codes listed above, each
            // with imposto 0.
            lista_servicos("4001", "Obras de arte sob encomenda");
        }
    }
}
