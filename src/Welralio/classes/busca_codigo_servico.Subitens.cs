/*
 * Fills dtServicoes with a fixed catalogue of service codes and their Portuguese descriptions. The
 * single method empties the rows first, then makes one lista_servicos call per entry, passing a
 * six-digit code and its text in ascending code order. Each code reads as two digits of group, two
 * of subgroup and two of sequence within the subgroup, so 070202 is group 07, subgroup 02, entry
 * 02. All entries come from literals written in this method, so changing the catalogue means
 * editing these calls.
 */
namespace Welralio.classes
{
    public partial class busca_codigo_servico
    {
        /// <summary>
        /// Takes no input and returns nothing; its whole effect is the clear step plus the
        /// lista_servicos calls that follow it. The clear runs at the top of every call, so rows
        /// left from an earlier call do not survive into the next build.
        /// </summary>
        public void carrega_servicos_subitem()
        {
            // Runs before any lista_servicos call, so dtServicoes holds no rows from an earlier
            // load when the first entry, 010101, is passed. Moving this line below the calls would
            // clear whatever those calls had put in dtServicoes.
            this.dtServicoes.Rows.Clear();

            // Codes are passed as strings because the leading zero is part of the code. Written as
            // a C# integer literal, 010101 would be the number 10101 and lose its six-character
            // width. Group 01 runs from here to 010902, eleven calls in all.
            lista_servicos("010101","Análise e desenvolvimento de sistemas");
            // Subgroup 02 of group 01 has only this entry, so its sequence digits stay 01: 010201
            // reads as group 01, subgroup 02, entry 01.
            lista_servicos("010201","Programação");
            // Subgroup 0103 splits into two entries, 010301 and 010302, told apart only by the
            // last two digits. Their descriptions share all wording except the activity named
            // first, processing here and storage or hosting on the next line.
            lista_servicos("010301","Processamento de dados, textos, imagens, vídeos, páginas eletrônicas, aplicativos e sistemas de informação, entre outros formatos, e congêneres.");
            lista_servicos("010302","Armazenamento ou hospedagem de dados, textos, imagens, vídeos, páginas eletrônicas, aplicativos e sistemas de informação, entre outros formatos, e congêneres.");
            // Descriptions are passed whole in one literal, however long, as with this one; this
            // method does no trimming, wrapping or splitting of the text.
            lista_servicos("010401","Elaboração de programas de computadores, inclusive de jogos eletrônicos, independentemente da arquitetura construtiva da máquina em que o programa será executado, incluindo tablets, smartphones e congêneres.");
            lista_servicos("010501","Licenciamento ou cessão de direito de uso de programas de computação.");
            lista_servicos("010601","Assessoria e consultoria em informática.");
            lista_servicos("010701","Suporte técnico em informática, inclusive instalação, configuração e manutenção de programas de computação e bancos de dados.");
            lista_servicos("010801","Planejamento, confecção, manutenção e atualização de páginas eletrônicas.");
            // Subgroup 0109 again has two entries, 010901 for audio and 010902 for video, image
            // and text. The parenthetical exception about conditional access services, with its
            // law reference, is part of the string itself.
            lista_servicos("010901","Disponibilização, sem cessão definitiva, de conteúdos de áudio por meio da internet (exceto a distribuição de conteúdos pelas prestadoras de Serviço de Acesso Condicionado, de que trata a Lei Federal nº 12.485, de 12 de setembro de 2011, sujeita ao ICMS).");
            // Closes group 01. The next numbered call jumps to group 03, after a single group 02
            // entry, 020101.
            lista_servicos("010902","Disponibilização, sem cessão definitiva, de conteúdos de vídeo, imagem e texto por meio da internet, respeitada a imunidade de livros, jornais e periódicos (exceto a distribuição de conteúdos pelas prestadoras de Serviço de Acesso Condicionado, de que trata a Lei Federal nº 12.485, de 12 de setembro de 2011, sujeita ao ICMS).");


            // item dois

            lista_servicos("020101","Serviços de pesquisas e desenvolvimento de qualquer natureza.");

            // The leading 03 puts this code in the third group, like the calls after the "Item
            // três" comment, although it sits beneath the "item dois" comment. No 030101 call
            // appears, so group 03 starts at subgroup 02.
            lista_servicos("030201","Cessão de direito de uso de marcas e de sinais de propaganda.");

            // Item três

            lista_servicos("030301","Exploração de salões de festas, centro de convenções, stands e congêneres, para realização de eventos ou negócios de qualquer natureza.");
            // Subgroup 0303 runs from 030301 to 030305: five kinds of venue with the same closing
            // phrase about events or business, so only the sequence digits separate them.
            lista_servicos("030302","Exploração de escritórios virtuais e congêneres, para realização de eventos ou negócios de qualquer natureza.");
            lista_servicos("030303","Exploração de quadras esportivas, estádios, ginásios, canchas e congêneres, para realização de eventos ou negócios de qualquer natureza.");
            lista_servicos("030304","Exploração de auditórios, casas de espetáculos e congêneres, para realização de eventos ou negócios de qualquer natureza.");
            lista_servicos("030305","Exploração de parques de diversões e congêneres, para realização de eventos ou negócios de qualquer natureza.");
            // Subgroup 0304 holds three entries split by what is leased or shared: railway for
            // 030401, road for 030402, then poles, cables and conduits for 030403.
            lista_servicos("030401","Locação, sublocação, arrendamento, direito de passagem ou permissão de uso, compartilhado ou não, de ferrovia.");
            lista_servicos("030402","Locação, sublocação, arrendamento, direito de passagem ou permissão de uso, compartilhado ou não, de rodovia.");
            lista_servicos("030403","Locação, sublocação, arrendamento, direito de passagem ou permissão de uso, compartilhado ou não, de postes, cabos, dutos e condutos de qualquer natureza.");
            // 030501 is the last code of group 03 before the jump to 040101; subgroup 0305 has
            // just this one entry.
            lista_servicos("030501","Cessão de andaimes, palcos, coberturas e outras estruturas de uso temporário.");

            // Group 04, the health group, runs from here to 042301 in 35 calls. Its subgroups
            // reach 23, so the middle pair climbs past 09 into two-digit values, as 041001 shows
            // further down.
            lista_servicos("040101","Medicina.");
            lista_servicos("040102","Biomedicina.");
            lista_servicos("040201","Análises clínicas.");
            lista_servicos("040202","Patologia.");
            // A parenthetical note inside a description, as here, stays part of the text passed
            // on; nothing in this method separates it from the main wording.
            lista_servicos("040203","Eletricidade médica (eletroestimulação de nervos e musculos, cardioversão, etc).");
            lista_servicos("040204","Radioterapia e quimioterapia.");
            lista_servicos("040205","Ultra-sonografia, ressonância magnética, radiologia, tomografia.");
            // The sequence pair restarts at 01 in every subgroup: after 040205 ends subgroup 0402,
            // the next entry is 040301, not 040206.
            lista_servicos("040301","Hospitais.");
            lista_servicos("040302","Laboratórios.");
            // 040303 is the third entry of subgroup 0403, after 040301 and 040302; the next
            // subgroup, 0404, starts again at sequence 01.
            lista_servicos("040303","Clínicas, sanatórios, manicômios, casas de saúde, prontos-socorros, ambulatórios e congêneres.");
            lista_servicos("040401","Instrumentação cirúrgica.");
            lista_servicos("040501","Acupuntura.");
            lista_servicos("040601","Enfermagem, inclusive serviços auxiliares.");
            lista_servicos("040701","Serviços farmacêuticos.");
            lista_servicos("040801","Terapia ocupacional.");
            lista_servicos("040802","Fisioterapia.");
            lista_servicos("040803","Fonoaudiologia.");
            lista_servicos("040901","Terapias de qualquer espécie destinadas ao tratamento físico, orgânico e mental.");
            // Subgroup 10 is written as two digits, so 041001 keeps the same six-character width
            // as 040901. With every code zero-padded to that width, sorting the codes as text
            // gives the same order as sorting them as numbers.
            lista_servicos("041001","Nutrição.");
            lista_servicos("041101","Obstetrícia.");
            lista_servicos("041201","Odontologia.");
            lista_servicos("041301","Ortóptica.");
            lista_servicos("041401","Próteses sob encomenda.");
            lista_servicos("041501","Psicanálise.");
            lista_servicos("041601","Psicologia.");
            // Subgroup 0417 has four entries, 041701 to 041704, separating rest homes, recovery
            // homes, nurseries and asylums.
            lista_servicos("041701","Casas de repouso e congêneres.");
            lista_servicos("041702","Casas de recuperação e congêneres.");
            lista_servicos("041703","Creches e congêneres.");
            lista_servicos("041704","Asilos e congêneres.");
            // This text reappears word for word under 050401, as 042001 does under 050601 and
            // 042101 under 050701. The codes differ, so a description alone does not identify a
            // single entry. The quotes around in vitro are single quotes, which need no escaping
            // inside a C# string.
            lista_servicos("041801","Inseminação artificial, fertilização 'in vitro' e congêneres.");
            lista_servicos("041901","Bancos de sangue, leite, pele, olhos, óvulos, sêmen e congêneres.");
            lista_servicos("042001","Coleta de sangue, leite, tecidos, sêmen, órgãos e materiais biológicos de qualquer espécie.");
            lista_servicos("042101","Unidade de atendimento, assistência ou tratamento móvel e congêneres.");
            // Group 04 ends with two health-plan entries in separate subgroups, 0422 and 0423,
            // each with sequence 01.
            lista_servicos("042201","Planos de medicina de grupo ou individual e convênios para prestação de assistência médica, hospitalar, odontológica e congêneres.");
            lista_servicos("042301","Outros planos de saúde que se cumpram através de serviços de terceiros contratados, credenciados, cooperados ou apenas pagos pelo operador do plano mediante indicação do beneficiário.");

            // Group 05, the veterinary group, has eleven calls. 050101 has no closing period while
            // 050102 has one, so punctuation at the end of a description is not uniform across the
            // list.
            lista_servicos("050101","Medicina veterinária");
            lista_servicos("050102","Zootecnia.");
            lista_servicos("050201","Hospitais, na área veterinária.");
            lista_servicos("050202","Clínicas, ambulatórios, prontos-socorros e congêneres, na área veterinária.");
            lista_servicos("050301","Laboratórios de análise na área veterinária.");
            lista_servicos("050401","Inseminação artificial, fertilização 'in vitro' e congêneres.");
            lista_servicos("050501","Bancos de sangue e de órgãos e congêneres.");
            lista_servicos("050601","Coleta de sangue, leite, tecidos, sêmen, órgãos e materiais biológicos de qualquer espécie.");
            lista_servicos("050701","Unidade de atendimento, assistência ou tratamento móvel e congêneres.");
            // 050801 is the only entry of subgroup 0508. It follows 050701 by the middle pair, not
            // by the sequence digits.
            lista_servicos("050801","Guarda, tratamento, amestramento, embelezamento, alojamento e congêneres.");
            lista_servicos("050901","Planos de atendimento e assistência médico-veterinária.");

            // Group 06 has six calls, one per subgroup from 060101 to 060601, so every sequence
            // pair in this group is 01.
            lista_servicos("060101","Barbearia, cabeleireiros, manicuros, pedicuros e congêneres.");
            lista_servicos("060201","Esteticistas, tratamento de pele, depilação e congêneres.");
            lista_servicos("060301","Banhos, duchas, sauna, massagens e congêneres.");
            lista_servicos("060401","Ginástica, dança, esportes, natação, artes marciais e demais atividades físicas.");
            lista_servicos("060501","Centros de emagrecimento, 'spa' e congêneres.");
            lista_servicos("060601","Aplicação de tatuagens, piercings e congêneres.");

            // Group 07 opens with six entries under subgroup 0701, from 070101 to 070106; 070106
            // is another description without a closing period.
            lista_servicos("070101","Engenharia.");
            lista_servicos("070102","Agronomia.");
            lista_servicos("070103","Agrimensura.");
            lista_servicos("070104","Arquitetura e Urbanismo.");
            lista_servicos("070105","Geologia.");
            lista_servicos("070106","Paisagismo");
            // 070201 and 070202 carry the same long text apart from how the work is contracted, by
            // administration here and by contract or subcontract on the next line. Both keep the
            // ICMS exception in parentheses as part of the description.
            lista_servicos("070201","Execução, por administração, de obras de construção civil, hidráulica ou elétrica e de outras obras semelhantes, inclusive sondagem, perfuração de poços, escavação, drenagem e irrigação, terraplanagem, pavimentação, concretagem e a instalação e montagem de produtos, peças e equipamentos (exceto o fornecimento de mercadorias produzidas pelo prestador de serviços fora do local da prestação dos serviços, que fica sujeito ao ICMS).");
            lista_servicos("070202","Execução, por empreitada ou subempreitada, de obras de construção civil, hidráulica ou elétrica e de outras obras semelhantes, inclusive sondagem, perfuração de poços, escavação, drenagem e irrigação, terraplanagem, pavimentação, concretagem e a instalação e montagem de produtos, peças e equipamentos (exceto o fornecimento de mercadorias produzidas pelo prestador de serviços fora do local da prestação dos serviços, que fica sujeito ao ICMS).");
            lista_servicos("070301","Elaboração de planos diretores, estudos de viabilidade, estudos organizacionais e outros, relacionados com obras e serviços de engenharia.");
            lista_servicos("070302","Elaboração de anteprojetos, projetos básicos e projetos executivos para trabalhos de engenharia.");
            lista_servicos("070401","Demolição.");
            // Subgroup 0705 again pairs two texts that differ only in what is repaired: buildings
            // for 070501, and roads, bridges and ports for 070502.
            lista_servicos("070501","Reparação, conservação e reforma de edifícios e congêneres (exceto o fornecimento de mercadorias produzidas pelo prestador dos serviços, fora do local da prestação dos serviços, que fica sujeito ao ICMS).");
            lista_servicos("070502","Reparação, conservação e reforma de estradas, pontes, portos e congêneres (exceto o fornecimento de mercadorias produzidas pelo prestador dos serviços, fora do local da prestação dos serviços, que fica sujeito ao ICMS).");
            lista_servicos("070601","Colocação e instalação de tapetes, carpetes, cortinas, e congêneres, com material fornecido pelo tomador do serviço.");
            lista_servicos("070602","Colocação e instalação de assoalhos, revestimentos de parede, vidros, divisórias, placas de gesso e congêneres, com material fornecido pelo tomador do serviço.");
            lista_servicos("070701","Recuperação, raspagem, polimento e lustração de pisos e congêneres.");
            lista_servicos("070801","Calafetação.");
            // Subgroup 0709 separates sweeping and collection of waste, 070901, from incineration,
            // treatment and final disposal, 070902.
            lista_servicos("070901","Varrição, coleta e remoção de lixo, rejeitos e outros resíduos quaisquer.");
            lista_servicos("070902","Incineração, tratamento, reciclagem, separação e destinação final de lixo, rejeitos e outros resíduos quaisquer.");
            lista_servicos("071001","Limpeza, manutenção e conservação de vias e logradouros públicos, parques, jardins e congêneres.");
            lista_servicos("071002","Limpeza, manutenção e conservação de imóveis, chaminés, piscinas e congêneres.");
            lista_servicos("071101","Decoração.");
            lista_servicos("071102","Jardinagem, inclusive corte e poda de árvores.");
            lista_servicos("071201","Controle e tratamento de efluentes de qualquer natureza e de agentes físicos, químicos e biológicos.");
            lista_servicos("071301","Dedetização, desinfecção, desinsetização, imunização, higienização, desratização, pulverização e congêneres.");
            // After 071301 the next code is 071601; subgroups 14 and 15 of group 07 have no call
            // here. The codes are therefore not contiguous, and stepping from one code to the next
            // by adding one to the subgroup would land on codes that are never passed.
            lista_servicos("071601","Florestamento, reflorestamento, semeadura, adubação, reparação de solo, plantio, silagem, colheita, corte e descascamento de árvores, silvicultura, exploração florestal e dos serviços congêneres indissociáveis da formação, manutenção e colheita de florestas, para quaisquer fins e por quaisquer meios.");
            lista_servicos("071701","Escoramento, contenção de encostas e serviços congêneres.");
            lista_servicos("071801","Limpeza e dragagem de rios, portos, canais, baías, lagos, lagoas, represas, açudes e congêneres.");
            lista_servicos("071901","Acompanhamento e fiscalização da execução de obras de engenharia, arquitetura e urbanismo.");
            // Subgroup 0720 has three entries, 072001 to 072003, for aerial photogrammetry and
            // mapping, for bathymetric and geological surveys, and for topographic surveys.
            lista_servicos("072001","Aerofotogrametria (inclusive interpretação), cartografia, mapeamento e congêneres.");
            lista_servicos("072002","Levantamentos batimétricos, geográficos, geodésicos, geológicos, geofísicos e congêneres.");
            lista_servicos("072003","Levantamentos topográficos e congêneres.");
            lista_servicos("072101","Pesquisa, perfuração, cimentação, mergulho, perfilagem, concretação, testemunhagem, pescaria, estimulação e outros serviços relacionados com a exploração e explotação de petróleo, gás natural e de outros recursos minerais.");
            // 072201 closes group 07, whose 34 calls run from 070101.
            lista_servicos("072201","Nucleação e bombardeamento de nuvens e congêneres.");

            // Group 08 holds six education entries. 080104 covers pre-school, fundamental and
            // middle teaching together as a code of its own, besides the three separate codes
            // before it.
            lista_servicos("080101","Ensino regular pré-escolar.");
            lista_servicos("080102","Ensino regular fundamental.");
            lista_servicos("080103","Ensino regular médio.");
            lista_servicos("080104","Ensino regular pré-escolar, fundamental e médio.");
            lista_servicos("080105","Ensino regular superior.");
            lista_servicos("080201","Instrução, treinamento, orientação pedagógica e educacional, avaliação de conhecimentos de qualquer natureza.");

            // Group 09 has seven entries. The four lodging codes, 090101 to 090104, each end with
            // the same note on meals and tips, which stays inside each string.
            lista_servicos("090101","Hospedagem em hotéis e hotelaria marítima (o valor da alimentação e gorjeta, quando incluído no preço da diária, fica sujeito ao Imposto Sobre Serviços).");
            lista_servicos("090102","Hospedagem em pensões, albergues, pousadas, hospedarias, ocupação por temporada com fornecimento de serviços e congêneres (o valor da alimentação e gorjeta, quando incluído no preço da diária, fica sujeito ao Imposto Sobre Serviços).");
            lista_servicos("090103","Hospedagem em motéis (o valor da alimentação e gorjeta, quando incluído no preço da diária, fica sujeito ao Imposto Sobre Serviços).");
            lista_servicos("090104","Hospedagem em apart-service condominiais, flat, apart-hotéis, hotéis residência, residence-service, suite service e congêneres (o valor da alimentação e gorjeta, quando incluído no preço da diária, fica sujeito ao Imposto Sobre Serviços).");
            lista_servicos("090201","Agenciamento e intermediação de programas de turismo, passeios, viagens, excursões, hospedagens e congêneres.");
            lista_servicos("090202","Organização, promoção e execução de programas de turismo, passeios, viagens, excursões, hospedagens e congêneres.");
            lista_servicos("090301","Guias de turismo.");

            // Group 10 has eighteen calls for agency and brokerage services and ends at 101001,
            // where subgroup 10 is written as two digits, as in group 04.
            lista_servicos("100101","Agenciamento, corretagem ou intermediação de câmbio.");
            lista_servicos("100102","Agenciamento, corretagem ou intermediação de seguros.");
            lista_servicos("100103","Agenciamento, corretagem ou intermediação de cartões de crédito.");
            lista_servicos("100104","Agenciamento, corretagem ou intermediação de planos de saúde.");
            lista_servicos("100105","Agenciamento, corretagem ou intermediação de planos de previdência privada.");
            lista_servicos("100201","Agenciamento, corretagem ou intermediação de títulos em geral, valores mobiliários.");
            lista_servicos("100202","Agenciamento, corretagem ou intermediação de contratos quaisquer.");
            lista_servicos("100301","Agenciamento, corretagem ou intermediação de direitos de propriedade industrial, artística ou literária.");
            lista_servicos("100401","Agenciamento, corretagem ou intermediação de contratos de arrendamento mercantil (leasing).");
            lista_servicos("100402","Agenciamento, corretagem ou intermediação de contratos de franquia (franchising).");
            lista_servicos("100403","Agenciamento, corretagem ou intermediação de faturização (factoring).");
            lista_servicos("100501","Agenciamento, corretagem ou intermediação de bens móveis ou imóveis, não abrangidos em outros itens ou subitens, por quaisquer meios.");
            lista_servicos("100502","Agenciamento, corretagem ou intermediação de bens móveis ou imóveis realizados no âmbito de Bolsas de Mercadorias e Futuros, por quaisquer meios.");
            // Subgroups 06 to 10 of group 10 have one entry each, so their codes step only in the
            // middle pair: 100601, 100701, 100801, 100901, 101001.
            lista_servicos("100601","Agenciamento marítimo.");
            lista_servicos("100701","Agenciamento de notícias.");
            lista_servicos("100801","Agenciamento de publicidade e propaganda, inclusive o agenciamento de veiculação por quaisquer meios.");
            lista_servicos("100901","Representação de qualquer natureza, inclusive comercial.");
            lista_servicos("101001","Distribuição de bens de terceiros.");

            // Group 11 has six entries over four subgroups; subgroups 1101 and 1104 hold two each,
            // 1102 and 1103 one each.
            lista_servicos("110101","Guarda e estacionamento de veículos terrestres automotores.");
            lista_servicos("110102","Guarda e estacionamento de aeronaves e de embarcações.");
            lista_servicos("110201","Vigilância, segurança ou monitoramento de bens, pessoas e semoventes.");
            lista_servicos("110301","Escolta, inclusive de veículos e cargas.");
            lista_servicos("110401","Armazenamento, depósito, guarda de bens de qualquer espécie.");
            lista_servicos("110402","Carga, descarga, arrumação de bens de qualquer espécie.");

            // Group 12 has nineteen calls; subgroup 1209 is the only one in the group with more
            // than one entry, holding 120901 to 120903.
            lista_servicos("120101","Espetáculos teatrais.");
            lista_servicos("120201","Exibições cinematográficas.");
            lista_servicos("120301","Espetáculos circenses.");
            lista_servicos("120401","Programas de auditório.");
            lista_servicos("120501","Parques de diversões, centros de lazer e congêneres.");
            lista_servicos("120601","Boates, taxi-dancing e congêneres.");
            lista_servicos("120701","Shows, ballet, danças, desfiles, bailes, óperas, concertos, recitais, festivais e congêneres.");
            lista_servicos("120801","Feiras, exposições, congressos e congêneres.");
            lista_servicos("120901","Bilhares.");
            lista_servicos("120902","Boliches.");
            lista_servicos("120903","Diversões eletrônicas ou não.");
            lista_servicos("121001","Corridas e competições de animais.");
            lista_servicos("121101","Competições esportivas ou de destreza física ou intelectual, com ou sem a participação do espectador.");
            lista_servicos("121201","Execução de música.");
            lista_servicos("121301","Produção, mediante ou sem encomenda prévia, de eventos, espetáculos, entrevistas, shows, ballet, danças, desfiles, bailes, teatros, óperas, concertos, recitais, festivais e congêneres.");
            lista_servicos("121401","Fornecimento de música para ambientes fechados ou não, mediante transmissão por qualquer processo.");
            lista_servicos("121501","Desfiles de blocos carnavalescos ou folclóricos, trios elétricos e congêneres.");
            lista_servicos("121601","Exibição de filmes, entrevistas, musicais, espetáculos, shows, concertos, desfiles, óperas, competições esportivas, de destreza intelectual ou congêneres.");
            lista_servicos("121701","Recreação e animação, inclusive em festas e eventos de qualquer natureza.");

            // Group 13 begins at 130201 with no 130101 call, so, as in group 03, a group need not
            // start at subgroup 01.
            lista_servicos("130201","Fonografia ou gravação de sons, inclusive trucagem, dublagem, mixagem e congêneres.");
            lista_servicos("130301","Fotografia e cinematografia, inclusive revelação, ampliação, cópia, retocagem, reprodução, trucagem e congêneres.");
            lista_servicos("130401","Reprografia, microfilmagem e digitalização.");
            // The longest description in group 13; the full ICMS exception, with its examples, is
            // passed as one string.
            lista_servicos("130501","Composição gráfica, inclusive confecção de impressos gráficos, fotocomposição, clicheria, zincografia, litografia e fotolitografia, exceto se destinados a posterior operação de comercialização ou industrialização, ainda que incorporados, de qualquer forma, a outra mercadoria que deva ser objeto de posterior circulação, tais como bulas, rótulos, etiquetas, caixas, cartuchos, embalagens e manuais técnicos e de instrução, quando ficarão sujeitos ao ICMS.");

            // Group 14 has sixteen entries for repair, maintenance and similar services; 140101
            // and 140301 end with an ICMS exception for parts, held inside parentheses.
            lista_servicos("140101","Lubrificação, limpeza, lustração, revisão, carga e recarga, conserto, restauração, blindagem, manutenção e conservação de máquinas, veículos, aparelhos, equipamentos, motores, elevadores ou de qualquer objeto (exceto peças e partes empregadas, que ficam sujeitas ao ICMS).");
            lista_servicos("140201","Assistência técnica.");
            lista_servicos("140301","Recondicionamento de motores (exceto peças e partes empregadas, que ficam sujeitas ao ICMS).");
            lista_servicos("140401","Recauchutagem ou regeneração de pneus.");
            lista_servicos("140501","Restauração, recondicionamento, acondicionamento, pintura, beneficiamento, lavagem, secagem, tingimento, galvanoplastia, anodização, corte, recorte, plastificação, costura, acabamento, polimento e congêneres de objetos quaisquer.");
            lista_servicos("140601","Instalação e montagem de aparelhos, máquinas e equipamentos, inclusive montagem industrial, prestados ao usuário final, exclusivamente com material por ele fornecido.");
            lista_servicos("140701","Colocação de molduras e congêneres.");
            lista_servicos("140801","Encadernação, gravação e douração de livros, revistas e congêneres.");
            lista_servicos("140901","Alfaiataria e costura, quando o material for fornecido pelo usuário final, exceto aviamento.");
            lista_servicos("141001","Tinturaria e lavanderia.");
            lista_servicos("141101","Tapeçaria e reforma de estofamentos em geral.");
            lista_servicos("141201","Funilaria e lanternagem.");
            // Subgroups 1413 and 1414 each hold two entries: 141301 and 141302, then 141401 and
            // 141402, which close group 14.
            lista_servicos("141301","Carpintaria.");
            lista_servicos("141302","Serralheria.");
            lista_servicos("141401","Guincho intramunicipal.");
            lista_servicos("141402","Guindaste e içamento.");

            // Group 15 is the largest group here, with 72 calls from 150101 to 151805; its
            // subgroups reach 18.
            lista_servicos("150101","Administração de fundos quaisquer.");
            lista_servicos("150102","Administração de consórcio.");
            lista_servicos("150103","Administração de cartão de crédito ou débito e congêneres.");
            lista_servicos("150104","Administração de carteira de clientes.");
            lista_servicos("150105","Administração de cheques pré-datados e congêneres.");
            // Subgroup 1502 runs to eight entries, 150201 to 150208, alternating home and foreign
            // versions of each account type: odd sequences say in the country (no País), even ones
            // abroad (no exterior).
            lista_servicos("150201","Abertura de conta-corrente no País, bem como a manutenção da referida conta ativa e inativa.");
            lista_servicos("150202","Abertura de conta-corrente no exterior, bem como a manutenção da referida conta ativa e inativa.");
            lista_servicos("150203","Abertura de conta de investimentos e aplicação no País, bem como a manutenção da referida conta ativa e inativa.");
            lista_servicos("150204","Abertura de conta de investimentos e aplicação no exterior, bem como a manutenção da referida conta ativa e inativa.");
            lista_servicos("150205","Abertura de caderneta de poupança no País, bem como a manutenção da referida conta ativa e inativa.");
            lista_servicos("150206","Abertura de caderneta de poupança no exterior, bem como a manutenção da referida conta ativa e inativa.");
            lista_servicos("150207","Abertura de contas em geral no País, não abrangida em outro subitem, bem como a manutenção das referidas contas ativas e inativas.");
            lista_servicos("150208","Abertura de contas em geral no exterior, não abrangida em outro subitem, bem como a manutenção das referidas contas ativas e inativas.");
            // Subgroup 1503 alternates in the same way: odd sequences are rental (Locação) and
            // even ones maintenance (Manutenção), as 150307 and 150308 show for equipment in
            // general.
            lista_servicos("150301","Locação de cofres particulares.");
            lista_servicos("150302","Manutenção de cofres particulares.");
            lista_servicos("150303","Locação de terminais eletrônicos.");
            lista_servicos("150304","Manutenção de terminais eletrônicos.");
            lista_servicos("150305","Locação de terminais de atendimento.");
            lista_servicos("150306","Manutenção de terminais de atendimento.");
            lista_servicos("150307","Locação de bens e equipamentos em geral.");
            lista_servicos("150308","Manutenção de bens e equipamentos em geral.");
            lista_servicos("150401","Fornecimento ou emissão de atestados em geral, inclusive atestado de idoneidade, atestado de capacidade financeira e congêneres.");
            lista_servicos("150501","Cadastro, elaboração de ficha cadastral, renovação cadastral e congêneres.");
            // 150502 and 150503 differ only in inclusion versus exclusion in the bad-cheque
            // register, as 150504 and 150505 do for other registers.
            lista_servicos("150502","Inclusão no Cadastro de Emitentes de Cheques sem Fundos - CCF.");
            lista_servicos("150503","Exclusão no Cadastro de Emitentes de Cheques sem Fundos - CCF.");
            lista_servicos("150504","Inclusão em quaisquer outros bancos cadastrais.");
            lista_servicos("150505","Exclusão em quaisquer outros bancos cadastrais.");
            // 150601 has no closing period; subgroup 1506 has eight entries, 150601 to 150608.
            lista_servicos("150601","Emissão, reemissão e fornecimento de avisos, comprovantes e documentos em geral");
            lista_servicos("150602","Abono de firmas.");
            lista_servicos("150603","Coleta e entrega de documentos, bens e valores.");
            lista_servicos("150604","Comunicação com outra agência ou com a administração central.");
            lista_servicos("150605","Licenciamento eletrônico de veículos.");
            lista_servicos("150606","Transferência de veículos.");
            lista_servicos("150607","Agenciamento fiduciário ou depositário.");
            lista_servicos("150608","Devolução de bens em custódia.");
            // Subgroup 1507 covers four account-access entries, 150701 to 150704.
            lista_servicos("150701","Acesso, movimentação, atendimento e consulta a contas em geral, por qualquer meio ou processo, inclusive por telefone, fac-símile, internet e telex.");
            lista_servicos("150702","Acesso a terminais de atendimento, inclusive vinte e quatro horas.");
            lista_servicos("150703","Acesso a outro banco e à rede compartilhada.");
            lista_servicos("150704","Fornecimento de saldo, extrato e demais informações relativas a contas em geral, por qualquer meio ou processo.");
            lista_servicos("150801","Emissão, reemissão, alteração, cessão, substituição, cancelamento e registro de contrato de crédito.");
            lista_servicos("150802","Estudo, análise e avaliação de operações de crédito.");
            lista_servicos("150803","Emissão, concessão, alteração ou contratação de aval, fiança, anuência e congêneres.");
            lista_servicos("150804","Serviços relativos à abertura de crédito, para quaisquer fins.");
            lista_servicos("150901","Arrendamento mercantil ('leasing') de quaisquer bens, inclusive cessão de direitos e obrigações, substituição de garantia, alteração, cancelamento e registro de contrato, e demais serviços relacionados ao arrendamento mercantil ('leasing').");
            // 151001, 151002 and 151003 share one text pattern and differ only in collections,
            // receipts or payments; 151004 and 151005 finish subgroup 1510.
            lista_servicos("151001","Serviços relacionados a cobranças em geral, de títulos quaisquer, de contas ou carnês, de câmbio, de tributos e por conta de terceiros, inclusive os efetuados por meio eletrônico, automático ou por máquinas de atendimento.");
            lista_servicos("151002","Serviços relacionados a recebimentos em geral, de títulos quaisquer, de contas ou carnês, de câmbio, de tributos e por conta de terceiros, inclusive os efetuados por meio eletrônico, automático ou por máquinas de atendimento.");
            lista_servicos("151003","Serviços relacionados a pagamentos em geral, de títulos quaisquer, de contas ou carnês, de câmbio, de tributos e por conta de terceiros, inclusive os efetuados por meio eletrônico, automático ou por máquinas de atendimento.");
            lista_servicos("151004","Serviços relacionados a fornecimento de posição de cobrança, recebimento ou pagamento.");
            lista_servicos("151005","Serviços relacionados a emissão de carnês, fichas de compensação, impressos e documentos em geral.");
            lista_servicos("151101","Devolução de títulos, protesto de títulos, sustação de protesto, manutenção de títulos, reapresentação de títulos, e demais serviços a eles relacionados.");
            lista_servicos("151201","Custódia em geral, inclusive de títulos e valores mobiliários.");
            // Subgroup 1513 has six foreign-exchange entries, 151301 to 151306.
            lista_servicos("151301","Serviços relacionados a operações de câmbio em geral, edição, alteração, prorrogação, cancelamento e baixa de contrato de câmbio.");
            lista_servicos("151302","Serviços relacionados a emissão de registro de exportação ou de crédito.");
            lista_servicos("151303","Serviços relacionados a cobrança ou depósito no exterior.");
            lista_servicos("151304","Serviços relacionados a emissão, fornecimento e cancelamento de cheques de viagem.");
            lista_servicos("151305","Serviços relacionados a demais serviços relativos a carta de crédito de importação, exportação e garantias recebidas.");
            lista_servicos("151306","Serviços relacionados a envio e recebimento de mensagens em geral relacionadas a operações de câmbio.");
            // Subgroup 1514 splits card services into issuing, renewal and maintenance, 151401 to
            // 151403.
            lista_servicos("151401","Fornecimento, emissão, reemissão de cartão magnético, cartão de crédito, cartão de débito, cartão salário e congêneres.");
            lista_servicos("151402","Renovação de cartão magnético, cartão de crédito, cartão de débito, cartão salário e congêneres.");
            lista_servicos("151403","Manutenção de cartão magnético, cartão de crédito, cartão de débito, cartão salário e congêneres.");
            lista_servicos("151501","Compensação de cheques e títulos quaisquer.");
            lista_servicos("151502","Serviços relacionados a depósito, inclusive depósito identificado, a saque de contas quaisquer, por qualquer meio ou processo, inclusive em terminais eletrônicos e de atendimento.");
            lista_servicos("151601","Emissão, reemissão, liquidação, alteração, cancelamento e baixa de ordens de pagamento, ordens de crédito e similares, por qualquer meio ou processo.");
            lista_servicos("151602","Serviços relacionados à transferência de valores, dados, fundos, pagamentos e similares, inclusive entre contas em geral.");
            // Subgroup 1517 splits cheque services into issuing, return and stopping or
            // cancelling, 151701 to 151703.
            lista_servicos("151701","Emissão e fornecimento de cheques quaisquer, avulso ou por talão.");
            lista_servicos("151702","Devolução de cheques quaisquer, avulso ou por talão.");
            lista_servicos("151703","Sustação, cancelamento e oposição de cheques quaisquer, avulso ou por talão.");
            // Subgroup 1518 closes group 15 with five real-estate credit entries; 151805 covers
            // the remaining real-estate credit services.
            lista_servicos("151801","Serviços relacionados a crédito imobiliário, de avaliação e vistoria de imóvel ou obra.");
            lista_servicos("151802","Serviços relacionados a crédito imobiliário, de análise técnica e jurídica.");
            lista_servicos("151803","Serviços relacionados a crédito imobiliário, de emissão, reemissão, alteração, transferência e renegociação de contrato.");
            lista_servicos("151804","Serviços relacionados a crédito imobiliário, de emissão e reemissão do termo de quitação.");
            lista_servicos("151805","Demais serviços relacionados a crédito imobiliário.");

            // Group 16 has five transport entries: 160101 to 160104 differ only by mode (road,
            // metro, rail, water), and 160201 covers other municipal transport.
            lista_servicos("160101","Serviços de transporte coletivo municipal rodoviário de passageiros.");
            lista_servicos("160102","Serviços de transporte coletivo municipal metroviário de passageiros.");
            lista_servicos("160103","Serviços de transporte coletivo municipal ferroviário de passageiros.");
            lista_servicos("160104","Serviços de transporte coletivo municipal aquaviário de passageiros.");
            lista_servicos("160201","Outros serviços de transporte de natureza municipal.");

            // Group 17 has 33 calls. After 170601 the next code is 170801, so subgroup 1707 has no
            // entry here.
            lista_servicos("170101","Assessoria ou consultoria de qualquer natureza, não contida em outros itens desta lista.");
            lista_servicos("170102","Análise, exame, pesquisa, coleta, compilação e fornecimento de dados e informações de qualquer natureza, inclusive cadastro e similares.");
            lista_servicos("170201","Datilografia, digitação, estenografia e congêneres.");
            lista_servicos("170202","Expediente, secretaria em geral, apoio e infra-estrutura administrativa e congêneres.");
            lista_servicos("170203","Resposta audível e congêneres.");
            lista_servicos("170204","Redação, edição, revisão e congêneres.");
            lista_servicos("170205","Interpretação, tradução e congêneres.");
            lista_servicos("170301","Planejamento, coordenação, programação ou organização técnica.");
            lista_servicos("170302","Planejamento, coordenação, programação ou organização financeira.");
            lista_servicos("170303","Planejamento, coordenação, programação ou organização administrativa.");
            lista_servicos("170401","Recrutamento, agenciamento, seleção e colocação de mão-de-obra.");
            lista_servicos("170501","Fornecimento de mão-de-obra, mesmo em caráter temporário, inclusive de empregados ou trabalhadores, avulsos ou temporários, contratados pelo prestador de serviço.");
            lista_servicos("170601","Propaganda e publicidade, inclusive promoção de vendas, planejamento de campanhas ou sistemas de publicidade, elaboração de desenhos, textos e demais materiais publicitários.");
            lista_servicos("170801","Franquia ('franchising').");
            lista_servicos("170901","Perícias, laudos, exames técnicos e análises técnicas.");
            lista_servicos("171001","Planejamento, organização e administração de feiras, exposições, e congêneres.");
            lista_servicos("171002","Planejamento, organização e administração de congressos e congêneres.");
            lista_servicos("171101","Organização de festas e recepções.");
            // 171102 carries its exclusion of food and drink supply in the text only; no separate
            // code is passed for that exclusion.
            lista_servicos("171102","Bufê (exceto o fornecimento de alimentação e bebidas, que fica sujeito ao ICMS).");
            lista_servicos("171201","Administração em geral, inclusive de bens e negócios de terceiros.");
            lista_servicos("171301","Leilão e congêneres.");
            // 171401 is passed without a closing period, like 010101, 050101 and 070106.
            lista_servicos("171401","Advocacia");
            lista_servicos("171501","Arbitragem de qualquer espécie, inclusive jurídica.");
            lista_servicos("171601","Auditoria.");
            lista_servicos("171701","Análise de Organização e Métodos.");
            lista_servicos("171801","Atuária e cálculos técnicos de qualquer natureza.");
            lista_servicos("171901","Contabilidade, inclusive serviços técnicos e auxiliares.");
            lista_servicos("172001","Consultoria e assessoria econômica ou financeira.");
            lista_servicos("172101","Estatística.");
            lista_servicos("172201","Cobrança em geral.");
            lista_servicos("172301","Assessoria, análise, avaliação, atendimento, consulta, cadastro, seleção, gerenciamento de informações, administração de contas a receber ou a pagar e em geral, relacionados a operações de faturização ('factoring').");
            lista_servicos("172401","Apresentação de palestras, conferências, seminários e congêneres.");
            // 172501 is the last entry of group 17, whose subgroups run up to 25.
            lista_servicos("172501","Inserção de textos, desenhos e outros materiais de propaganda e publicidade, em qualquer meio (exceto em livros, jornais, periódicos e nas modalidades de serviços de radiodifusão sonora e de sons e imagens de recepção livre e gratuita).");

            // Group 18 has three insurance-related entries, all in subgroup 1801, from 180101 to
            // 180103.
            lista_servicos("180101","Serviços de regulação de sinistros vinculados a contratos de seguros e congêneres.");
            lista_servicos("180102","Serviços de inspeção e avaliação de riscos para cobertura de contratos de seguros e congêneres.");
            lista_servicos("180103","Serviços de prevenção e gerência de riscos seguráveis e congêneres.");

            // Group 19 has two entries under subgroup 1901, one for lottery products and one for
            // bingo.
            lista_servicos("190101","Serviços de distribuição e venda de bilhetes e demais produtos de loteria, cartões, pules ou cupons de apostas, sorteios, prêmios, inclusive os decorrentes de títulos de capitalização e congêneres.");
            lista_servicos("190102","Serviços de distribuição e venda de bingos e congêneres.");

            // 200101 and 200102 are identical apart from the final parenthesis, on land versus in
            // sea waters; that closing phrase is all that separates the two texts.
            lista_servicos("200101","Serviços portuários, ferroportuários, utilização de porto, movimentação de passageiros, reboque de embarcações, rebocador escoteiro, atracação, desatracação, serviços de praticagem, capatazia, armazenagem de qualquer natureza, serviços acessórios, movimentação de mercadorias, serviços de apoio marítimo, de movimentação ao largo, serviços de armadores, estiva, conferência, logística e congêneres. (prestado em terra)");
            lista_servicos("200102","Serviços portuários, ferroportuários, utilização de porto, movimentação de passageiros, reboque de embarcações, rebocador escoteiro, atracação, desatracação, serviços de praticagem, capatazia, armazenagem de qualquer natureza, serviços acessórios, movimentação de mercadorias, serviços de apoio marítimo, de movimentação ao largo, serviços de armadores, estiva, conferência, logística e congêneres. (prestado em águas marinhas)");
            lista_servicos("200201","Serviços aeroportuários, utilização de aeroporto, movimentação de passageiros, armazenagem de qualquer natureza, capatazia, movimentação de aeronaves, serviços de apoio aeroportuários, serviços acessórios, movimentação de mercadorias, logística e congêneres.");
            lista_servicos("200301","Serviços de terminais rodoviários, ferroviários, metroviários, movimentação de passageiros, mercadorias, inclusive suas operações, logística e congêneres.");

            // From group 21 onward most groups have one or two entries: groups 21, 22, 27, 28, 29,
            // 32, 33, 34, 36, 37, 38, 39 and 40 each have a single call.
            lista_servicos("210101","Serviços de registros públicos, cartorários e notariais.");

            lista_servicos("220101","Serviços de exploração de rodovia mediante cobrança de preço ou pedágio dos usuários, envolvendo execução de serviços de conservação, manutenção, melhoramentos para adequação de capacidade e segurança de trânsito, operação, monitoração, assistência aos usuários e outros serviços definidos em contratos, atos de concessão ou de permissão ou em normas oficiais.");

            lista_servicos("230101","Serviços de programação e comunicação visual e congêneres.");
            lista_servicos("230102","Serviços de desenho industrial e congêneres.");

            lista_servicos("240101","Serviços de chaveiros, confecção de carimbos e congêneres.");
            lista_servicos("240102","Serviços de placas, sinalização visual, banners, adesivos e congêneres.");

            // Group 25 is the largest of the later groups, with six entries from 250101 to 250501;
            // subgroup 2502 holds two, transfer and cremation.
            lista_servicos("250101","Funerais, inclusive fornecimento de caixão, urna ou esquifes; aluguel de capela; transporte do corpo cadavérico; fornecimento de flores, coroas e outros paramentos; desembaraço de certidão de óbito; fornecimento de véu, essa e outros adornos; embalsamento, embelezamento, conservação ou restauração de cadáveres.");
            lista_servicos("250201","Translado intramunicipal de corpos e partes de corpos cadavéricos.");
            lista_servicos("250202","Cremação de corpos e partes de corpos cadavéricos.");
            lista_servicos("250301","Planos ou convênio funerários.");
            lista_servicos("250401","Manutenção e conservação de jazigos e cemitérios.");
            lista_servicos("250501","Cessão de uso de espaços em cemitérios para sepultamento.");

            lista_servicos("260101","Serviços de coleta, remessa ou entrega de correspondências, documentos, objetos, bens ou valores, inclusive pelos correios e suas agências franqueadas.");
            lista_servicos("260102","Serviços de courrier e congêneres.");

            lista_servicos("270101","Serviços de assistência social.");

            lista_servicos("280101","Serviços de avaliação de bens e serviços de qualquer natureza.");

            lista_servicos("290101","Serviços de biblioteconomia.");

            lista_servicos("300101","Serviços de biologia e biotecnologia.");
            lista_servicos("300102","Serviços de química.");

            // Group 31 has four technical-service entries in one subgroup, 310101 to 310104.
            lista_servicos("310101","Serviços técnicos em edificações e congêneres.");
            lista_servicos("310102","Serviços técnicos em eletrônica, eletrotécnica e congêneres.");
            lista_servicos("310103","Serviços técnicos em mecânica e congêneres.");
            lista_servicos("310104","Serviços técnicos em telecomunicações e congêneres.");

            lista_servicos("320101","Serviços de desenhos técnicos.");

            lista_servicos("330101","Serviços de desembaraço aduaneiro, comissários, despachantes e congêneres.");

            lista_servicos("340101","Serviços de investigações particulares, detetives e congêneres.");

            // Group 35 has three entries, 350101 to 350103, for reporting, press relations and
            // public relations.
            lista_servicos("350101","Serviços de reportagem e jornalismo.");
            lista_servicos("350102","Serviços de assessoria de imprensa.");
            lista_servicos("350103","Serviços de relações públicas.");

            lista_servicos("360101","Serviços de meteorologia.");

            lista_servicos("370101","Serviços de artistas, atletas, modelos e manequins.");

            lista_servicos("380101","Serviços de museologia.");

            lista_servicos("390101","Serviços de ourivesaria e lapidação (quando o material for fornecido pelo tomador do serviço).");

            // 400101 is the last code in the numbered run of groups 01 to 40.
            lista_servicos("400101","Obras de arte sob encomenda.");

            // 990101 stands outside that run and follows 400101 as the last call; per its own text
            // it covers services without ISSQN or ICMS. The jump from 40 to 99 means group numbers
            // are not a count of groups.
            lista_servicos("990101","Serviços sem a incidência de ISSQN e ICMS");

        }


    }// fim da classe
}
