/*
 * Builds and caches a two-column DataTable of world currencies, pairing a numeric currency code
 * with a Portuguese description. The constructor only defines the column schema. The first call to
 * criaTabela fills a string list with entries of the form "number - letters - description", splits
 * each entry and adds one row per entry. Later calls return the same filled table without
 * rebuilding it. The string list serves only as a staging area between the literal entries and the
 * table rows.
 */
using System;
using System.Data;

using System.Collections.Generic;


namespace Welralio.classes
{
    /// <summary>
    /// Each instance holds its own table, so two instances each build their own separate copy of
    /// the same rows.
    /// </summary>
    public class lista_moedas_mundo
    {
        /// <summary>
        /// Raw entries in "numeric - alphabetic - description" form, kept only until they are
        /// parsed into dtMoedas; nothing here reads it after the loop in criaTabela.
        /// </summary>
        private List<String> lista_moedas = new List<string>();
        /// <summary>
        /// The table that criaTabela hands out, created empty with the instance and filled lazily
        /// on the first criaTabela call.
        /// </summary>
        private DataTable dtMoedas = new System.Data.DataTable();


        /// <summary>
        /// Defines the schema up front, so a table read before criaTabela runs already has both
        /// columns and zero rows.
        /// </summary>
        public lista_moedas_mundo()
        {
            // The numeric code is stored as a string so leading zeros survive, e.g. "008" stays
            // "008" instead of becoming 8, and so non-numeric values such as "Nil" fit.
            dtMoedas.Columns.Add("codigo_moeda", typeof(string));
            dtMoedas.Columns.Add("descricao", typeof(string));
        }

