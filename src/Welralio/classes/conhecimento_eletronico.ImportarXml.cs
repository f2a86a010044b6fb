/*
 * Reads a CT-e XML file from disk into a DadosCTe object, and separately turns text into a QR code
 * image returned as bytes. ImportarXML walks each CTe element in a fixed sequence: identification,
 * the five parties and their addresses, ICMS, totals, cargo quantities, modal, referenced
 * documents, then empty schemas for the insurance, vehicle and driver tables. Optional sections
 * sit inside their own empty catch blocks, so a missing tag there only leaves fields unset. A
 * missing required tag escapes to the outer catch, which shows a message box and clears
 * importou_sucesso. Decimal points in numeric texts are turned into commas before the values are
 * stored.
 */
using MessagingToolkit.QRCode.Codec;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Security.AccessControl;
using System.Web.Services;
using System.Windows.Forms;
using System.Xml;

namespace Welralio.classes
{
    public partial class conhecimento_eletronico
    {
        #region ImportarXML

        /// <summary>
        /// Always returns the DadosCTe, even when the import fails, so callers must check
        /// importou_sucesso: a failure midway still returns whatever fields were filled before it.
        /// The flag only becomes true after the loop over every CTe element ends without an
        /// exception escaping. With no CTe element in the file the loop body never runs and the
        /// call reports success with an empty result. Tags are found with GetElementsByTagName,
        /// which matches descendants at any depth; an index past the end yields null, so
        /// [0].InnerText throws NullReferenceException, and every try/catch below relies on that to
        /// detect missing tags.
        /// </summary>
        public DadosCTe ImportarXML(string enderecoArq)
        {
            #region pego os dadso da nfe
            // One result object is shared by every CTe element in the file, so later elements
            // overwrite scalar fields written by earlier ones.
            var dados = new DadosCTe();
            // Starts false so that any exit through the outer catch reports failure.
            dados.importou_sucesso = false;
            // Party document numbers are kept outside the loop. Each one is copied into its
            // party's cnpj field, and keeps its previous value when the party element's first
            // child is neither CNPJ nor CPF.
            string cpfcnpjem = "";
            string cpfcnpjde = "";
            string cpfcnpjex = "";
            string cpfcnpjre = "";
            string cpfcnpjto = "";
            String nNFFinal = "";
            #endregion
            // Everything from loading to the end of the loop runs inside this try, so any uncaught
            // lookup failure below abandons the rest of the file.
            try
            {
                XmlDocument xml = new XmlDocument();
                // With the resolver set to null, Load does not fetch external DTDs or entities
                // referenced by the file.
                xml.XmlResolver = null;
                // Load throws on a missing file or malformed XML; the outer catch turns that into
                // a message box and a failed result.
                xml.Load(enderecoArq);

                // The search is by name at any depth, so CTe is found whether it is the root or
                // nested inside another element.
                XmlNodeList listaCTe = xml.GetElementsByTagName("CTe");
                XmlNodeList listaCTeProt = xml.GetElementsByTagName("protCTe");
                // Declared outside the loop, so when a later CTe element has neither toma3 nor
                // toma4, the code from the previous element is reused.
                string tomador = "";
                string modal;

                // Collects the emitter and receiver document numbers wrapped in single quotes,
                // e.g. a CNPJ text becomes that same text between two apostrophes. Only the
                // emitter and recebedor blocks add to it, so emitter entries come before receiver
                // entries for each CTe element.
                List<string> cpfcnpj = new List<string>();
                // Each CTe element overwrites the scalar fields of dados, while rows for cargo and
                // documents accumulate in the same tables across elements.
                foreach (XmlNode noCTe in listaCTe)
                {
                    #region dados ide
                    // The cast succeeds because GetElementsByTagName returns only element nodes.
                    XmlElement element = (XmlElement)noCTe;
                    // Takes the Id attribute of the first infCte and removes every occurrence of
                    // the text CTe, so an Id made of CTe followed by 44 digits leaves just the
                    // digits. A missing infCte or Id attribute throws and fails the whole import.
                    dados.chave_acesso = element.GetElementsByTagName("infCte")[0].Attributes["Id"].InnerText.Replace("CTe", "");

                    XmlNodeList conteudoide = element.GetElementsByTagName("ide");
                    // Tags read in this loop are required: a missing nCT, serie, tpCTe, tpServ,
                    // xMunIni, xMunFim, dhEmi, CFOP or natOp is not caught locally and aborts the
                    // import.
                    foreach (XmlNode node in conteudoide)
                    {
                        XmlElement values = (XmlElement)node;
                        dados.numero_cte = values.GetElementsByTagName("nCT")[0].InnerText;
                        dados.serie = values.GetElementsByTagName("serie")[0].InnerText;
                        // A code outside 0 to 3 matches no case and leaves finalidade at whatever
                        // it held before.
                        switch (values.GetElementsByTagName("tpCTe")[0].InnerText)
                        {
                            case "0":
                                dados.finalidade = "0 - CT-e Normal"; break;
                            case "1":
                                dados.finalidade = "1 - CT-e de Complemento de Valores"; break;
                            case "2":
                                dados.finalidade = "2 - CT-e de Anulação"; break;
                            case "3":
                                dados.finalidade = "3 - CT-e Substituto"; break;
                        }

                        // As with tpCTe, an unlisted code leaves tipo_servico unchanged.
                        switch (values.GetElementsByTagName("tpServ")[0].InnerText)
                        {
                            case "0":
                                dados.tipo_servico = "0 - Normal"; break;
                            case "1":
                                dados.tipo_servico = "1 - Subcontratação"; break;
                            case "2":
                                dados.tipo_servico = "2 - Redespacho"; break;
                            case "3":
                                dados.tipo_servico = "3 - Redespacho Intermediário"; break;
                        }

                        // The two lookups run in this order so that toma4 overrides toma3 when
                        // both exist. toma4 reads its child element named toma through the element
                        // indexer. Each failed lookup is swallowed and leaves tomador as it was.
                        try { tomador = values.GetElementsByTagName("toma3")[0].InnerText; } catch { }
                        try { tomador = values.GetElementsByTagName("toma4")[0]["toma"].InnerText; } catch { }
                        // Codes 0 to 4 map to a party label; any other text, including the empty
                        // initial value, leaves dados.tomador unset.
                        switch (tomador)
                        {
                            case "0":
                                dados.tomador = "Remetente"; break;
                            case "1":
                                dados.tomador = "Expedidor"; break;
                            case "2":
                                dados.tomador = "Recebedor"; break;
                            case "3":
                                dados.tomador = "Destinatário"; break;
                            case "4":
                                dados.tomador = "Outro"; break;

                        }

                        // Only the city names of the start and end of the service are kept; no
                        // state or city code is read here.
                        dados.cidade_inicio = values.GetElementsByTagName("xMunIni")[0].InnerText;
                        dados.cidade_fim = values.GetElementsByTagName("xMunFim")[0].InnerText;

                        // Convert.ToDateTime parses the dhEmi text. When the text carries a UTC
                        // offset, the parse converts it to the machine's local time. The custom
                        // format then writes the day first, with the slash replaced by the current
                        // culture's date separator. Unparseable text throws and fails the import.
                        dados.data_emissao = Convert.ToDateTime(values.GetElementsByTagName("dhEmi")[0].InnerText).ToString("dd/MM/yyyy HH:mm:ss");
                        // Joins the CFOP code and the operation description with a spaced hyphen,
                        // e.g. CFOP 5353 and natOp text X give 5353 - X.
                        dados.cfop = (values.GetElementsByTagName("CFOP")[0].InnerText) + " - " + values.GetElementsByTagName("natOp")[0].InnerText;
                    }
                    #endregion
                    #region dados emitente
                    // Emitter block. Each party section is wrapped so that an absent party or tag
                    // leaves the remaining fields of that section unset without failing the
                    // import.
                    try
                    {
                        XmlNodeList list = element.GetElementsByTagName("emit");
                        // Only the first child's name is checked, so the document number is read
                        // only when CNPJ or CPF comes first inside emit. The result applies to
                        // every emit element found.
                        string verificaCpfCnpj = element.GetElementsByTagName("emit")[0].FirstChild.Name;
                        foreach (XmlNode node in list)
                        {
                            XmlElement values = (XmlElement)node;
                            switch (verificaCpfCnpj)
                            {
                                case "CNPJ":
                                    // The quoted form goes into the shared list and the bare form
                                    // into cpfcnpjem; both come from the same tag.
                                    cpfcnpj.Add("'" + values.GetElementsByTagName("CNPJ")[0].InnerText + "'");
                                    cpfcnpjem = values.GetElementsByTagName("CNPJ")[0].InnerText;
                                    break;
                                case "CPF":
                                    cpfcnpj.Add("'" + values.GetElementsByTagName("CPF")[0].InnerText + "'");
                                    cpfcnpjem = values.GetElementsByTagName("CPF")[0].InnerText;
                                    break;
                            }
                            // IE is not wrapped here as it is for the other parties, so a missing
                            // IE skips setting cnpj and nome for the emitter.
                            dados.endereco_emitente.ie = values.GetElementsByTagName("IE")[0].InnerText;
                            // The cnpj field receives either kind of number, CNPJ or CPF,
                            // whichever the switch picked.
                            dados.endereco_emitente.cnpj = cpfcnpjem;
                            dados.endereco_emitente.nome = values.GetElementsByTagName("xNome")[0].InnerText;

                        }
                    }
                    catch
                    {

                    }
                    #endregion
                    #region endereco emitente
                    try
                    {
                        // The address is read in a separate pass over emit. Assignments run in
                        // order, so a missing tag keeps the fields already set and skips the later
                        // ones; for example, a missing nro leaves uf and cidade unset.
                        XmlNodeList listaendereco = element.GetElementsByTagName("emit");
                        foreach (XmlNode noendereco in listaendereco)
                        {
                            XmlElement elementoendereco = (XmlElement)noendereco;
                            XmlNodeList EnderListEm = elementoendereco.GetElementsByTagName("enderEmit");
                            foreach (XmlNode nodeemit in EnderListEm)
                            {
                                XmlElement valuesemit = (XmlElement)nodeemit;
                                dados.endereco_emitente.endereco = valuesemit.GetElementsByTagName("xLgr")[0].InnerText;
                                dados.endereco_emitente.bairro = valuesemit.GetElementsByTagName("xBairro")[0].InnerText;
                                dados.endereco_emitente.cep = valuesemit.GetElementsByTagName("CEP")[0].InnerText;
                                dados.endereco_emitente.numero_imovel = valuesemit.GetElementsByTagName("nro")[0].InnerText;
                                dados.endereco_emitente.uf = valuesemit.GetElementsByTagName("UF")[0].InnerText;
                                dados.endereco_emitente.cidade = valuesemit.GetElementsByTagName("xMun")[0].InnerText;
                            }

                        }
                    }
                    catch (Exception)
                    {
                    }
                    #endregion
                    #region dados remetente
                    try
                    {
                        XmlNodeList list = element.GetElementsByTagName("rem");
                        // Sender block: same first-child test as the emitter, but the number goes
                        // straight into endereco_remetente.cnpj and nothing is added to the
                        // cpfcnpj list.
                        string verificaCpfCnpj = element.GetElementsByTagName("rem")[0].FirstChild.Name;
                        foreach (XmlNode node in list)
                        {
                            XmlElement values = (XmlElement)node;
                            switch (verificaCpfCnpj)
                            {
                                case "CNPJ":
                                    dados.endereco_remetente.cnpj = values.GetElementsByTagName("CNPJ")[0].InnerText;
                                    break;
                                case "CPF":
                                    dados.endereco_remetente.cnpj = values.GetElementsByTagName("CPF")[0].InnerText;
                                    break;

                            }
                            // xNome is required within this block; if it is missing the catch
                            // below skips IE as well.
                            dados.endereco_remetente.nome = values.GetElementsByTagName("xNome")[0].InnerText;
                            // IE is optional for the sender, so its absence does not stop the
                            // loop.
                            try
                            {
                                dados.endereco_remetente.ie = values.GetElementsByTagName("IE")[0].InnerText;

                            }
                            catch { }
                        }
                    }
                    catch
                    {
                    }

                    #endregion
                    #region endereco remetente
                    try
                    {
                        XmlNodeList listaendereco = element.GetElementsByTagName("rem");
                        foreach (XmlNode noendereco in listaendereco)
                        {
                            XmlElement elementoendereco = (XmlElement)noendereco;
                            // The sender address element is named enderReme. Its fields follow the
                            // same stop-at-first-missing rule as the emitter address.
                            XmlNodeList EnderListRem = elementoendereco.GetElementsByTagName("enderReme");
                            foreach (XmlNode nodeemit in EnderListRem)
                            {
                                XmlElement valuesemit = (XmlElement)nodeemit;
                                dados.endereco_remetente.endereco = valuesemit.GetElementsByTagName("xLgr")[0].InnerText;
                                dados.endereco_remetente.bairro = valuesemit.GetElementsByTagName("xBairro")[0].InnerText;
                                dados.endereco_remetente.cep = valuesemit.GetElementsByTagName("CEP")[0].InnerText;
                                dados.endereco_remetente.numero_imovel = valuesemit.GetElementsByTagName("nro")[0].InnerText;
                                dados.endereco_remetente.uf = valuesemit.GetElementsByTagName("UF")[0].InnerText;
                                dados.endereco_remetente.cidade = valuesemit.GetElementsByTagName("xMun")[0].InnerText;
                            }

                        }
                    }
                    catch (Exception)
                    {
                    }
                    #endregion
                    #region dados destinatario
                    try
                    {
                        XmlNodeList list = element.GetElementsByTagName("dest");
                        // Recipient block. The number goes through cpfcnpjde, which keeps its last
                        // value when the first child of dest is neither CNPJ nor CPF.
                        string verificaCpfCnpj = element.GetElementsByTagName("dest")[0].FirstChild.Name;
                        foreach (XmlNode node in list)
                        {
                            XmlElement values = (XmlElement)node;
                            switch (verificaCpfCnpj)
                            {
                                case "CNPJ":
                                    cpfcnpjde = values.GetElementsByTagName("CNPJ")[0].InnerText;
                                    break;
                                case "CPF":
                                    cpfcnpjde = values.GetElementsByTagName("CPF")[0].InnerText;
                                    break;
                            }
                            dados.endereco_destinatario.cnpj = cpfcnpjde;
                            dados.endereco_destinatario.nome = values.GetElementsByTagName("xNome")[0].InnerText;
                            // IE is optional for the recipient, as it is for the sender.
                            try
                            {
                                dados.endereco_destinatario.ie = values.GetElementsByTagName("IE")[0].InnerText;

                            }
                            catch { }

                        }
                    }
                    catch
                    {
                    }

                    #endregion
                    #region endereco destinatario
                    try
                    {
                        XmlNodeList listaendereco = element.GetElementsByTagName("dest");
                        foreach (XmlNode noendereco in listaendereco)
                        {
                            XmlElement elementoendereco = (XmlElement)noendereco;
                            // enderDest fields are filled in order until the first missing tag.
                            XmlNodeList EnderListDest = elementoendereco.GetElementsByTagName("enderDest");
                            foreach (XmlNode nodedest in EnderListDest)
                            {
                                XmlElement valuesdest = (XmlElement)nodedest;
                                dados.endereco_destinatario.endereco = valuesdest.GetElementsByTagName("xLgr")[0].InnerText;
                                dados.endereco_destinatario.bairro = valuesdest.GetElementsByTagName("xBairro")[0].InnerText;
                                dados.endereco_destinatario.cep = valuesdest.GetElementsByTagName("CEP")[0].InnerText;
                                dados.endereco_destinatario.numero_imovel = valuesdest.GetElementsByTagName("nro")[0].InnerText;
                                dados.endereco_destinatario.uf = valuesdest.GetElementsByTagName("UF")[0].InnerText;
                                dados.endereco_destinatario.cidade = valuesdest.GetElementsByTagName("xMun")[0].InnerText;
                            }

                        }
                    }
                    catch (Exception)
                    {
                    }
                    #endregion
                    #region dados expedidor
                    try
                    {
                        XmlNodeList list = element.GetElementsByTagName("exped");
                        // Expeditor block: same pattern as the recipient, with the number passing
                        // through cpfcnpjex.
                        string verificaCpfCnpj = element.GetElementsByTagName("exped")[0].FirstChild.Name;
                        foreach (XmlNode node in list)
                        {
                            XmlElement values = (XmlElement)node;
                            switch (verificaCpfCnpj)
                            {
                                case "CNPJ":
                                    cpfcnpjex = values.GetElementsByTagName("CNPJ")[0].InnerText;
                                    break;
                                case "CPF":
                                    cpfcnpjex = values.GetElementsByTagName("CPF")[0].InnerText;
                                    break;
                            }
                            dados.endereco_expedidor.cnpj = cpfcnpjex;
                            dados.endereco_expedidor.nome = values.GetElementsByTagName("xNome")[0].InnerText;
                            try
                            {
                                dados.endereco_expedidor.ie = values.GetElementsByTagName("IE")[0].InnerText;

                            }
                            catch { }

                        }
                    }
                    catch
                    {
                    }

                    #endregion
                    #region endereco expedidor
                    try
                    {
                        XmlNodeList listaendereco = element.GetElementsByTagName("exped");
                        foreach (XmlNode noendereco in listaendereco)
                        {
                            XmlElement elementoendereco = (XmlElement)noendereco;
                            // enderExped fields are filled in order until the first missing tag.
                            XmlNodeList EnderListExped = elementoendereco.GetElementsByTagName("enderExped");
                            foreach (XmlNode nodeexped in EnderListExped)
                            {
                                XmlElement valuesexped = (XmlElement)nodeexped;
                                dados.endereco_expedidor.endereco = valuesexped.GetElementsByTagName("xLgr")[0].InnerText;
                                dados.endereco_expedidor.bairro = valuesexped.GetElementsByTagName("xBairro")[0].InnerText;
                                dados.endereco_expedidor.cep = valuesexped.GetElementsByTagName("CEP")[0].InnerText;
                                dados.endereco_expedidor.numero_imovel = valuesexped.GetElementsByTagName("nro")[0].InnerText;
                                dados.endereco_expedidor.uf = valuesexped.GetElementsByTagName("UF")[0].InnerText;
                                dados.endereco_expedidor.cidade = valuesexped.GetElementsByTagName("xMun")[0].InnerText;
                            }

                        }
                    }
                    catch (Exception)
                    {
                    }
                    #endregion
                    #region dados recebedor
                    try
                    {
                        XmlNodeList list = element.GetElementsByTagName("receb");
                        // Receiver block. As with the emitter, the number is also added in quotes
                        // to the cpfcnpj list.
                        string verificaCpfCnpj = element.GetElementsByTagName("receb")[0].FirstChild.Name;
                        foreach (XmlNode node in list)
                        {
                            XmlElement values = (XmlElement)node;
                            switch (verificaCpfCnpj)
                            {
                                case "CNPJ":
                                    cpfcnpj.Add("'" + values.GetElementsByTagName("CNPJ")[0].InnerText + "'");
                                    cpfcnpjre = values.GetElementsByTagName("CNPJ")[0].InnerText;
                                    break;
                                case "CPF":
                                    cpfcnpj.Add("'" + values.GetElementsByTagName("CPF")[0].InnerText + "'");
                                    cpfcnpjre = values.GetElementsByTagName("CPF")[0].InnerText;
                                    break;
                            }
                            dados.endereco_recebedor.cnpj = cpfcnpjre;
                            dados.endereco_recebedor.nome = values.GetElementsByTagName("xNome")[0].InnerText;
                            try
                            {
                                dados.endereco_recebedor.ie = values.GetElementsByTagName("IE")[0].InnerText;

                            }
                            catch { }

                        }
                    }
                    catch
                    {
                    }

                    #endregion
                    #region endereco recebedor
                    try
                    {
                        XmlNodeList listaendereco = element.GetElementsByTagName("receb");
                        foreach (XmlNode noendereco in listaendereco)
                        {
                            XmlElement elementoendereco = (XmlElement)noendereco;
                            // enderReceb fields are filled in order until the first missing tag.
                            XmlNodeList EnderListReceb = elementoendereco.GetElementsByTagName("enderReceb");
                            foreach (XmlNode nodereceb in EnderListReceb)
                            {
                                XmlElement valuesreceb = (XmlElement)nodereceb;
                                dados.endereco_recebedor.endereco = valuesreceb.GetElementsByTagName("xLgr")[0].InnerText;
                                dados.endereco_recebedor.bairro = valuesreceb.GetElementsByTagName("xBairro")[0].InnerText;
                                dados.endereco_recebedor.cep = valuesreceb.GetElementsByTagName("CEP")[0].InnerText;
                                dados.endereco_recebedor.numero_imovel = valuesreceb.GetElementsByTagName("nro")[0].InnerText;
                                dados.endereco_recebedor.uf = valuesreceb.GetElementsByTagName("UF")[0].InnerText;
                                dados.endereco_recebedor.cidade = valuesreceb.GetElementsByTagName("xMun")[0].InnerText;
                            }

                        }
                    }
                    catch (Exception)
                    {
                    }

                    #endregion
                    // The tax fields default to the text 0, so they are set even when the file has
                    // no imp element or its ICMS group matches no case. A matched group whose tag
                    // is missing writes 0,00 instead.
                    dados.valorBase = "0";
                    dados.valor_red_base = "0";
                    dados.aliquota_icms = "0";
                    dados.valor_icms = "0";
                    XmlNodeList nosIcms = element.GetElementsByTagName("imp");
                    // Each imp element found overwrites the same tax fields, so the last one
                    // decides.
                    foreach (XmlNode noIcms in nosIcms)
                    {
                        #region dados ICMS
                        XmlElement elIcms = (XmlElement)noIcms;
                        try
                        {
                            // The ICMS group is identified by the name of the element holding the
                            // first CST; for example, a CST inside ICMS20 selects the reduced-base
                            // case. With no CST anywhere under imp, the lookup throws and the
                            // catch below tries the ICMSSN test.
                            string Tipo_ICMS = elIcms.GetElementsByTagName("CST")[0].ParentNode.Name;
                            #region ICMS00
                            // Group names not listed below leave cod_situacao_trib unchanged and
                            // the values at their 0 defaults.
                            switch (Tipo_ICMS)
                            {
                                case "ICMS00":
                                    dados.cod_situacao_trib = "00 - TRIBUTAÇÃO NORMAL DO ICMS";
                                    try
                                    {
                                        // Each value is read separately, so one missing tag only
                                        // falls back to 0,00 for that value. The decimal point
                                        // becomes a comma, e.g. 150.75 becomes 150,75.
                                        dados.valorBase = elIcms.GetElementsByTagName("vBC")[0].InnerText.Replace(".", ",");
                                    }
                                    catch
                                    {
                                        dados.valorBase = "0,00";
                                    }
                                    try
                                    {
                                        dados.aliquota_icms = elIcms.GetElementsByTagName("pICMS")[0].InnerText.Replace(".", ",");
                                    }
                                    catch
                                    {
                                        dados.aliquota_icms = "0,00";
                                    }
                                    try
                                    {
                                        dados.valor_icms = elIcms.GetElementsByTagName("vICMS")[0].InnerText.Replace(".", ",");
                                    }
                                    catch
                                    {
                                        dados.valor_icms = "0,00";
                                    }
                                    break;
                                #endregion
                                #region ICMS20
                                case "ICMS20":
                                    dados.cod_situacao_trib = "20 - TRIBUTAÇÃO COM REDUÇÃO DE BC DE ICMS";
                                    try
                                    {
                                        // pRedBC is stored in valor_red_base; the other three
                                        // values follow as in ICMS00.
                                        dados.valor_red_base = elIcms.GetElementsByTagName("pRedBC")[0].InnerText.Replace(".", ",");
                                    }
                                    catch
                                    {
                                        dados.valor_red_base = "0,00";
                                    }
                                    try
                                    {
                                        dados.valorBase = elIcms.GetElementsByTagName("vBC")[0].InnerText.Replace(".", ",");
                                    }
                                    catch
                                    {
                                        dados.valorBase = "0,00";
                                    }
                                    try
                                    {
                                        dados.aliquota_icms = elIcms.GetElementsByTagName("pICMS")[0].InnerText.Replace(".", ",");
                                    }
                                    catch
                                    {
                                        dados.aliquota_icms = "0,00";
                                    }
                                    try
                                    {
                                        dados.valor_icms = elIcms.GetElementsByTagName("vICMS")[0].InnerText.Replace(".", ",");
                                    }
                                    catch
                                    {
                                        dados.valor_icms = "0,00";
                                    }
                                    break;
                                #endregion
                                #region ICMS45
                                case "ICMS45":
                                    // Codes 40, 41 and 51 share one group, so the CST value picks
                                    // the label. No values are read, and the tax fields keep their
                                    // 0 defaults. Any other CST leaves cod_situacao_trib
                                    // unchanged.
                                    switch (elIcms.GetElementsByTagName("CST")[0].InnerText)
                                    {
                                        case "40":
                                            dados.cod_situacao_trib = "40 - ICMS ISENÇÃO"; break;
                                        case "41":
                                            dados.cod_situacao_trib = "41 - ICMS NÃO TRIBUTADO"; break;
                                        case "51":
                                            dados.cod_situacao_trib = "51 - ICMS DIFERIDO"; break;
                                    }
                                    break;
                                #endregion
                                #region ICMS60
                                case "ICMS60":
                                    dados.cod_situacao_trib = "60 - ICMS COBRADO ANTERIORMENTE POR SUBST. TRIB";
                                    try
                                    {
                                        // This group reads vBCSTRet, pICMSSTRet and vICMSSTRet
                                        // into the same base, rate and value fields the other
                                        // groups use.
                                        dados.valorBase = elIcms.GetElementsByTagName("vBCSTRet")[0].InnerText.Replace(".", ",");
                                    }
                                    catch
                                    {
                                        dados.valorBase = "0,00";
                                    }
                                    try
                                    {
                                        dados.aliquota_icms = elIcms.GetElementsByTagName("pICMSSTRet")[0].InnerText.Replace(".", ",");
                                    }
                                    catch
                                    {
                                        dados.aliquota_icms = "0,00";
                                    }
                                    try
                                    {
                                        dados.valor_icms = elIcms.GetElementsByTagName("vICMSSTRet")[0].InnerText.Replace(".", ",");
                                    }
                                    catch
                                    {
                                        dados.valor_icms = "0,00";
                                    }
                                    break;
                                #endregion
                                #region ICMS90
                                case "ICMS90":
                                    dados.cod_situacao_trib = "90 - ICMS OUTROS";
                                    try
                                    {
                                        // ICMS90 reads the same three values as ICMS00 and then
                                        // pRedBC, each with its own 0,00 fallback.
                                        dados.valorBase = elIcms.GetElementsByTagName("vBC")[0].InnerText.Replace(".", ",");
                                    }
                                    catch
                                    {
                                        dados.valorBase = "0,00";
                                    }
                                    try
                                    {
                                        dados.aliquota_icms = elIcms.GetElementsByTagName("pICMS")[0].InnerText.Replace(".", ",");
                                    }
                                    catch
                                    {
                                        dados.aliquota_icms = "0,00";
                                    }
                                    try
                                    {
                                        dados.valor_icms = elIcms.GetElementsByTagName("vICMS")[0].InnerText.Replace(".", ",");
                                    }
                                    catch
                                    {
                                        dados.valor_icms = "0,00";
                                    }
                                    try
                                    {
                                        dados.valor_red_base = elIcms.GetElementsByTagName("pRedBC")[0].InnerText.Replace(".", ",");
                                    }
                                    catch
                                    {
                                        dados.valor_red_base = "0,00";
                                    }
                                    break;
                                #endregion
                                #region ICMSOUTRAUF
                                // ICMSOutraUF reads the tags carrying the OutraUF suffix into the
                                // same four fields, also with 0,00 fallbacks.
                                case "ICMSOutraUF":
                                    dados.cod_situacao_trib = "90 - ICMS DEVIDO A UF DE ORIGEM DA PRESTAÇÃO";
                                    try
                                    {
                                        dados.valor_red_base = elIcms.GetElementsByTagName("pRedBCOutraUF")[0].InnerText.Replace(".", ",");
                                    }
                                    catch
                                    {
                                        dados.valor_red_base = "0,00";
                                    }
                                    try
                                    {
                                        dados.valorBase = elIcms.GetElementsByTagName("vBCOutraUF")[0].InnerText.Replace(".", ",");
                                    }
                                    catch
                                    {
                                        dados.valorBase = "0,00";
                                    }
                                    try
                                    {
                                        dados.aliquota_icms = elIcms.GetElementsByTagName("pICMSOutraUF")[0].InnerText.Replace(".", ",");
                                    }
                                    catch
                                    {
                                        dados.aliquota_icms = "0,00";
                                    }
                                    try
                                    {
                                        dados.valor_icms = elIcms.GetElementsByTagName("vICMSOutraUF")[0].InnerText.Replace(".", ",");
                                    }
                                    catch
                                    {
                                        dados.valor_icms = "0,00";
                                    }
                                    break;
                                #endregion
                                #region SIMPLES NACIONAL
                                // Reached only when an ICMSSN element itself holds the first CST;
                                // only the label is set.
                                case "ICMSSN":
                                    dados.cod_situacao_trib = "SIMPLES NACIONAL";
                                    break;
                                    #endregion
                            }
                        }
                        catch
                        {
                            try
                            {
                                // Fallback for an imp without CST. The ParentNode access throws
                                // when no ICMSSN element exists, which skips the label; otherwise
                                // the label is set and Tipo_ICMS is not used further.
                                string Tipo_ICMS = elIcms.GetElementsByTagName("ICMSSN")[0].ParentNode.Name;
                                dados.cod_situacao_trib = "SIMPLES NACIONAL";
                            }
                            catch { }
                        }
                        #endregion
                    }
                    #region totais do cte
                    // vTPrest and vRec are not wrapped: a vPrest missing either child fails the
                    // import. A file with no vPrest just leaves both totals unset.
                    XmlNodeList nospServ = element.GetElementsByTagName("vPrest");
                    foreach (XmlNode nopServ in nospServ)
                    {
                        XmlElement elpServ = (XmlElement)nopServ;
                        dados.valor_prest_servico = elpServ.GetElementsByTagName("vTPrest")[0].InnerText.Replace(".", ",");
                        dados.valor_receber = elpServ.GetElementsByTagName("vRec")[0].InnerText.Replace(".", ",");
                    }
                    #endregion
                    #region informações da carga
                    XmlNodeList nosinfcarga = element.GetElementsByTagName("infQ");
                    // The table is created once, on the first CTe element, and reused for later
                    // ones, so their rows accumulate.
                    if (dados.dtQtdCarga == null)
                    {
                        dados.dtQtdCarga = new DataTable();
                        if (dados.dtQtdCarga.Columns.Count == 0)
                        {
                            dados.dtQtdCarga.Columns.Add("cod_unid_medido", typeof(string));
                            dados.dtQtdCarga.Columns.Add("unid_medida", typeof(string));
                            dados.dtQtdCarga.Columns.Add("qtd_carga", typeof(double));
                        }
                    }

                    // A failure anywhere in a row, such as a missing tpMed or qCarga, or a
                    // quantity text the double column cannot convert, drops that row and moves on
                    // to the next infQ.
                    foreach (XmlNode noinfcarga in nosinfcarga)
                    {

                        XmlElement elinfCarga = (XmlElement)noinfcarga;
                        try
                        {
                            DataRow row = dados.dtQtdCarga.NewRow();
                            // Codes 00 to 05 get a label; any other code leaves cod_unid_medido as
                            // DBNull in the row that is added.
                            switch (elinfCarga.GetElementsByTagName("cUnid")[0].InnerText)
                            {
                                case "00":
                                    row["cod_unid_medido"] = "00-M3";
                                    break;
                                case "01":
                                    row["cod_unid_medido"] = "01-KG";
                                    break;
                                case "02":
                                    row["cod_unid_medido"] = "02-TON";
                                    break;
                                case "03":
                                    row["cod_unid_medido"] = "03-UNIDADE";
                                    break;
                                case "04":
                                    row["cod_unid_medido"] = "04-LITROS";
                                    break;
                                case "05":
                                    row["cod_unid_medido"] = "05-MMBTU ";
                                    break;
                            }
                            row["unid_medida"] = elinfCarga.GetElementsByTagName("tpMed")[0].InnerText;
                            // The comma-form text is converted by the double column when assigned,
                            // e.g. 1250.5 is stored from the text 1250,5.
                            row["qtd_carga"] = elinfCarga.GetElementsByTagName("qCarga")[0].InnerText.Replace(".", ",");
                            dados.dtQtdCarga.Rows.Add(row);
                            // Read from the whole CTe after the row is added. A missing vCarga
                            // therefore keeps the row but skips proPred for that pass, and with no
                            // infQ element neither value is read.
                            dados.valor_mercadoria = element.GetElementsByTagName("vCarga")[0].InnerText.Replace(".", ",");
                            try
                            {
                                dados.produto_predominante = element.GetElementsByTagName("proPred")[0].InnerText;
                            }
                            catch {}
                        }
                        catch { }
                    }
                    #endregion
                    #region informações do modal
                    XmlNodeList nosmodal = element.GetElementsByTagName("infModal");
                    // infModal is required: without it the lookup throws and the import fails. The
                    // name of its first child picks the modal. Only rodo is handled, and for that
                    // modal an RNTRC tag is then required.
                    modal = element.GetElementsByTagName("infModal")[0].FirstChild.Name;
                    foreach (XmlNode nomodal in nosmodal)
                    {
                        XmlElement elmodal = (XmlElement)nomodal;
                        switch (modal)
                        {
                            case ("rodo"):
                                dados.rntrc = elmodal.GetElementsByTagName("RNTRC")[0].InnerText;
                                break;
                        }
                    }
                    #endregion
                    #region importa as notas
                    // The notes table is created once with its full schema. Each document type
                    // fills only its own columns and leaves the rest DBNull.
                    if (dados.dtNotas == null)
                    {
                        dados.dtNotas = new DataTable();
                        if (dados.dtNotas.Columns.Count == 0)
                        {
                            dados.dtNotas.Columns.Add("pedido", typeof(int));
                            dados.dtNotas.Columns.Add("mod", typeof(string));
                            dados.dtNotas.Columns.Add("serie", typeof(string));
                            dados.dtNotas.Columns.Add("nDoc", typeof(string));
                            dados.dtNotas.Columns.Add("data_emissao", typeof(DateTime));
                            dados.dtNotas.Columns.Add("vBC", typeof(string));
                            dados.dtNotas.Columns.Add("vICMS", typeof(double));
                            dados.dtNotas.Columns.Add("vST", typeof(double));
                            dados.dtNotas.Columns.Add("vNF", typeof(double));
                            dados.dtNotas.Columns.Add("vProd", typeof(double));
                            dados.dtNotas.Columns.Add("nCFOP", typeof(string));
                            dados.dtNotas.Columns.Add("nPeso", typeof(string));
                            dados.dtNotas.Columns.Add("PIN", typeof(string));
                            dados.dtNotas.Columns.Add("chave_acesso", typeof(string));
                            dados.dtNotas.Columns.Add("nota", typeof(int));
                            dados.dtNotas.Columns.Add("tipoDoc", typeof(int));
                            dados.dtNotas.Columns.Add("tpDoc", typeof(string));
                            dados.dtNotas.Columns.Add("descOutros", typeof(string));
                            dados.dtNotas.Columns.Add("vBCST", typeof(double));
                        }
                    }                   
                   try
                    {
                        // The whole block sits in one catch, so a missing infDoc, or any error
                        // here, stops reading further documents without failing the import; rows
                        // already added stay.
                        XmlNodeList nosinf = element.GetElementsByTagName("infDoc")[0].ChildNodes;
                        // The first child's name decides how every child is read, so mixed
                        // children are all treated as that first kind.
                        string tipoInfomacao = element.GetElementsByTagName("infDoc")[0].FirstChild.Name;
                        foreach (XmlNode noinf in nosinf)
                        {
                            // Each child of infDoc is cast to an element; a non-element child
                            // throws and ends the block.
                            XmlElement elinf = (XmlElement)noinf;
                            switch (tipoInfomacao)
                            {
                                //nota acumulada do cte
                                case ("infNFe"):
                                    DataRow rowInf = dados.dtNotas.NewRow();
                                    // The note number is the nine characters at zero-based
                                    // position 25 of the chave text. The int column converts them,
                                    // so leading zeros drop, e.g. 000001234 becomes 1234. A key
                                    // shorter than 34 characters throws and ends the block.
                                    rowInf["nota"] = elinf.GetElementsByTagName("chave")[0].InnerText.Substring(25, 9);
                                    rowInf["chave_acesso"] = elinf.GetElementsByTagName("chave")[0].InnerText;
                                    dados.dtNotas.Rows.Add(rowInf);
                                    break;
                                //nota que gerou recibo de frete
                                case ("infNF"):
                                    DataRow row = dados.dtNotas.NewRow();
                                    // nPed is optional. The other tags below are required, and a
                                    // missing one abandons this document and all later ones.
                                    try { row["pedido"] = elinf.GetElementsByTagName("nPed")[0].InnerText; } catch { }
                                    // Models 01 and 04 get a label; any other mod leaves the
                                    // column DBNull.
                                    switch (elinf.GetElementsByTagName("mod")[0].InnerText)
                                    {
                                        case ("01"):
                                            row["mod"] = (object)"01 - NF Modelo 01/1A e Avulsa"; break;
                                        case ("04"):
                                            row["mod"] = (object)"04 - NF de Produtor"; break;
                                    }                                    
                                    row["serie"] = elinf.GetElementsByTagName("serie")[0].InnerText;
                                    row["nota"] = elinf.GetElementsByTagName("nDoc")[0].InnerText;
                                    // The dEmi text goes into a DateTime column and vBC into a
                                    // string column, so vBC keeps its decimal point while the
                                    // double columns receive comma text.
                                    row["data_emissao"] = elinf.GetElementsByTagName("dEmi")[0].InnerText;
                                    row["vBC"] = elinf.GetElementsByTagName("vBC")[0].InnerText;
                                    row["vICMS"] = elinf.GetElementsByTagName("vICMS")[0].InnerText.Replace(".", ",");
                                    row["vBCST"] = elinf.GetElementsByTagName("vBCST")[0].InnerText.Replace(".", ",");
                                    row["vST"] = elinf.GetElementsByTagName("vST")[0].InnerText.Replace(".", ",");
                                    row["vNF"] = elinf.GetElementsByTagName("vNF")[0].InnerText.Replace(".", ",");
                                    row["vProd"] = elinf.GetElementsByTagName("vProd")[0].InnerText.Replace(".", ",");
                                    row["nCFOP"] = elinf.GetElementsByTagName("nCFOP")[0].InnerText;
                                    row["nPeso"] = elinf.GetElementsByTagName("nPeso")[0].InnerText;
                                    dados.dtNotas.Rows.Add(row);
                                    break;
                                case ("infOutros"):
                                    // Reads at most 20 documents per infOutros child, pairing the
                                    // nDoc, dEmi, vDocFisc, descOutros and tpDoc found at the same
                                    // index under it. The first index at which any of these is
                                    // missing ends the loop through break, and that partial row is
                                    // not added.
                                    for(int index = 0; index < 20; index++)
                                    {
                                        try
                                        {
                                            DataRow rowOut = dados.dtNotas.NewRow();                                            
                                            rowOut["nDoc"] = elinf.GetElementsByTagName("nDoc")[index].InnerText;
                                            rowOut["data_emissao"] = elinf.GetElementsByTagName("dEmi")[index].InnerText;
                                            rowOut["vNF"] = elinf.GetElementsByTagName("vDocFisc")[index].InnerText.Replace(".",",");
                                            rowOut["descOutros"] = elinf.GetElementsByTagName("descOutros")[index].InnerText;
                                            // An unlisted tpDoc code leaves the tpDoc column
                                            // DBNull, but the row is still added.
                                            switch (elinf.GetElementsByTagName("tpDoc")[index].InnerText)
                                            {
                                                case ("00"):
                                                    rowOut["tpDoc"] = (object)"00 - Declaração"; 
                                                    break;
                                                case ("10"):
                                                    rowOut["tpDoc"] = (object)"10 - Dutoviário";
                                                    break;
                                                case ("59"):
                                                    rowOut["tpDoc"] = (object)"59 - CF-e SAT";
                                                    break;
                                                case ("65"):
                                                    rowOut["tpDoc"] = (object)"65 - NFC-e";
                                                    break;
                                                case ("99"):
                                                    rowOut["tpDoc"] = (object)"99 - Outros "; 
                                                    break;
                                            }
                                            dados.dtNotas.Rows.Add(rowOut);
                                        }
                                        catch { break; }
                                    }
                                    break;
                            }
                        }
                    }
                    catch { }
                    #endregion
                    #region tabelas cte
                    // The insurance, main vehicle and driver tables only get their schemas here;
                    // nothing in this method adds rows to them.
                    if (dados.dtSeguro == null)
                    {
                        dados.dtSeguro = new DataTable();
                        if (dados.dtSeguro.Columns.Count == 0)
                        {
                            dados.dtSeguro.Columns.Add("responsavel", typeof(int));
                            dados.dtSeguro.Columns.Add("seguradora", typeof(int));
                            dados.dtSeguro.Columns.Add("apolice", typeof(int));
                            dados.dtSeguro.Columns.Add("averbacao", typeof(int));
                            dados.dtSeguro.Columns.Add("valor", typeof(double));
                        }
                    }
                    if (dados.dtVeicPrincipal == null)
                    {
                        dados.dtVeicPrincipal = new DataTable();
                        dados.dtVeicPrincipal.Columns.Add("cInt", typeof(string));
                        dados.dtVeicPrincipal.Columns.Add("RENAVAM", typeof(string));
                        dados.dtVeicPrincipal.Columns.Add("tara", typeof(string));
                        dados.dtVeicPrincipal.Columns.Add("capM3", typeof(string));
                        dados.dtVeicPrincipal.Columns.Add("tpProp", typeof(string));
                        dados.dtVeicPrincipal.Columns.Add("tpVeic", typeof(string));
                        dados.dtVeicPrincipal.Columns.Add("tpRod", typeof(string));
                        dados.dtVeicPrincipal.Columns.Add("tpCar", typeof(string));
                        dados.dtVeicPrincipal.Columns.Add("UF", typeof(string));
                        dados.dtVeicPrincipal.Columns.Add("placa", typeof(string));
                    }
                    if (dados.dtMotorista == null)
                    {
                        dados.dtMotorista = new DataTable();
                        if (dados.dtMotorista.Columns.Count == 0)
                        {
                            dados.dtMotorista.Columns.Add("xNome", typeof(string));
                            dados.dtMotorista.Columns.Add("CPF", typeof(string));
                        }
                    }


                    #endregion
                    
                    #region outras informações
                    // The delivery forecast is today's date at run time, not a value from the
                    // file, and every imported CT-e is marked Fechado.
                    dados.previsao_entrega = DateTime.Now.ToString("dd/MM/yyyy");
                    dados.situacao = "Fechado";
                    #endregion
                }
                // Reached only if nothing escaped the loop.
                dados.importou_sucesso = true;
            }
            catch (Exception ex)
            {
                // Shows the exception text in a message box, which blocks until the user closes
                // it. The partly filled dados is still returned afterwards.
                MessageBox.Show("Erro ao carregar o arquivo XML! " + ex.Message);
                dados.importou_sucesso = false;
            }
            return dados;
        }

        #endregion
        #region CriarQrCode
        /// <summary>
        /// Encodes the given text into a QR code bitmap with the encoder's default settings, then
        /// returns the bytes that padrao.utilitarios.imageToByteArray produces for that image.
        /// </summary>
        public byte[] CriarQrCode (string codigo)
        {
            string inputValue = codigo;
            QRCodeEncoder qrCodeEncoder = new QRCodeEncoder();
            Bitmap bitMap = qrCodeEncoder.Encode(inputValue);
            Image img = (Image)bitMap;
            return padrao.utilitarios.imageToByteArray(img);
        }
        #endregion
    }
}
