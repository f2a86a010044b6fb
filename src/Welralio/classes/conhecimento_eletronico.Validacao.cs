/*
 * Checks a conhecimento for errors and produces the pieces used to issue it. It checks the XML
 * against a schema and checks the form fields, signs the XML with a stored certificate, builds the
 * 44-digit access key and its barcode text, and picks a QR code address by state. Both checking
 * paths write their rows into the shared dtErros table on nota.Cp_01_00.cp_01_00, and Validacao
 * reports success only when that table is empty. The access key from gerar_chave_acesso is the
 * input that monta_codigo_barras expects, since that method reads exactly 44 digits.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Data.OleDb;
using System.Web;
using nota.Properties;
using Npgsql;
using Welralio.Properties;
using MessagingToolkit.QRCode.Codec;
using MessagingToolkit.QRCode.Codec.Data;

namespace Welralio.classes
{
    public partial class conhecimento_eletronico
    {
        /// <summary>
        /// Checks the XML file against the schema under the cte target namespace. If either path
        /// does not exist, nothing is checked and Retorno keeps its previous value.
        /// </summary>
        private void ValidarXML(string cRotaArqXML, string cRotaArqSchema)
        {
            bool FileXML = File.Exists(cRotaArqXML);
            bool FileXSD = File.Exists(cRotaArqSchema);
            string vTargetNameSpace = "http://www.portalfiscal.inf.br/cte";

            if (FileXML && FileXSD)
            {
                XmlSchemaSet oSchemas = new XmlSchemaSet();
                oSchemas.Add(vTargetNameSpace, cRotaArqSchema);

                XmlReaderSettings oSetting = new XmlReaderSettings();
                oSetting.Schemas = oSchemas;
                oSetting.ValidationType = ValidationType.Schema;
                // With a handler attached, schema violations are passed to the handler instead of
                // being thrown, so reading goes on past the first error and collects all of them.
                oSetting.ValidationEventHandler += new ValidationEventHandler(reader_ValidationEventHandler);

                using (XmlReader reader = XmlReader.Create(cRotaArqXML, oSetting))
                {
                    // The empty loop is what drives validation: each Read checks the next node,
                    // and the handler fires as problems are met.
                    while (reader.Read()) { }
                }

                // This is set whenever both files existed, whether or not errors were found; the
                // errors themselves are only visible in dtErros.
                Retorno = 0;
            }
        }

        /// <summary>
        /// Turns each schema validation event into a row of dtErros, keeping the reported line and
        /// position. Severity is not checked, so warnings are stored the same way as errors. The
        /// conhecimento column is left unset, unlike rows from InserirErro.
        /// </summary>
        private void reader_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            DataRow dr = nota.Cp_01_00.cp_01_00.dtErros.NewRow();
            dr["linha"] = e.Exception.LineNumber;
            dr["coluna"] = e.Exception.LinePosition;
            // Removes the namespace text and some fixed phrases from the message, which shortens
            // it for display. Text that does not match these phrases passes through unchanged.
            dr["descricao"] = e.Exception.Message.Replace("http://www.portalfiscal.inf.br/cte:", "").Replace("'http://www.portalfiscal.inf.br/cte'", "").Replace("no espaço para nome", "").Replace("Lista de possíveis elementos esperados", "Esperado").Trim();
            nota.Cp_01_00.cp_01_00.dtErros.Rows.Add(dr);
        }

        /// <summary>
        /// Maps a state code to the QR code query address for that state. The match is exact and
        /// case-sensitive, and any code not listed returns an empty string.
        /// </summary>
        public string QrCodeEstado(string uf, string ambiente)
        {
            string qrcode = "";

            switch (uf)
            {
                case "MG":
                    qrcode = "https://cte.fazenda.mg.gov.br/portalcte/sistema/qrcode.xhtml";
                    break;
                case "MS":
                    qrcode = "http://www.dfe.ms.gov.br/cte/qrcode";
                    break;
                case "MT":
                    qrcode = "https://www.sefaz.mt.gov.br/cte/qrcode";
                    break;
                case "PR":
                    qrcode = "http://www.fazenda.pr.gov.br/cte/qrcode";
                    break;
                case "AP":
                case "PE":
                case "RR":
                case "SP":

                    // Only these four states depend on the environment. A value of "1" selects the
                    // production address, and any other value, including null, selects the
                    // homologation address.
                    if (ambiente == "1")

                    {

                        qrcode = "https://nfe.fazenda.sp.gov.br/CTeConsulta/qrCode";

                    }

                    else

                    {

                        qrcode = "https://homologacao.nfe.fazenda.sp.gov.br/CTeConsulta/qrCode";

                    }
                    break;
                case "AC":
                case "AL":
                case "AM":
                case "BA":
                case "CE":
                case "DF":
                case "ES":
                case "GO":
                case "MA":
                case "PA":
                case "PB":
                case "PI":
                case "RJ":
                case "RN":
                case "RO":
                case "SC":
                case "SE":
                case "TO":
                case "RS":
                    // All remaining listed states share this single address, whatever the
                    // environment.
                    qrcode = "https://dfe-portal.svrs.rs.gov.br/cte/qrCode";
                    break;
            }

            return qrcode;
        }

        /// <summary>
        /// Formats a numeric string with a fixed number of decimals and a dot as the decimal
        /// separator. Null or empty input is treated as zero, so Formata(null, 2) gives "0.00".
        /// </summary>
        private string Formata(string valor, int casas)
        {
            if (string.IsNullOrEmpty(valor))
                valor = "0";

            // The "n" format follows the current culture. Under a culture that groups with "." and
            // uses "," for decimals, "1234,5" with 2 places becomes "1.234,50", then "1234,50",
            // then "1234.50". Under other cultures the two Replace calls give different results.
            return Convert.ToDouble(valor).ToString("n" + casas).Replace(".", "").Replace(",", ".");
        }

        /// <summary>
        /// Signs the given XML file at the named tag and stores the signed text in
        /// vXMLStringAssinado. Failures are reported only through message boxes, and the method
        /// returns nothing.
        /// </summary>
        private void assinar_xml(string arquivo, string tagAssinar)
        {
            try
            {
                // Looks in the current user's personal store for a certificate whose subject
                // distinguished name equals the certificado_nfe setting. If nothing matches,
                // nf_e.oCertificado keeps whatever certificate it already held.
                X509Store store = new X509Store("My", StoreLocation.CurrentUser);
                store.Open(OpenFlags.OpenExistingOnly);
                X509Certificate2Collection collection = (X509Certificate2Collection)store.Certificates;
                X509Certificate2Collection collection1 = collection.Find(X509FindType.FindBySubjectDistinguishedName, Welralio.Properties.Settings.Default.certificado_nfe, false);
                if (collection1.Count == 0)
                {
                }
                else
                {
                    nf_e.oCertificado = collection1[0];
                }

                // The signed text is copied before vResultado is checked, so after a failed
                // signing vXMLStringAssinado still holds whatever nf_e left in it.
                nf_e.Assinar(arquivo, tagAssinar, nf_e.oCertificado);
                vXMLStringAssinado = nf_e.vXMLStringAssinado;

                if (nf_e.vResultado == 0)
                {
                    vXMLStringAssinado = nf_e.vXMLStringAssinado;
                }
                else
                {
                    MessageBox.Show(nf_e.vResultadoString, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the store or from signing ends here. The user is shown the
                // exception message along with advice to reconnect the certificate.
                MessageBox.Show("Problemas ao assinar XML !!!" + "\n" + "Retire seu certificado do computador e conecte novamente!!!" + "\n\n" + ex.Message, "ERRO !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the 44-character access key: 43 digits made from the inputs followed by one check
        /// digit. The result is "" if the check digit step fails.
        /// </summary>
        public string gerar_chave_acesso(DateTime data_emissao, string serie, int cte, int tipo_emissao, string uf)
        {
            StringBuilder chave = new StringBuilder();
            DataTable MyDataTable = new DataTable();
            // The 8-digit random code comes from a cryptographic generator. The modulo keeps it
            // between 0 and 99999998, and padding makes, for example, 1234 become "00001234".
            byte[] bytes_aleatorios = new byte[4];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
                rng.GetBytes(bytes_aleatorios);
            string codigo_num = (BitConverter.ToUInt32(bytes_aleatorios, 0) % 99999999).ToString().PadLeft(8, '0');

            // Only the first two digits of the code returned by codigo_municipio are used. For a
            // state not in that switch the code is 0, and "0" is too short for Substring(0, 2).
            // Because this line is outside the try, that exception reaches the caller.
            chave.Append(codigo_municipio(uf).ToString().Substring(0, 2));
            // The two-digit year and two-digit month, so a date in March 2024 adds "2403".
            chave.Append(data_emissao.ToString("yy") + data_emissao.Month.ToString("00"));
            chave.Append(Welralio.Properties.Settings.Default.SettingCnpj.PadLeft(14, '0'));
            // The model depends on the form's combo box: index 0 gives "57" and any other index
            // gives "67".
            chave.Append(nota.Cp_01_00.cp_01_00.cbModeloCTe.SelectedIndex == 0 ? "57" : "67");
            chave.Append(serie.ToString().PadLeft(3, '0'));
            chave.Append(cte.ToString().PadLeft(9, '0'));
            chave.Append(tipo_emissao.ToString());
            // The parts are meant to total 43 characters: 2 + 4 + 14 + 2 + 3 + 9 + 1 + 8. A longer
            // series, number or CNPJ shifts the positions, and the check digit is then computed
            // over the first 43 characters only.
            chave.Append(codigo_num.ToString().PadLeft(8, '0'));
            int[] peso;
            int digito, soma;
            int soma_dig = 0;
            // The weights run 2 to 9 and repeat from the right end, so the last of the 43 digits
            // gets weight 2 and the first gets weight 4.
            peso = new int[] { 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };

            try
            {
                // Each of the first 43 characters must be a digit. A non-digit makes
                // Convert.ToInt32 throw, and the catch then returns "".
                for (int i = 0; i <= 42; i++)
                    soma_dig += Convert.ToInt32(chave.ToString().Substring(i, 1)) * peso[i];

                soma = soma_dig % 11;
                // A remainder of 0 or 1 gives check digit 0, and any other remainder r gives 11 -
                // r. For example, a weighted sum of 105 leaves 6 and gives digit 5, while a sum of
                // 100 leaves 1 and gives 0.
                if (soma == 0 || soma == 1)
                    digito = 0;
                else
                    digito = 11 - soma;

                chave.Append(digito.ToString());
                return chave.ToString();
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return "";
            }
        }

        /// <summary>
        /// Returns a fixed seven-digit code for each listed state abbreviation. Anything else,
        /// including null, returns 0.
        /// </summary>
        private int codigo_municipio(string uf_)
        {
            int codigo = 0;

            switch (uf_)
            {
                case "AC":
                    codigo = 1200401;
                    break;
                case "AL":
                    codigo = 2704302;
                    break;
                case "AP":
                    codigo = 1600303;
                    break;
                case "AM":
                    codigo = 1302603;
                    break;
                case "BA":
                    codigo = 2927408;
                    break;
                case "CE":
                    codigo = 2304400;
                    break;
                case "DF":
                    codigo = 5300108;
                    break;
                case "GO":
                    codigo = 5208707;
                    break;
                case "ES":
                    codigo = 3205309;
                    break;
                case "MA":
                    codigo = 2111300;
                    break;
                case "MT":
                    codigo = 5103403;
                    break;
                case "MS":
                    codigo = 5002704;
                    break;
                case "MG":
                    codigo = 3106200;
                    break;
                case "PA":
                    codigo = 1501402;
                    break;
                case "PB":
                    codigo = 2507507;
                    break;
                case "PR":
                    codigo = 4106902;
                    break;
                case "PE":
                    codigo = 2611606;
                    break;
                case "PI":
                    codigo = 2211001;
                    break;
                case "RJ":
                    codigo = 3304557;
                    break;
                case "RN":
                    codigo = 2408102;
                    break;
                case "RS":
                    codigo = 4314902;
                    break;
                case "RO":
                    codigo = 1100205;
                    break;
                case "RR":
                    codigo = 1400100;
                    break;
                case "SC":
                    codigo = 4205407;
                    break;
                case "SP":
                    codigo = 3550308;
                    break;
                case "SE":
                    codigo = 2800308;
                    break;
                case "TO":
                    codigo = 1721000;
                    break;
                default:
                    break;
            }

            return codigo;
        }

        /// <summary>
        /// Turns a key of at least 44 digits into barcode text by reading 22 two-digit pairs. Each
        /// pair becomes one character, followed by a check character, all wrapped in fixed opening
        /// and closing characters.
        /// </summary>
        public string monta_codigo_barras(string chave)
        {
            string codigo_barras = string.Empty;
            string digito_barras = string.Empty;
            int digito_ = 0;
            int p = 0;
            int i_ = 0;

            // i_ is the 1-based position of the pair and p is its character offset. Pair k adds
            // its value times k to the running sum, so "35" then "24" add 35*1 + 24*2 = 83.
            for (int i = 0; i < 22; i++)
            {
                i_ = i_ + 1;
                digito_ = digito_ + (Convert.ToInt32(chave.Substring(p, 2)) * (i_));

                // A "00" pair is written as a space here, while Convert_ascii would have turned 0
                // into char 128. The pair still adds 0 to the sum.
                if (chave.ToString().Substring(p, 2) == "00")
                    codigo_barras = codigo_barras + " ";
                else
                    codigo_barras = codigo_barras + Convert_ascii(Convert.ToInt32(chave.Substring(p, 2)));

                p = p + 2;
            }

            // The check value is (sum + 105) mod 103. With the 83 from the two-pair example, (83 +
            // 105) % 103 = 85, which Convert_ascii turns into char 117.
            digito_ = digito_ + 105;
            int digito__ = digito_ % 103;
            digito_barras = Convert_ascii(digito__);
            codigo_barras = "Í" + codigo_barras + digito_barras + "Î";
            return codigo_barras;
        }

        /// <summary>
        /// Shifts a pair value to its barcode font character. Values 1 to 94 add 32 (35 becomes
        /// 'C'), values of 95 or more add 100 (95 becomes char 195), and 0 becomes char 128.
        /// Negative values stay unchanged.
        /// </summary>
        private string Convert_ascii(int valor_)
        {
            if (valor_ < 95 && valor_ > 0)
                valor_ = valor_ + 32;
            else if (valor_ > 94)
                valor_ = valor_ + 100;
            else if (valor_ == 0)
                valor_ = 128;

            return ((char)valor_).ToString();
        }

        /// <summary>
        /// Adds one dtErros row for each rule a conhecimento breaks, then returns true only if
        /// dtErros has no rows at all. Rows already in the table, such as schema errors, also make
        /// it return false. Any exception, for example from a null string property or a DBNull
        /// value, is shown and yields false.
        /// </summary>
        public bool Validacao(Conhecimento cte)
        {
            try
            {
                if (cte.DtNotas.Rows.Count == 0)
                    InserirErro(cte.Numero, "Informe as notas!");

                for (int i = 0; i < cte.DtNotas.Rows.Count; i++)
                {
                    // The checks depend on tipodoc: "0" needs a note number and a 44-character
                    // key, "1" needs model, series, number, value and CFOP, and "2" needs only a
                    // document number. Other values are not checked.
                    if (cte.DtNotas.Rows[i]["tipodoc"].ToString() == "0")
                    {
                        if (string.IsNullOrEmpty(cte.DtNotas.Rows[i]["nota"].ToString()))
                            InserirErro(cte.Numero, "Erro em Notas e Documentos, verifique o número da nota eletrônica!");

                        if (string.IsNullOrEmpty(cte.DtNotas.Rows[i]["chave_acesso"].ToString()))
                            InserirErro(cte.Numero, "Inserir a chave de acesso!");

                        // An empty key fails both this check and the one above, so it produces two
                        // error rows.
                        if (!(cte.DtNotas.Rows[i]["chave_acesso"].ToString().Length == 44))
                            InserirErro(cte.Numero, "Chave de acesso da nota " + cte.DtNotas.Rows[i]["nota"].ToString() + " inválida! Ela deve ter 44 caracteres!");
                    }
                    else if (cte.DtNotas.Rows[i]["tipodoc"].ToString() == "1")
                    {
                        if (string.IsNullOrEmpty(cte.DtNotas.Rows[i]["mod"].ToString()))
                            InserirErro(cte.Numero, "Insira o modelo, deve ser 01 - NF Modelo 01/1A e Avulsa ou 04 - NF de Produtor");

                        if (cte.DtNotas.Rows[i]["mod"].ToString() != "01" && cte.DtNotas.Rows[i]["mod"].ToString() != "04")
                            InserirErro(cte.Numero, "O modelo da nota está incorreto, deve ser 01 - NF Modelo 01/1A e Avulsa ou 04 - NF de Produtor");

                        if (string.IsNullOrEmpty(cte.DtNotas.Rows[i]["serie"].ToString()))
                            InserirErro(cte.Numero, "Insira a série!");

                        if (string.IsNullOrEmpty(cte.DtNotas.Rows[i]["nDoc"].ToString()))
                            InserirErro(cte.Numero, "Insira o número da nota!");

                        // A DBNull in vNF makes Convert.ToDecimal throw, which ends all checking
                        // in the outer catch.
                        if (Convert.ToDecimal(cte.DtNotas.Rows[i]["vNF"]) <= 0)
                            InserirErro(cte.Numero, "O valor da nota deve ser > 0!");

                        if (string.IsNullOrEmpty(cte.DtNotas.Rows[i]["nCFOP"].ToString()))
                            InserirErro(cte.Numero, "Insira o número da CFOP!");

                        // The PIN is optional. When present, only a minimum length of 2 is
                        // enforced, even though the message also mentions a maximum of 9.
                        if (!string.IsNullOrEmpty(cte.DtNotas.Rows[i]["PIN"].ToString()))
                        {
                            if (cte.DtNotas.Rows[i]["PIN"].ToString().Length < 2)
                                InserirErro(cte.Numero, "O PIN deve ter de 2 a 9 caracteres!");
                        }
                    }
                    else if (cte.DtNotas.Rows[i]["tipodoc"].ToString() == "2")
                    {
                        if (string.IsNullOrEmpty(cte.DtNotas.Rows[i]["nDoc"].ToString()))
                            InserirErro(cte.Numero, "Insira o número da documento!");
                    }
                }

                if (cte.DtImpostos.Rows.Count == 0)
                    InserirErro(cte.Numero, "Informe os impostos!");

                // The model is read from the first two characters of the combo box text. For "57"
                // any type above 4 is rejected; for any other model any type below 6 is rejected.
                string teste = nota.Cp_01_00.cp_01_00.cbModeloCTe.Text.Substring(0, 2);
                if (teste == "57")
                {
                    if (Convert.ToInt32(cte.Tipo_servico) > 4)
                    {
                        InserirErro(cte.Numero, "Tipo de serviço inválido! Deve ser entre 1 e 4");
                    }
                }
                else
                {
                    if (Convert.ToInt32(cte.Tipo_servico) < 6)
                    {
                        InserirErro(cte.Numero, "Tipo de serviço inválido! Deve ser entre 6 e 8");
                    }
                }

                // Only purposes 0 to 3 have checks. 0 and 3 require cargo, CFOP, cargo value and
                // main product, while 1 and 2 require the key of the referenced document. Other
                // values add no errors.
                switch (Convert.ToInt16(cte.Finalidade_emissao))
                {
                    case 0: //Normal
                        if (cte.DtQtdCarga.Rows.Count == 0)
                            InserirErro(cte.Numero, "Infore as cargas!");

                        if (string.IsNullOrEmpty(cte.Cfo))
                            InserirErro(cte.Numero, "Digite uma CFOP!");

                        if (string.IsNullOrEmpty(cte.Valor_carga.ToString()))
                            InserirErro(cte.Numero, "Informe o valor da carga!");

                        if (string.IsNullOrEmpty(cte.Produto_predominante.Trim()))
                            InserirErro(cte.Numero, "Informe o o produto predominante!");

                        break;
                    case 1: //Complemento
                        //O CAMPO CHAVE É OBRIGATÓRIO
                        if (string.IsNullOrEmpty(cte.CteComplemento.Chave_acesso.Trim()))
                            InserirErro(cte.Numero, "Informar a chave de acesso do CTe a ser complementado, você também pode digitar o número do conhecimento a complementar que o sistema irá buscar a chave.");
                        break;
                    case 2: //ANULACAO
                        //O CAMPO CHAVE É OBRIGATÓRIO
                        if (string.IsNullOrEmpty(cte.CteAnulacao.Chave_acesso.Trim()))
                            InserirErro(cte.Numero, "Informar a chave de acesso do CTe a ser anulado, você também pode digitar o número do conhecimento a complementar que o sistema irá buscar a chave.");
                        break;
                    case 3: //SUBSTITUTO
                        //DEVE TER PELO MENOS 1 CARGA
                        if (cte.DtQtdCarga.Rows.Count == 0)
                            InserirErro(cte.Numero, "Infore as cargas!");

                        if (string.IsNullOrEmpty(cte.Cfo))
                            InserirErro(cte.Numero, "Digite uma CFOP!");

                        if (string.IsNullOrEmpty(cte.Valor_carga.ToString().Trim()))
                            InserirErro(cte.Numero, "Informe o valor da carga!");

                        if (string.IsNullOrEmpty(cte.Produto_predominante.Trim()))
                            InserirErro(cte.Numero, "Informe o o produto predominante!");

                        break;
                }

                // The modal code selects which transport data must be present. Any code other than
                // "01" to "05" falls to default and is not checked.
                switch (cte.Modal)
                {
                    case "01" : //RODOVIÁRIO
                        if (string.IsNullOrEmpty(cte.ModalRodoviario.RNTRC))
                        {
                            InserirErro(cte.Numero, "RNTRC(Registro Nacional de Transportadores Rodoviários de Carga)");
                        }
                        // This runs even after the empty check above, so an empty RNTRC adds two
                        // rows. A null RNTRC throws here and is handled by the outer catch.
                        if (!(cte.ModalRodoviario.RNTRC.Length == 8))
                        {
                            InserirErro(cte.Numero, "O RNTRC deve ter 8 caracteres");
                        }
                        if (cte.DtSeguros.Rows.Count == 0)
                            InserirErro(cte.Numero, "Informe os seguros! Dados obrigatórios apenas no Rodoviário, depois da lei 11.442/07. Para os demais modais de transporte esta informação é opcional.");
                        // CIOT is optional, but when given it must be exactly 12 characters.
                        if (cte.ModalRodoviario.CIOT.Length > 0)
                        {
                            if (!(cte.ModalRodoviario.CIOT.Length == 12))
                            {
                                InserirErro(cte.Numero, "Quando informado o CIOT deve ter 12 caracteres");
                            }
                        }
                        break;
                    case "02": //AÉREO
                        if (string.IsNullOrEmpty(cte.ModalAereo.Minuta))
                            InserirErro(cte.Numero, "Insira o número da minuta!");

                        // As with RNTRC, an empty minuta adds both the missing-value row and the
                        // length row.
                        if (!(cte.ModalAereo.Minuta.Length == 9))
                        {
                            InserirErro(cte.Numero, "A minuta deve ter 9 caracteres");
                        }
                        break;
                    case "03" : //AQUAVIÁRIO
                        if (string.IsNullOrEmpty(cte.ModalAquaviario.Nro_controle.Trim()))
                            InserirErro(cte.Numero, "Insira o número de controle do navio!");

                        if (string.IsNullOrEmpty(cte.ModalAquaviario.IdNavio.Trim()))
                            InserirErro(cte.Numero, "Insira uma identificação para o navio!");

                        if (string.IsNullOrEmpty(cte.ModalAquaviario.Irin.Trim()))
                            InserirErro(cte.Numero, "Insira o irin do navio!");
                        break;
                    case "04" : //FERROVIÁRIO
                        if (cte.ModalFerroviario.DtVagao.Rows.Count == 0)
                            InserirErro(cte.Numero, "Insira os dados sobre o vagão!");
                        break;
                    case "05" : //DUTOVIÁRIO
                        // Adds a row when the end date comes before the start date.
                        if (cte.ModalDutoviario.DtFim < cte.ModalDutoviario.DtInicio)
                            InserirErro(cte.Numero, "A data fim é maior que a data de início. Favor verificar!");

                        break;
                    default: //MULTIMODAL
                        break;
                }

                if (string.IsNullOrEmpty(cte.Cidade_emissao.Trim()))
                    InserirErro(cte.Numero, "Informar cidade de Emissão");

                if (string.IsNullOrEmpty(cte.Cod_cidade_emissao.ToString()))
                    InserirErro(cte.Numero, "A cidade de emissão " + cte.Cidade_emissao + " não possui código de municipio, favor informar a Welnozo para o acerto.");

                if (string.IsNullOrEmpty(cte.Cidade_inicio.Trim()))
                    InserirErro(cte.Numero, "Informar cidade de Início");

                if (string.IsNullOrEmpty(cte.Cod_cidade_inicio))
                    InserirErro(cte.Numero, "A cidade de início " + cte.Cidade_inicio + " não possui código de municipio, favor informar a Welnozo para o acerto.");

                if (string.IsNullOrEmpty(cte.Cidade_fim.Trim()))
                    InserirErro(cte.Numero, "Informar cidade de término");

                if (string.IsNullOrEmpty(cte.Cod_cidade_fim))
                    InserirErro(cte.Numero, "Esta cidade de término " + cte.Cidade_fim + " não possui código de municipio, favor informar a Welnozo para o acerto.");

                // The result depends on the whole shared table, not only on rows added in this
                // call.
                if (nota.Cp_01_00.cp_01_00.dtErros.Rows.Count == 0)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Adds a field-check error row for the given conhecimento number. Line and column are set
        /// to 0, because these rows do not come from a position in the XML.
        /// </summary>
        private void InserirErro(int nconhecimento, string mensagem)
        {
            DataRow dr = nota.Cp_01_00.cp_01_00.dtErros.NewRow();
            dr["linha"] = 0;
            dr["coluna"] = 0;
            dr["descricao"] = mensagem;
            dr["conhecimento"] = nconhecimento;
            nota.Cp_01_00.cp_01_00.dtErros.Rows.Add(dr);
        }
    }
}