        /// <summary>
        /// Returns the instance's own DataTable object, not a copy, so changes a caller makes to it
        /// show up in every later call on this instance.
        /// </summary>
        public DataTable criaTabela()
        {
            // Acts as the build-once guard: any row in the table means it was already filled, so
            // the literal list is not appended again and no duplicate rows are created.
            if (dtMoedas.Rows.Count > 0) return dtMoedas;
            // Every entry must contain at least two hyphens, because the parsing loop reads the
            // third split segment; an entry with fewer would throw IndexOutOfRangeException there.
            lista_moedas.Add("784 - AED - Dirham dos Emirados");
            lista_moedas.Add("971 - AFN - Afegane");
            lista_moedas.Add("008 - ALL - Lek");
            lista_moedas.Add("051 - AMD - Dram");
            lista_moedas.Add("532 - ANG - Florim");
            lista_moedas.Add("973 - AOA - Kwanza");
            lista_moedas.Add("032 - ARS - Peso Argentino");
            lista_moedas.Add("036 - AUD - Dólar australiano");
            lista_moedas.Add("533 - AWG - Florim de Aruba");
            lista_moedas.Add("944 - AZN - Manat do Azerbaijão");
            lista_moedas.Add("977 - BAM - Marco convertível");
            lista_moedas.Add("052 - BBD - Dólar de Barbados");
            lista_moedas.Add("050 - BDT - Taka");
            lista_moedas.Add("975 - BGN - Lev búlgaro");
            lista_moedas.Add("048 - BHD - Dinar do Bahrein");
            lista_moedas.Add("108 - BIF - Franco do Burundi");
            lista_moedas.Add("060 - BMD - Dólar bermudense");
            lista_moedas.Add("096 - BND - Dólar do Brunei");
            lista_moedas.Add("068 - BOB - Boliviano");
            lista_moedas.Add("984 - BOV - Boliviano Mvdol");
            lista_moedas.Add("986 - BRL - Real");
            lista_moedas.Add("044 - BSD - Dólar das Bahamas");
            lista_moedas.Add("064 - BTN - Ngultrum");
            lista_moedas.Add("072 - BWP - Pula");
            lista_moedas.Add("974 - BYR - Rublo bielorrusso");
            lista_moedas.Add("084 - BZD - Dólar do Belize");
            lista_moedas.Add("124 - CAD - Dólar canadense");
            lista_moedas.Add("976 - CDF - Franco congolês");
            lista_moedas.Add("947 - CHE - WIR euro\u00A0(moeda complementar)");
            lista_moedas.Add("756 - CHF - Franco suíço");
            lista_moedas.Add("948 - CHW - WIR franc\u00A0(moeda complementar)");
            lista_moedas.Add("990 - CLF - Unidade de Fomento\u00A0(código de fundos)");
            lista_moedas.Add("152 - CLP - Peso chileno");
            lista_moedas.Add("156 - CNY - Renminbi");
            lista_moedas.Add("170 - COP - Peso colombiano");
            lista_moedas.Add("970 - COU - Unidade de Valor Real");
            lista_moedas.Add("188 - CRC - Colon da Costa Rica");
            lista_moedas.Add("931 - CUC - Peso cubano convertível");
            lista_moedas.Add("192 - CUP - Peso cubano");
            lista_moedas.Add("132 - CVE - Escudo cabo verdiano");
            lista_moedas.Add("203 - CZK - Coroa checa");
            lista_moedas.Add("262 - DJF - Franco do Djibouti");
            lista_moedas.Add("208 - DKK - Coroa dinamarquesa");
            lista_moedas.Add("214 - DOP - Peso");
            lista_moedas.Add("012 - DZD - Dinar argelino");
            lista_moedas.Add("895 - ECS - Sucre\u00A0(O dólar americano USD é a moeda corrente no país)");
            lista_moedas.Add("818 - EGP - Libra egípcia");
            lista_moedas.Add("232 - ERN - Nakfa");
            lista_moedas.Add("230 - ETB - Birr etíope");
            lista_moedas.Add("978 - EUR - Euro");
            lista_moedas.Add("242 - FJD - Dólar das Fiji");
            lista_moedas.Add("238 - FKP - Libra das Malvinas");
            lista_moedas.Add("826 - GBP - Libra Esterlina");
            lista_moedas.Add("981 - GEL - Lari");
            lista_moedas.Add("936 - GHS - Cedi");
            lista_moedas.Add("292 - GIP - Libra de Gibraltar");
            lista_moedas.Add("270 - GMD - Dalasi");
            lista_moedas.Add("324 - GNF - Franco da Guiné");
            lista_moedas.Add("320 - GTQ - Quetzal guatemalteco");
            lista_moedas.Add("328 - GYD - Dólar da Guiana");
            lista_moedas.Add("344 - HKD - Dólar de Hong Kong");
            lista_moedas.Add("340 - HNL - Lempira");
            lista_moedas.Add("191 - HRK - Kuna croata");
            lista_moedas.Add("332 - HTG - Gourde");
            lista_moedas.Add("348 - HUF - Forint");
            lista_moedas.Add("360 - IDR - Rupia indonésia");
            lista_moedas.Add("376 - ILS - Shekel");
            lista_moedas.Add("356 - INR - Rupia indiana");
            lista_moedas.Add("368 - IQD - Dinar iraquiano");
            lista_moedas.Add("364 - IRR - Rial iraniano");
            lista_moedas.Add("352 - ISK - Coroa islandesa");
            lista_moedas.Add("388 - JMD - Dólar jamaicano");
            lista_moedas.Add("400 - JOD - Dinar jordano");
            lista_moedas.Add("392 - JPY - Iene");
            lista_moedas.Add("404 - KES - Xelim queniano");
            lista_moedas.Add("417 - KGS - Som");
            lista_moedas.Add("116 - KHR - Riel");
            lista_moedas.Add("174 - KMF - Franco comoriano");
            lista_moedas.Add("408 - KPW - Won norte coreano");
            lista_moedas.Add("410 - KRW - Won sul coreano");
            lista_moedas.Add("414 - KWD - Dinar do Kuwait");
            lista_moedas.Add("136 - KYD - Dólar das Ilhas Cayman");
            lista_moedas.Add("398 - KZT - Tenge");
            lista_moedas.Add("418 - LAK - Kip");
            lista_moedas.Add("422 - LBP - Libra libanesa");
            lista_moedas.Add("144 - LKR - Rupia do Sri Lanka");
            lista_moedas.Add("430 - LRD - Dólar liberiano");
            lista_moedas.Add("426 - LSL - Loti");
            lista_moedas.Add("440 - LTL - Litas");
            lista_moedas.Add("428 - LVL - Lats");
            lista_moedas.Add("434 - LYD - Dinar líbio");
            lista_moedas.Add("504 - MAD - Dirham marroquino");
            lista_moedas.Add("498 - MDL - Leu moldávio");
            lista_moedas.Add("969 - MGA - Ariary");
            lista_moedas.Add("807 - MKD - Denar");
            lista_moedas.Add("104 - MMK - Kyat");
            lista_moedas.Add("496 - MNT - Tugrik");
            lista_moedas.Add("446 - MOP - Pataca");
            lista_moedas.Add("478 - MRO - Ouguiya");
            lista_moedas.Add("480 - MUR - Rupia mauriciana");
            lista_moedas.Add("462 - MVR - Rufiyaa");
            lista_moedas.Add("454 - MWK - Kwacha");
            lista_moedas.Add("484 - MXN - Peso mexicano");
            lista_moedas.Add("979 - MXV - Unidade Mexicana de Investimento");
            lista_moedas.Add("458 - MYR - Ringgit");
            lista_moedas.Add("943 - MZN - Metical");
            lista_moedas.Add("516 - NAD - Dólar da Namíbia");
            lista_moedas.Add("566 - NGN - Naira");
            lista_moedas.Add("558 - NIO - Cordoba Oro");
            lista_moedas.Add("578 - NOK - Coroa norueguesa");
            lista_moedas.Add("524 - NPR - Rupia nepalesa");
            lista_moedas.Add("554 - NZD - Dólar da Nova Zelândia");
            lista_moedas.Add("512 - OMR - Rial Omani");
            lista_moedas.Add("590 - PAB - Balboa\u00A0(O dólar americano USD é a moeda corrente no país)");
            lista_moedas.Add("604 - PEN - Nuevo Sol");
            lista_moedas.Add("598 - PGK - Kina");
            lista_moedas.Add("608 - PHP - Peso filipino");
            lista_moedas.Add("586 - PKR - Rupia paquistanesa");
            lista_moedas.Add("985 - PLN - Zloty");
            lista_moedas.Add("600 - PYG - Guarani");
            lista_moedas.Add("634 - QAR - Rial do Qatar");
            lista_moedas.Add("946 - RON - Leu romeno");
            lista_moedas.Add("941 - RSD - Dinar Sérvio");
            lista_moedas.Add("643 - RUB - Rublo");
            lista_moedas.Add("646 - RWF - Franco do Ruanda");
            lista_moedas.Add("682 - SAR - Riyal");
            lista_moedas.Add("090 - SBD - Dólar das Ilhas Salomão");
            lista_moedas.Add("690 - SCR - Rupia das Seychelles");
            lista_moedas.Add("938 - SDG - Dinar sudanês");
            lista_moedas.Add("752 - SEK - Coroa Sueca");
            lista_moedas.Add("702 - SGD - Dólar de Singapura");
            lista_moedas.Add("654 - SHP - Libra de Santa Helena");
            lista_moedas.Add("694 - SLL - Leone");
            lista_moedas.Add("706 - SOS - Xelim somali");
            lista_moedas.Add("968 - SRD - Dólar do Suriname");
            lista_moedas.Add("930 - STN - Dobra");
            lista_moedas.Add("222 - SVC - Colon de El Salvador");
            lista_moedas.Add("760 - SYP - Libra da Síria");
            lista_moedas.Add("748 - SZL - Lilangeni");
            lista_moedas.Add("764 - THB - Baht");
            lista_moedas.Add("972 - TJS - Somoni");
            lista_moedas.Add("934 - TMT - Manat turcomano");
            lista_moedas.Add("788 - TND - Dinar tunisino");
            lista_moedas.Add("776 - TOP - Pa'anga");
            lista_moedas.Add("949 - TRY - Nova Lira turca");
            lista_moedas.Add("780 - TTD - Dólar de Trindade e Tobago");
            lista_moedas.Add("901 - TWD - Novo dólar de Taiwan");
            lista_moedas.Add("834 - TZS - Xelim da Tanzânia");
            lista_moedas.Add("980 - UAH - Grívnia");
            lista_moedas.Add("800 - UGX - Xelim ugandês");
            lista_moedas.Add("840 - USD - Dólar americano");
            // The escaped quotes become part of the stored description, giving Dólar americano
            // "next day" in the table.
            lista_moedas.Add("997 - USN - Dólar americano \"next day\"");
            lista_moedas.Add("998 - USS - Dólar americano \"same day\"");
            lista_moedas.Add("940 - UYI - Peso uruguaio em Unidades Indexadas");
            lista_moedas.Add("858 - UYU - Peso uruguaio");
            lista_moedas.Add("860 - UZS - Som uzbeque");
            lista_moedas.Add("928 - VES - bolívar soberano venezuelano");
            lista_moedas.Add("704 - VND - Dong");
            lista_moedas.Add("548 - VUV - Vatu");
            lista_moedas.Add("882 - WST - Tala");
            lista_moedas.Add("950 - XAF - Franco CFA central");
            lista_moedas.Add("961 - XAG - Prata");
            lista_moedas.Add("959 - XAU - Ouro");
            lista_moedas.Add("955 - XBA - European Composite Unit\u00A0(EURCO) (unidade de mercado de títulos)");
            lista_moedas.Add("956 - XBB - European Monetary Unit\u00A0(E.M.U.6) (unidade de mercado de títulos)");
            lista_moedas.Add("957 - XBC - European Unit of Account 9\u00A0(E.U.A.9) (unidade de mercado de títulos)");
            lista_moedas.Add("958 - XBD - European Unit of Account 17\u00A0(E.U.A.17) (unidade de mercado de títulos)");
            lista_moedas.Add("951 - XCD - Dólar das Caraíbas Orientais");
            lista_moedas.Add("960 - XDR - Special Drawing Rights");
            // This entry has no numeric code, so its row gets the literal text "Nil" in
            // codigo_moeda, and anyone parsing that column as a number must handle it.
            lista_moedas.Add("Nil - XFU - UIC franc\u00A0(moeda de liquidação especial)");
            lista_moedas.Add("952 - XOF - Franco CFA ocidental");
            lista_moedas.Add("964 - XPD - Paládio");
            lista_moedas.Add("953 - XPF - Franco CFP");
            lista_moedas.Add("962 - XPT - Platina");
            lista_moedas.Add("963 - XTS - Reservado para efeitos de teste");
            lista_moedas.Add("999 - XXX - Sem moeda");
            lista_moedas.Add("886 - YER - Rial iemenita");
            lista_moedas.Add("710 - ZAR - Rand");
            lista_moedas.Add("894 - ZMW - Kwacha");
            lista_moedas.Add("932 - ZWL - Dólar zimbabuano");

            // Runs once per filled table, turning each staged string into one row in list order,
            // so the table keeps the alphabetical order of the alphabetic codes even though that
            // code itself is dropped.
            for (int i = 0; i < lista_moedas.Count; i++)
            {
                // Splits on every hyphen, not just the first two, so segment 2 holds only the text
                // between the second hyphen and any further one; the current descriptions contain
                // no extra hyphen.
                String[] moedas = lista_moedas[i].Split('-');
                DataRow row = dtMoedas.NewRow();
                // Segment 0 is the numeric code with its trailing space; for "986 - BRL - Real"
                // the split gives "986 ", " BRL ", " Real" and Trim yields "986".
                row["codigo_moeda"] = moedas[0].Trim();
                // Only the description is kept and the alphabetic code in segment 1 is discarded,
                // so rows are told apart by the numeric code alone; both "454 - MWK - Kwacha" and
                // "894 - ZMW - Kwacha" end up with the description "Kwacha".
                row["descricao"] = moedas[2].Trim();
                // No primary key or uniqueness constraint is defined, so the table itself would
                // accept two rows with the same code if the list held them.
                dtMoedas.Rows.Add(row);
            }

            // The first call returns the freshly filled table and every later call returns the
            // same object through the early return, so callers binding to it share one data
            // source.
            return dtMoedas;
        }
    }
}
