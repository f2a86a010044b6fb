using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Npgsql;
using System.Windows.Forms;

namespace Welralio.classes
{
    /// <summary>
    /// Holds no per-line state besides the error buffer, so one instance can build a whole file
    /// line by line. The caller picks the builders that match the bank and layout and calls them in
    /// file order (header, batch header, details or segments, trailers), passing its own running
    /// counts.
    /// </summary>
    public class remessa_cobranca
    {

        /// <summary>
        /// Gets one line for each builder that failed, holding the exception text. This includes
        /// the length-check messages thrown inside the try blocks. It is created in the constructor
        /// and nothing in this class clears it, so it gathers errors for the whole life of the
        /// instance.
        /// </summary>
        public StringBuilder erros_remessa;
        int Empresa = Welralio.Properties.Settings.Default.SettingEmpresa;
        /// <summary>
        /// The accents are removed once, when the field is initialized. Every header and batch
        /// header then either cuts the name to its first 30 characters or pads it to 30, and some
        /// of them run RemoverAcentos on it again.
        /// </summary>
        string nome_emitente = padrao.utilitarios.RemoverAcentos(Ge_00_00.welralio.nome_empresa);
        /// <summary>
        /// Taken from the settings exactly as stored. Builders only pad it: with zeros on the left
        /// to 14 or 15, or with trailing spaces to 14 in some 240 headers. Padding never truncates,
        /// so a stored value with punctuation or extra digits makes every line that uses it too
        /// long, and those lines fail their length checks.
        /// </summary>
        string cnpj_emitente = Welralio.Properties.Settings.Default.SettingCnpj;
        /// <summary>
        /// Public and read at call time. Agency, account, check digits, carteira, convenio,
        /// contract, transmission code, especie, aceite and the bank-issues-slip flag all come from
        /// here whenever a builder runs. Setting them before building matters, and any change
        /// between calls shows up in the lines built after it.
        /// </summary>
        public CsConfigBanco configuracoes_banco = new CsConfigBanco();
        /// <summary>
        /// Depends only on the length of the settings value. Exactly 14 characters gives "2"; any
        /// other length gives "1", whether that is an 11-digit number or a 14-digit number stored
        /// with punctuation. The value is computed once, at construction.
        /// </summary>
        string tipo_inscricao_emitente = Welralio.Properties.Settings.Default.SettingCnpj.Length == 14 ? "2" : "1";
        /// <summary>
        /// Written only by trailer_santander_400, in cents with 13 digits. The constructor sets it,
        /// but the field is public, so a caller can change the total before that trailer is built.
        /// </summary>
        public double TotalRegistro = 0;
        /// <summary>
        /// Zero-padded into several headers and batch headers: seven digits in 400-column headers,
        /// six in 240-column file headers and eight in most batch headers. For example, 42 becomes
        /// 0000042, 000042 or 00000042.
        /// </summary>
        int sequencia_remessa = 0;


        /// <summary>
        /// Field initializers run before this body, so the settings-based fields already hold their
        /// values when the total and sequence are stored. The error buffer is created fresh here.
        /// </summary>
        public remessa_cobranca(double total_registro, int seq_remessa)
        {
            TotalRegistro = total_registro;
            erros_remessa = new StringBuilder();
            sequencia_remessa = seq_remessa;
        }
        #region HEADER

        /// <summary>
        /// Builds the 400-column file header. It writes the fixed type, operation and service
        /// literals, then the agency, account and check digit from configuracoes_banco, the issuer
        /// name, bank, a bank literal, the date, blanks and the line number. The widths add up as
        /// 1+1+7+2+15+4+2+5+1+8+30+3+15+6+294+6 = 400 when the check digit is one character.
        /// </summary>
        public string header_itau_400()
        {
            try
            {
                StringBuilder reg0 = new StringBuilder();
                // Appending the integer 0 writes the single character "0", the same text the other
                // headers append as a string.
                reg0.Append(0);
                reg0.Append("1");
                reg0.Append("REMESSA");
                reg0.Append("01");
                reg0.Append("COBRANCA".PadRight(15, ' '));
                // PadLeft only ever widens. An agency of "12" becomes "0012", but a five-character
                // agency stays five characters, the line comes out at 401, and the length check
                // below turns that into a logged error.
                reg0.Append(configuracoes_banco.Agencia_selecionada.PadLeft(4, '0'));
                reg0.Append("00");
                // The account is trimmed before it is zero-padded to five, so spaces around the
                // stored setting do not count toward the width.
                reg0.Append(configuracoes_banco.Conta_selecionada.Trim().PadLeft(5, '0'));
                // The check digit is appended without a width, so it must be exactly one character
                // for the line to reach 400.
                reg0.Append(configuracoes_banco.Dac_conta_selecionado);
                reg0.Append("".PadRight(8));
                // A name longer than 30 characters is cut to its first 30, and a shorter one is
                // padded with spaces on the right. The field is 30 columns wide either way.
                reg0.Append(nome_emitente.Length > 30 ? nome_emitente.Substring(0, 30) : nome_emitente.PadRight(30, ' '));
                reg0.Append(configuracoes_banco.Banco_selecionado.PadLeft(3, '0'));
                reg0.Append("BANCO ITAU SA".PadRight(15, ' '));
                // This is the generation date taken from the machine clock, not a date from any
                // title: day, month and two-digit year, six characters.
                reg0.Append(DateTime.Now.ToString("ddMMyy"));
                reg0.Append("".PadLeft(294, ' '));
                reg0.Append("000001".ToString().PadLeft(6, '0'));

                // Because padding never truncates, an over-long setting shows up here as a wrong
                // total rather than as a silently shifted field. The exception is thrown inside
                // the try, so it ends up in erros_remessa.
                if (reg0.Length != 400)
                    throw new Exception("A linha header do Itaú é diferente de 400.");
                return reg0.ToString();
            }
            catch (Exception e)
            {
                // The error is recorded and not rethrown. A null value read from
                // configuracoes_banco fails in the same way, through a NullReferenceException on
                // PadLeft or Trim, so the caller sees only the empty return value and this
                // message.
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Uses the same frame as header_itau_400, but the 20 columns after the service name hold
        /// Cod_transmissao zero-padded on the left. After the date come 16 zeros, 275 blanks and
        /// three zeros: 1+1+7+2+15+20+30+3+15+6+16+275+3+6 = 400.
        /// </summary>
        public string header_santander_400()
        {
            try
            {
                StringBuilder reg0 = new StringBuilder();
                reg0.Append("0");
                reg0.Append("1");
                reg0.Append("REMESSA");
                reg0.Append("01");
                reg0.Append("COBRANCA".ToString().PadRight(15, ' '));
                reg0.Append(configuracoes_banco.Cod_transmissao.ToString().PadLeft(20, '0'));
                // The name is cut before it is padded, so a 35-character name becomes its first 30
                // and a 20-character name gets 10 trailing spaces.
                reg0.Append((nome_emitente.Length > 30 ? nome_emitente.Substring(0, 30) : nome_emitente).ToString().PadRight(30, ' '));
                // The bank value is padded with spaces on the right rather than zeros on the left,
                // so a two-character value becomes that value plus one space.
                reg0.Append(configuracoes_banco.Banco_selecionado.ToString().PadRight(3, ' '));
                reg0.Append("SANTANDER".ToString().PadRight(15, ' '));
                reg0.Append(DateTime.Now.ToString("ddMMyy"));
                reg0.Append("0".PadLeft(16, '0'));
                reg0.Append("".PadRight(275, ' '));
                reg0.Append("0".PadLeft(3, '0'));
                reg0.Append("000001");
                if (reg0.Length != 400)
                    throw new Exception("A linha header do Santander é diferente de 400.");
                return reg0.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// The 20-column slot holds Codigo_convenio with leading zeros, and the constructor's
        /// remittance number is written in seven digits after the literal MX:
        /// 1+1+7+2+15+20+30+3+15+6+8+2+7+277+6 = 400.
        /// </summary>
        public string header_bradesco_400()
        {
            try
            {
                StringBuilder reg0 = new StringBuilder();
                reg0.Append("0");
                reg0.Append("1");
                reg0.Append("REMESSA");
                reg0.Append("01");
                reg0.Append("COBRANCA".PadRight(15, ' '));
                reg0.Append(configuracoes_banco.Codigo_convenio.ToString().PadLeft(20, '0'));
                // RemoverAcentos runs a second time on a name that was already stripped at
                // construction. In both branches the cut or padding to 30 happens inside the
                // argument of the call.
                reg0.Append(nome_emitente.Length > 30 ? padrao.utilitarios.RemoverAcentos(nome_emitente.Substring(0, 30)) : padrao.utilitarios.RemoverAcentos(nome_emitente.PadRight(30, ' ')));
                reg0.Append(configuracoes_banco.Banco_selecionado.PadLeft(3, '0'));
                reg0.Append("BRADESCO".Trim().PadRight(15, ' '));
                reg0.Append(DateTime.Now.ToString("ddMMyy"));
                reg0.Append("".PadRight(8, ' '));
                reg0.Append("MX");
                reg0.Append(sequencia_remessa.ToString().PadLeft(7, '0'));
                reg0.Append("".PadRight(277, ' '));
                // The header's own line number is always 000001; the detail lines carry the
                // numbers the caller passes in.
                reg0.Append("1".ToString().PadLeft(6, '0'));
                if (reg0.Length != 400)
                    throw new Exception("A linha header do Bradesco é diferente de 400.");
                return reg0.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Puts the literal REM.TST in the seven-column operation slot and the Contrato setting in
        /// a 16-column slot: 1+1+7+2+15+16+4+30+3+15+6+294+6 = 400.
        /// </summary>
        public string header_caixa_400()
        {
            try
            {
                StringBuilder reg0 = new StringBuilder();
                reg0.Append("0");
                reg0.Append("1");
                reg0.Append("REM.TST");
                reg0.Append("01");
                reg0.Append("COBRANCA".PadRight(15, ' '));
                // Contrato is padded with zeros on the right, not the left. "1234" becomes
                // "1234000000000000", so the value keeps the first columns and trailing zeros fill
                // the rest of the slot.
                reg0.Append(configuracoes_banco.Contrato.PadRight(16, '0'));
                reg0.Append("".PadLeft(4, ' '));
                reg0.Append(nome_emitente.Length > 30 ? nome_emitente.Substring(0, 30) : nome_emitente.PadRight(30, ' '));
                reg0.Append(configuracoes_banco.Banco_selecionado.PadLeft(3, '0'));
                reg0.Append("C ECON FEDEREAL".PadRight(15, ' '));
                reg0.Append(DateTime.Now.ToString("ddMMyy"));
                reg0.Append("".PadLeft(294, ' '));
                reg0.Append((1).ToString().PadLeft(6, '0'));

                if (reg0.Length != 400)
                    throw new Exception("A linha header da Caixa é diferente de 400.");
                return reg0.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// This header writes separate check digits for the agency and the account, then six zeros,
        /// the name, an 18-character bank literal, the date, the sequence, 22 blanks and the
        /// seven-digit convenio: 1+1+7+2+8+7+4+1+8+1+6+30+18+6+7+22+7+258+6 = 400.
        /// </summary>
        public string header_banco_do_brasil_400()
        {
            try
            {
                StringBuilder reg0 = new StringBuilder();
                reg0.Append("0");
                reg0.Append("1");
                reg0.Append("REMESSA");
                reg0.Append("01");
                // COBRANCA is written as eight characters and followed by seven blanks, filling
                // the same 15 columns the other headers get from PadRight(15).
                reg0.Append("COBRANCA");
                reg0.Append("".PadRight(7, ' '));
                reg0.Append(configuracoes_banco.Agencia_selecionada.ToString().PadLeft(4, '0'));
                // PadLeft(1) turns an empty agency digit into a single space, so the column still
                // exists when no digit is configured. A longer value still overflows the line.
                reg0.Append(configuracoes_banco.Dac_agencia_selecionada.PadLeft(1, ' '));
                reg0.Append(configuracoes_banco.Conta_selecionada.ToString().PadLeft(8, '0'));
                reg0.Append(configuracoes_banco.Dac_conta_selecionado.ToString().PadRight(1, ' '));
                reg0.Append("".ToString().PadRight(6, '0'));
                // A name of 30 characters or fewer is right-aligned here with leading spaces,
                // while a longer one is cut to 30. The field is 30 wide in both cases.
                reg0.Append(nome_emitente.Length > 30 ? padrao.utilitarios.RemoverAcentos(nome_emitente.Substring(0, 30)) : padrao.utilitarios.RemoverAcentos(nome_emitente).PadLeft(30, ' '));
                // The bank code and name come in one 18-character literal, which takes the place
                // of the separate 3- and 15-column fields used in the other headers.
                reg0.Append("001BANCO DO BRASIL");
                reg0.Append(DateTime.Now.ToString("ddMMyy").ToString().PadLeft(6, '0'));
                reg0.Append(sequencia_remessa.ToString().PadLeft(7, '0'));
                reg0.Append("".PadLeft(22, ' '));
                // Codigo_convenio is zero-padded to seven, so "1234" becomes "0001234"; a value of
                // eight or more characters lengthens the line.
                reg0.Append(configuracoes_banco.Codigo_convenio.PadLeft(7, '0'));
                reg0.Append("".PadRight(258, ' '));
                reg0.Append("000001");
                if (reg0.Length != 400)
                    throw new Exception("A linha header do BANCO DO BRASIL é diferente de 400.");
                return reg0.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Leaves out the issuer name and puts DESCONTO in the service slot. After the date it
        /// writes a fixed code, the issuer number in 14 digits, Codigo_convenio space-padded to 11
        /// and 228 blanks: 1+1+7+2+15+50+3+15+6+8+4+13+14+3+13+11+228+6 = 400.
        /// </summary>
        public string header_hsbc_400()
        {
            try
            {
                StringBuilder reg0 = new StringBuilder();
                reg0.Append("0");
                reg0.Append("1");
                reg0.Append("REMESSA");
                reg0.Append("".PadRight(2, ' '));
                reg0.Append("DESCONTO".ToString().PadRight(15, ' '));
                reg0.Append("".PadRight(50, ' '));
                // Appended without padding, so Banco_selecionado must be exactly three characters
                // for the total to come to 400.
                reg0.Append(configuracoes_banco.Banco_selecionado);
                reg0.Append("HSBC".ToString().PadRight(15, ' '));
                reg0.Append(DateTime.Now.ToString("ddMMyy"));
                reg0.Append("".PadRight(8, ' '));
                reg0.Append("1520".ToString().PadRight(4, ' '));
                reg0.Append("".PadRight(13, ' '));
                // The issuer number is zero-padded to 14, so an 11-digit number gets three leading
                // zeros.
                reg0.Append(cnpj_emitente.ToString().PadLeft(14, '0'));
                reg0.Append("001".ToString().PadRight(3, ' '));
                reg0.Append("0".ToString().PadLeft(13, '0'));
                // The convenio is left-aligned in 11 columns with trailing spaces.
                reg0.Append(configuracoes_banco.Codigo_convenio.ToString().PadRight(11, ' '));
                reg0.Append("".PadRight(228, ' '));
                reg0.Append("1".PadLeft(6, '0'));
                if (reg0.Length != 400)
                    throw new Exception("A linha header do Santander é diferente de 400.");
                return reg0.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Follows header_bradesco_400 field for field: the convenio in 20 zero-padded columns, the
        /// name in 30, the bank, a 15-column literal, the date, eight blanks, MX, the seven-digit
        /// remittance number and 277 blanks, again totalling 400.
        /// </summary>
        public string header_uniprime_400()
        {
            try
            {
                StringBuilder reg0 = new StringBuilder();
                reg0.Append(0);
                reg0.Append("1");
                reg0.Append("REMESSA");
                reg0.Append("01");
                reg0.Append("COBRANCA".PadRight(15, ' '));
                // For example, "12345" becomes fifteen zeros followed by 12345; a convenio longer
                // than 20 lengthens the line.
                reg0.Append(configuracoes_banco.Codigo_convenio.PadLeft(20, '0'));
                reg0.Append(nome_emitente.Length > 30 ? nome_emitente.Substring(0, 30) : nome_emitente.PadRight(30, ' '));
                reg0.Append(configuracoes_banco.Banco_selecionado.PadLeft(3, '0'));
                reg0.Append("UNIPRIME".PadRight(15, ' '));
                reg0.Append(DateTime.Now.ToString("ddMMyy"));
                reg0.Append("".PadLeft(8, ' '));
                reg0.Append("MX".PadLeft(2, ' '));
                reg0.Append(sequencia_remessa.ToString().PadLeft(7, '0'));
                reg0.Append("".PadLeft(277, ' '));
                reg0.Append("000001".ToString().PadLeft(6, '0'));

                if (reg0.Length != 400)
                    throw new Exception("A linha header do Uniprime é diferente de 400.");
                return reg0.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Builds the 240-column file header. It writes the bank, batch 0000, record type 0, the
        /// issuer type and number, agency, account and digit, the issuer name, a bank literal, the
        /// generation flag 1, date, time and fixed layout literals:
        /// 3+4+1+9+1+14+20+1+4+1+7+5+1+1+30+30+10+1+8+6+6+3+5+54+3+12 = 240.
        /// </summary>
        public string header_itau_240()
        {
            try
            {
                StringBuilder reg0 = new StringBuilder();
                // The bank value is appended without padding, so it must already be three
                // characters long.
                reg0.Append(configuracoes_banco.Banco_selecionado);
                reg0.Append("0000");
                reg0.Append("0");
                reg0.Append("".PadRight(9, ' '));
                reg0.Append(tipo_inscricao_emitente);
                // The issuer number is padded with spaces on the right, not zeros on the left, so
                // an 11-digit number leaves three trailing blanks in the field.
                reg0.Append(cnpj_emitente.ToString().PadRight(14, ' '));
                reg0.Append("".PadRight(20, ' '));
                reg0.Append("0");
                reg0.Append(configuracoes_banco.Agencia_selecionada.PadLeft(4, '0'));
                reg0.Append("".PadRight(1, ' '));
                // "0".PadLeft(7, ' ') writes six spaces followed by a zero, right-aligned in the
                // field.
                reg0.Append("0".PadLeft(7, ' '));
                // The account is padded on the right with spaces to five, so "123" becomes "123"
                // plus two spaces, unlike the zero-padding used in the batch header.
                reg0.Append(configuracoes_banco.Conta_selecionada.PadRight(5, ' '));
                reg0.Append("".PadRight(1, ' '));
                reg0.Append(configuracoes_banco.Dac_conta_selecionado.PadRight(1, ' '));
                reg0.Append(nome_emitente.Length > 30 ? padrao.utilitarios.RemoverAcentos(nome_emitente.Substring(0, 30)) : padrao.utilitarios.RemoverAcentos(nome_emitente).PadLeft(30, ' '));
                reg0.Append("BANCO ITAU SA".ToString().PadRight(30, ' '));
                reg0.Append("".PadRight(10, ' '));
                reg0.Append("1");
                reg0.Append(DateTime.Now.Date.ToString("ddMMyyyy"));
                // The hh format is a twelve-hour clock, and the colon is kept. That gives five
                // characters, which one trailing space widens to six.
                reg0.Append(DateTime.Now.ToString("hh:mm").ToString().PadRight(6, ' '));
                // Six zeros fill the sequence slot; this header does not write sequencia_remessa.
                reg0.Append("0".ToString().PadRight(6, '0'));
                reg0.Append("040");
                reg0.Append("0".PadLeft(5, ' '));
                reg0.Append("".PadRight(54, ' '));
                reg0.Append("0".PadLeft(3, ' '));
                reg0.Append("".PadRight(12, ' '));
                if (reg0.Length != 240)
                    throw new Exception("A linha header do Itáu é diferente de 240.");
                return reg0.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Builds the 240-column file header around a 20-column block made of the convenio, a fixed
        /// four-digit literal and the carteira with its hyphen removed;
        /// header_lote_banco_do_brasil_240 rebuilds the same block. The widths are
        /// 3+4+1+9+1+14+20+5+1+12+1+1+30+30+10+1+8+6+6+3+5+20+20+11+3+3+2+10 = 240 with
        /// one-character check digits.
        /// </summary>
        public string header_banco_do_brasil_240()
        {
            try
            {
                StringBuilder reg0 = new StringBuilder();
                string[] carteiras_split;
                string conta_codigo_convenio = "";
                // Splitting on '-' separates a carteira stored with a variation. A value without a
                // hyphen produces a one-element array, which routes to the else branch.
                carteiras_split = configuracoes_banco.Carteira_selecionada.Split('-');

                // Worked example: convenio "123" and carteira "11-22" give "000000123" + "0014" +
                // "11" + "22", 17 characters, which the append below right-pads to 20. With more
                // than one hyphen only the first two parts are used. A block longer than 20
                // characters lengthens the line.
                if (carteiras_split.Length > 1)
                    conta_codigo_convenio = configuracoes_banco.Codigo_convenio.PadLeft(9, '0') + "0014" + carteiras_split[0].ToString() + carteiras_split[1].ToString();
                else
                    conta_codigo_convenio = configuracoes_banco.Codigo_convenio.PadLeft(9, '0') + "0014" + configuracoes_banco.Carteira_selecionada;

                reg0.Append(configuracoes_banco.Banco_selecionado.ToString().PadLeft(3, '0'));
                reg0.Append("0000");
                reg0.Append("0");
                reg0.Append("".PadRight(9, ' '));
                reg0.Append(tipo_inscricao_emitente);
                // The issuer number is trimmed and then zero-padded to 14 here, unlike
                // header_itau_240, which pads it with trailing spaces.
                reg0.Append(cnpj_emitente.ToString().Trim().PadLeft(14, '0'));
                reg0.Append(conta_codigo_convenio.PadRight(20, ' '));
                // The agency is trimmed and zero-padded to five and the account to twelve, for
                // example "1234" becomes "01234" and "56789" becomes "000000056789".
                reg0.Append(configuracoes_banco.Agencia_selecionada.Trim().PadLeft(5, '0'));
                reg0.Append(configuracoes_banco.Dac_agencia_selecionada).ToString();
                reg0.Append(configuracoes_banco.Conta_selecionada.Trim().PadLeft(12, '0'));
                reg0.Append(configuracoes_banco.Dac_conta_selecionado.ToString());
                reg0.Append(" ");
                // A short issuer name is right-aligned with leading spaces, as in
                // header_banco_do_brasil_400.
                reg0.Append(nome_emitente.Length > 30 ? padrao.utilitarios.RemoverAcentos(nome_emitente.Substring(0, 30)) : padrao.utilitarios.RemoverAcentos(nome_emitente).PadLeft(30, ' '));
                reg0.Append("BANCO DO BRASIL".Trim().PadRight(30, ' '));
                reg0.Append("".PadRight(10, ' '));
                reg0.Append("1");
                reg0.Append(DateTime.Now.ToString("ddMMyyyy"));
                // The time uses a 24-hour clock with six digits and no separators, unlike the
                // hh:mm form in header_itau_240.
                reg0.Append(DateTime.Now.ToString("HHmmss"));
                // The remittance number in six digits, for example 7 becomes 000007.
                reg0.Append(sequencia_remessa.ToString().PadLeft(6, '0'));
                reg0.Append("030");
                reg0.Append("00000");
                reg0.Append(""
                    .PadRight(20, ' '));
                reg0.Append("".PadRight(20, ' '));
                reg0.Append("".PadRight(11, ' '));
                reg0.Append("CSP");
                reg0.Append("000");
                reg0.Append("  ");
                reg0.Append("".PadRight(10, ' '));
                if (reg0.Length != 240)
                    throw new Exception("A linha header do Banco do Brasil é diferente de 240.");
                return reg0.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Chooses between two field layouts by the length of Codigo_convenio: exactly six
        /// characters takes the first branch and any other length the second. The 240 check runs
        /// after whichever branch was taken. header_lote_caixa_240 branches on the same test, so
        /// the file header and batch header follow the same case.
        /// </summary>
        public string header_caixa_240()
        {
            try
            {
                StringBuilder reg0 = new StringBuilder();

                if (configuracoes_banco.Codigo_convenio.Length == 6)
                {
                    // Six-character case:
                    // 3+4+1+9+1+14+20+5+1+6+7+1+30+30+10+1+8+6+6+3+5+20+20+4+25 = 240, with the
                    // convenio in its own six columns after the agency digit.
                    reg0.Append(configuracoes_banco.Banco_selecionado.PadLeft(3, '0'));
                    reg0.Append("0000");
                    reg0.Append("0");
                    reg0.Append("".PadLeft(9, ' '));
                    reg0.Append(tipo_inscricao_emitente);
                    reg0.Append(cnpj_emitente.PadLeft(14, '0'));
                    // Twenty zeros sit where the other branch writes the convenio and four blanks.
                    reg0.Append("0".PadLeft(20, '0'));
                    reg0.Append(configuracoes_banco.Agencia_selecionada.Trim().PadLeft(5, '0'));
                    // PadLeft(1, '0') turns an empty agency digit into "0"; any digit already
                    // present is kept as it is.
                    reg0.Append(configuracoes_banco.Dac_agencia_selecionada.PadLeft(1, '0'));
                    reg0.Append(configuracoes_banco.Codigo_convenio.PadRight(6, ' '));
                    reg0.Append("0".PadLeft(7, '0'));
                    reg0.Append("0".PadLeft(1, '0'));
                    reg0.Append(nome_emitente.Length > 30 ? padrao.utilitarios.RemoverAcentos(nome_emitente.Substring(0, 30)) : padrao.utilitarios.RemoverAcentos(nome_emitente).PadLeft(30, ' '));
                    reg0.Append("CAIXA ECONOMICA FEDERAL".PadRight(30, ' '));
                    reg0.Append("".PadLeft(10, ' '));
                    reg0.Append("1");
                    reg0.Append(DateTime.Now.ToString("ddMMyyyy"));
                    reg0.Append(DateTime.Now.ToString("HHmmss"));
                    reg0.Append(sequencia_remessa.ToString().PadLeft(6, '0'));
                    reg0.Append("050");
                    reg0.Append("00000");
                    reg0.Append("".PadRight(20, ' '));
                    // A text literal goes into a 20-column area that the other branch leaves
                    // blank.
                    reg0.Append("REMESSA-PRODUCAO".PadRight(20, ' '));
                    reg0.Append("".PadRight(4, ' '));
                    reg0.Append("".PadRight(25, ' '));
                }
                else
                {
                    reg0.Append(configuracoes_banco.Banco_selecionado.PadLeft(3, '0'));
                    reg0.Append("0000");
                    reg0.Append("0");
                    reg0.Append("".PadLeft(9, ' '));
                    reg0.Append(tipo_inscricao_emitente);
                    reg0.Append(cnpj_emitente.PadLeft(14, '0'));
                    // Other lengths: the convenio is zero-padded on the left to 16 here and
                    // right-padded with zeros to 14 two fields later. "1234567" gives
                    // "0000000001234567" and "12345670000000". The total is
                    // 3+4+1+9+1+14+16+4+5+1+14+30+30+10+1+8+6+6+3+5+20+20+29 = 240.
                    reg0.Append(configuracoes_banco.Codigo_convenio.PadLeft(16, '0'));
                    reg0.Append("".PadLeft(4, ' '));
                    reg0.Append(configuracoes_banco.Agencia_selecionada.Trim().PadLeft(5, '0'));
                    reg0.Append(configuracoes_banco.Dac_agencia_selecionada.PadLeft(1, '0'));
                    // Right-padding with '0' puts the zeros after the digits, so the value keeps
                    // its leading columns; a convenio longer than 14 lengthens the line.
                    reg0.Append(configuracoes_banco.Codigo_convenio.PadRight(14, '0'));
                    reg0.Append(nome_emitente.Length > 30 ? padrao.utilitarios.RemoverAcentos(nome_emitente.Substring(0, 30)) : padrao.utilitarios.RemoverAcentos(nome_emitente).PadLeft(30, ' '));
                    reg0.Append("CAIXA ECONOMICA FEDERAL".PadRight(30, ' '));
                    reg0.Append("".PadLeft(10, ' '));
                    reg0.Append("1");
                    reg0.Append(DateTime.Now.ToString("ddMMyyyy"));
                    reg0.Append(DateTime.Now.ToString("HHmmss"));
                    reg0.Append(sequencia_remessa.ToString().PadLeft(6, '0'));
                    reg0.Append("030");
                    reg0.Append("00000");
                    reg0.Append("".PadRight(20, ' '));
                    reg0.Append("".PadRight(20, ' '));
                    reg0.Append("".PadRight(29, ' '));
                }
                if (reg0.Length != 240)
                    throw new Exception("A linha header da Caixa é diferente de 240.");
                return reg0.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Writes the issuer number and Cod_transmissao in 15 zero-padded digits each, then 25
        /// blanks, the name, a bank literal, the date, six blanks where other 240 headers carry the
        /// time, the sequence and literal 040: 3+4+1+8+1+15+15+25+30+30+10+1+8+6+6+3+74 = 240.
        /// </summary>
        public string header_santander_240()
        {
            try
            {
                StringBuilder reg0 = new StringBuilder();
                reg0.Remove(0, reg0.Length);
                reg0.Append(configuracoes_banco.Banco_selecionado.PadLeft(3, '0'));
                reg0.Append("0000");
                // Appending the integer 0 writes "0"; the integer 1 appended further down writes
                // "1".
                reg0.Append(0);
                reg0.Append("".PadRight(8, ' '));
                reg0.Append(tipo_inscricao_emitente);
                // The issuer number gets 15 columns here instead of 14, so an 11-digit number gets
                // four leading zeros.
                reg0.Append(cnpj_emitente.PadLeft(15, '0'));
                reg0.Append(configuracoes_banco.Cod_transmissao.PadLeft(15, '0'));
                reg0.Append("".PadRight(25, ' '));
                reg0.Append(nome_emitente.Length > 30 ? padrao.utilitarios.RemoverAcentos(nome_emitente.Substring(0, 30)) : padrao.utilitarios.RemoverAcentos(nome_emitente).PadLeft(30, ' '));
                reg0.Append("Banco Santander".ToString().PadRight(30, ' '));
                reg0.Append("".PadLeft(10, ' '));
                reg0.Append(1);
                reg0.Append(DateTime.Now.Date.ToString("ddMMyyyy"));
                reg0.Append("".PadRight(6, ' '));
                reg0.Append(sequencia_remessa.ToString().PadLeft(6, '0'));
                reg0.Append("040");
                reg0.Append("".PadRight(74, ' '));
                if (reg0.Length != 240)
                    throw new Exception("A linha header do Santander é diferente de 240.");
                return reg0.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Writes the bank, batch and type, the issuer type and a number space-padded to 14, 20
        /// blanks, then the agency in five digits, its digit, the account in twelve and its digit,
        /// followed by the names, date, time, sequence, literal 081 and blanks:
        /// 3+4+1+9+1+14+20+5+1+12+1+1+30+30+10+1+8+6+6+3+5+20+20+29 = 240 with one-character
        /// digits.
        /// </summary>
        public string header_sicoob_240()
        {
            try
            {
                StringBuilder reg0 = new StringBuilder();
                reg0.Append(configuracoes_banco.Banco_selecionado);
                reg0.Append("0000");
                reg0.Append("0");
                reg0.Append("".PadRight(9, ' '));
                reg0.Append(tipo_inscricao_emitente);
                reg0.Append(cnpj_emitente.ToString().PadRight(14, ' '));
                reg0.Append("".PadRight(20, ' '));
                reg0.Append(configuracoes_banco.Agencia_selecionada.PadLeft(5, '0'));
                // The check digits are appended without a width, so an empty or two-character
                // digit shifts the line and fails the 240 check.
                reg0.Append(configuracoes_banco.Dac_agencia_selecionada);
                reg0.Append(configuracoes_banco.Conta_selecionada.PadLeft(12, '0'));
                // PadRight(0) pads nothing, so the account digit goes in exactly as stored.
                reg0.Append(configuracoes_banco.Dac_conta_selecionado.PadRight(0, ' '));
                reg0.Append("0");
                reg0.Append(nome_emitente.Length > 30 ? padrao.utilitarios.RemoverAcentos(nome_emitente.Substring(0, 30)) : padrao.utilitarios.RemoverAcentos(nome_emitente).PadLeft(30, ' '));
                reg0.Append("SICOOB".ToString().PadRight(30, ' '));
                reg0.Append("".PadRight(10, ' '));
                reg0.Append("1");
                reg0.Append(DateTime.Now.Date.ToString("ddMMyyyy"));
                reg0.Append(DateTime.Now.ToString("HHmmss").ToString().PadRight(6, ' '));
                reg0.Append(sequencia_remessa.ToString().PadLeft(6, '0'));
                reg0.Append("081");
                reg0.Append("0".PadLeft(5, '0'));
                reg0.Append("".PadRight(20, ' '));
                reg0.Append("".PadLeft(20, ' '));
                reg0.Append("".PadRight(29, ' '));
                if (reg0.Length != 240)
                    throw new Exception("A linha header do Sicoob é diferente de 240.");
                return reg0.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Same field layout as header_sicoob_240, except that the 20 columns after the issuer
        /// number carry Codigo_convenio right-padded with spaces, and the five columns after 081
        /// hold the literal 01600 instead of zeros.
        /// </summary>
        public string header_sicredi_240()
        {
            try
            {
                StringBuilder reg0 = new StringBuilder();
                reg0.Append(configuracoes_banco.Banco_selecionado);
                reg0.Append("0000");
                reg0.Append("0");
                reg0.Append("".PadRight(9, ' '));
                reg0.Append(tipo_inscricao_emitente);
                reg0.Append(cnpj_emitente.ToString().PadRight(14, ' '));
                // A convenio longer than 20 is not cut and makes the line longer than 240.
                reg0.Append(configuracoes_banco.Codigo_convenio.PadRight(20, ' '));
                reg0.Append(configuracoes_banco.Agencia_selecionada.PadLeft(5,'0'));
                reg0.Append(configuracoes_banco.Dac_agencia_selecionada);
                reg0.Append(configuracoes_banco.Conta_selecionada.PadLeft(12, '0'));
                reg0.Append(configuracoes_banco.Dac_conta_selecionado.PadRight(0, ' '));
                reg0.Append("0");
                reg0.Append(nome_emitente.Length > 30 ? padrao.utilitarios.RemoverAcentos(nome_emitente.Substring(0, 30)) : padrao.utilitarios.RemoverAcentos(nome_emitente).PadLeft(30, ' '));
                reg0.Append("SICREDI".ToString().PadRight(30, ' '));
                reg0.Append("".PadRight(10, ' '));
                reg0.Append("1");
                reg0.Append(DateTime.Now.Date.ToString("ddMMyyyy"));
                reg0.Append(DateTime.Now.ToString("HHmmss").ToString().PadRight(6, ' '));
                reg0.Append(sequencia_remessa.ToString().PadLeft(6, '0'));
                reg0.Append("081");
                reg0.Append("01600".PadLeft(5,'0'));
                reg0.Append("".PadRight(20, ' '));
                reg0.Append("".PadLeft(20, ' '));
                reg0.Append("".PadRight(29, ' '));
                if (reg0.Length != 240)
                    throw new Exception("A linha header do Sicoob é diferente de 240.");
                return reg0.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        #endregion

        #region HEADER_LOTE
        public string header_lote_itau_240()
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                // Builds the header for batch 0001 with record type 1, operation R, service 01 and
                // layout literal 030, followed by the issuer type and its 15-digit number, the
                // agency, account and digit, the name, 80 blanks, the remittance number, the date
                // and eight zeros: 3+4+1+1+2+2+3+1+1+15+20+1+4+1+7+5+1+1+30+80+8+8+8+33 = 240.
                reg1.Append(configuracoes_banco.Banco_selecionado.PadLeft(3,'0'));
                reg1.Append("0001");
                reg1.Append("1");
                reg1.Append("R");
                reg1.Append("01");
                // "0".PadLeft(2, ' ') writes a space followed by 0, right-aligned in the two
                // columns.
                reg1.Append("0".PadLeft(2, ' '));
                reg1.Append("030");
                reg1.Append("".PadRight(1, ' '));
                reg1.Append(tipo_inscricao_emitente);
                reg1.Append(cnpj_emitente.ToString().PadLeft(15, '0'));
                reg1.Append("".PadRight(20, ' '));
                reg1.Append("0".PadLeft(1, ' '));
                reg1.Append(configuracoes_banco.Agencia_selecionada.ToString().PadLeft(4, '0'));
                reg1.Append("".PadRight(1, ' '));
                // "0".PadRight(7, '0') writes seven zeros.
                reg1.Append("0".ToString().PadRight(7, '0'));
                reg1.Append(configuracoes_banco.Conta_selecionada.ToString().PadLeft(5, '0'));
                reg1.Append("".PadRight(1, ' '));
                // The account digit is appended bare, so it must be exactly one character.
                reg1.Append(configuracoes_banco.Dac_conta_selecionado);
                reg1.Append(nome_emitente.Length > 30 ? padrao.utilitarios.RemoverAcentos(nome_emitente.Substring(0, 30)) : padrao.utilitarios.RemoverAcentos(nome_emitente).PadLeft(30, ' '));
                reg1.Append("".PadRight(80, ' '));
                // The remittance number in eight digits, for example 42 becomes 00000042.
                reg1.Append(sequencia_remessa.ToString().PadLeft(8, '0'));
                reg1.Append(DateTime.Now.Date.ToString("ddMMyyyy"));
                reg1.Append("00000000");
                reg1.Append("".PadRight(33, ' '));
                if (reg1.Length != 240)
                    throw new Exception("A linha header do lote do Itáu é diferente de 240.");
                return reg1.ToString();

            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Rebuilds the same convenio-plus-carteira block as header_banco_do_brasil_240 (see there
        /// for a worked value) and writes it after the 15-digit issuer number. It then writes the
        /// agency in 5, its digit, the account in 12, its digit, a blank, the name, two 40-blank
        /// areas, the sequence in 8, the date, zeros and blanks:
        /// 3+4+1+1+2+2+3+1+1+15+20+5+1+12+1+1+30+40+40+8+8+8+33 = 240.
        /// </summary>
        public string header_lote_banco_do_brasil_240()
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                string[] carteiras_split;
                string conta_codigo_convenio = "";
                carteiras_split = configuracoes_banco.Carteira_selecionada.Split('-');

                // Same branching as the file header: a carteira containing '-' contributes its
                // first two parts without the hyphen, and otherwise the whole carteira follows the
                // literal.
                if (carteiras_split.Length > 1)
                    conta_codigo_convenio = configuracoes_banco.Codigo_convenio.PadLeft(9, '0') + "0014" + carteiras_split[0].ToString() + carteiras_split[1].ToString();
                else
                    conta_codigo_convenio = configuracoes_banco.Codigo_convenio.PadLeft(9, '0') + "0014" + configuracoes_banco.Carteira_selecionada;

                reg1.Append(configuracoes_banco.Banco_selecionado.PadLeft(3,'0'));
                reg1.Append("0001");
                reg1.Append("1");
                reg1.Append("R");
                reg1.Append("01");
                reg1.Append("00");
                reg1.Append("020");
                reg1.Append(" ");
                reg1.Append(tipo_inscricao_emitente);
                reg1.Append(cnpj_emitente.PadLeft(15, '0'));
                reg1.Append(conta_codigo_convenio.PadRight(20, ' '));
                reg1.Append(configuracoes_banco.Agencia_selecionada.Trim().PadLeft(5, '0'));
                reg1.Append(configuracoes_banco.Dac_agencia_selecionada.ToString());
                reg1.Append(configuracoes_banco.Conta_selecionada.Trim().PadLeft(12, '0'));
                reg1.Append(configuracoes_banco.Dac_conta_selecionado.ToString());
                reg1.Append(" ");
                // A short name is left-aligned here with trailing spaces, unlike the right-aligned
                // name in the matching file header.
                reg1.Append(nome_emitente.Length > 30 ? padrao.utilitarios.RemoverAcentos(nome_emitente.Substring(0, 30)) : padrao.utilitarios.RemoverAcentos(nome_emitente).PadRight(30));
                reg1.Append("".PadRight(40, ' '));
                reg1.Append("".PadRight(40, ' '));
                reg1.Append(sequencia_remessa.ToString().PadLeft(8, '0'));
                reg1.Append(DateTime.Now.ToString("ddMMyyyy"));
                reg1.Append("00000000");
                reg1.Append("".PadRight(33, ' '));
                if (reg1.Length != 240)
                    throw new Exception("A linha header do lote do Banco do Brasil é diferente de 240.");
                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        public string header_lote_caixa_240()
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                // Six-character case: the convenio appears twice, once right after the issuer
                // number and again after the agency digit, each space-padded to six. The total is
                // 3+4+1+1+2+2+3+1+1+15+6+14+5+1+6+7+1+30+40+40+8+8+8+33 = 240.
                if (configuracoes_banco.Codigo_convenio.Length == 6)
                {

                    reg1.Append(configuracoes_banco.Banco_selecionado.PadLeft(3, '0'));
                    reg1.Append("0001");
                    reg1.Append("1");
                    reg1.Append("R");
                    reg1.Append("01");
                    reg1.Append("".PadLeft(2, '0'));
                    reg1.Append("030");
                    reg1.Append(" ");
                    reg1.Append(tipo_inscricao_emitente);
                    reg1.Append(cnpj_emitente.PadLeft(15, '0'));
                    reg1.Append(configuracoes_banco.Codigo_convenio.PadRight(6, ' '));
                    reg1.Append("0".PadLeft(14, '0'));
                    reg1.Append(configuracoes_banco.Agencia_selecionada.Trim().PadLeft(5, '0'));
                    reg1.Append(configuracoes_banco.Dac_agencia_selecionada.ToString().PadLeft(1, '0'));
                    reg1.Append(configuracoes_banco.Codigo_convenio.PadRight(6, ' '));
                    reg1.Append("".PadLeft(7, '0'));
                    reg1.Append("0");
                    reg1.Append(nome_emitente.Length > 30 ? padrao.utilitarios.RemoverAcentos(nome_emitente.Substring(0, 30)) : padrao.utilitarios.RemoverAcentos(nome_emitente).PadLeft(30, ' '));
                    reg1.Append("".PadLeft(40, ' '));
                    reg1.Append("".PadLeft(40, ' '));
                    reg1.Append(sequencia_remessa.ToString().PadLeft(8, '0'));
                    reg1.Append(DateTime.Now.ToString("ddMMyyyy"));
                    reg1.Append("00000000");
                    reg1.Append("".PadRight(33, ' '));
                }
                else
                {
                    reg1.Append(configuracoes_banco.Banco_selecionado.PadLeft(3, '0'));
                    reg1.Append("0001");
                    reg1.Append("1");
                    reg1.Append("R");
                    reg1.Append("01");
                    reg1.Append("".PadLeft(2, '0'));
                    // The other branch uses layout literal 020 instead of 030 and puts the
                    // convenio in 16 columns followed by four zeros. The sum matches the first
                    // branch only while the convenio fits in the six-column slot after the agency
                    // digit.
                    reg1.Append("020");
                    reg1.Append(" ");
                    reg1.Append(tipo_inscricao_emitente);
                    reg1.Append(cnpj_emitente.PadLeft(15, '0'));
                    // Space-padded on the right, so "12345" fills the first five of the 16
                    // columns.
                    reg1.Append(configuracoes_banco.Codigo_convenio.PadRight(16, ' '));
                    reg1.Append("0".PadLeft(4, '0'));
                    reg1.Append(configuracoes_banco.Agencia_selecionada.Trim().PadLeft(5, '0'));
                    reg1.Append(configuracoes_banco.Dac_agencia_selecionada.ToString().PadLeft(1, '0'));
                    reg1.Append(configuracoes_banco.Codigo_convenio.PadRight(6, ' '));
                    reg1.Append("".PadLeft(7, '0'));
                    reg1.Append("0");
                    reg1.Append(nome_emitente.Length > 30 ? padrao.utilitarios.RemoverAcentos(nome_emitente.Substring(0, 30)) : padrao.utilitarios.RemoverAcentos(nome_emitente).PadLeft(30, ' '));
                    reg1.Append("".PadLeft(40, ' '));
                    reg1.Append("".PadLeft(40, ' '));
                    reg1.Append(sequencia_remessa.ToString().PadLeft(8, '0'));
                    reg1.Append(DateTime.Now.ToString("ddMMyyyy"));
                    reg1.Append("00000000");
                    reg1.Append("".PadRight(33, ' '));
                }
                if (reg1.Length != 240)
                    throw new Exception("A linha header do lote da Caixa é diferente de 240.");
                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// A batch header that puts Cod_transmissao, zero-padded to 15, after 20 blanks in place of
        /// the agency and account: 3+4+1+1+2+2+3+1+1+15+20+15+5+30+40+40+8+8+41 = 240.
        /// </summary>
        public string header_lote_santander_240()
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                // The bank value is trimmed before padding, so stray spaces in the setting do not
                // push the field past three columns.
                reg1.Append(configuracoes_banco.Banco_selecionado.Trim().PadLeft(3,'0'));
                reg1.Append("0001");
                reg1.Append(1);
                reg1.Append("R");
                reg1.Append("01");
                reg1.Append("".PadRight(2, ' '));
                reg1.Append("030");
                reg1.Append("".PadRight(1, ' '));
                reg1.Append(tipo_inscricao_emitente);
                reg1.Append(cnpj_emitente.PadLeft(15, '0'));
                reg1.Append("".PadRight(20, ' '));
                reg1.Append(configuracoes_banco.Cod_transmissao.PadLeft(15, '0'));
                reg1.Append("".PadRight(5, ' '));
                reg1.Append(nome_emitente.Length > 30 ? padrao.utilitarios.RemoverAcentos(nome_emitente.Substring(0, 30)) : padrao.utilitarios.RemoverAcentos(nome_emitente).PadLeft(30, ' '));
                reg1.Append("".PadRight(40, ' '));
                reg1.Append("".PadRight(40, ' '));
                reg1.Append(sequencia_remessa.ToString().PadLeft(8, '0'));
                reg1.Append(DateTime.Now.Date.ToString("ddMMyyyy"));
                reg1.Append("".PadRight(41, ' '));
                if (reg1.Length != 240)
                    throw new Exception("A linha header do lote do Itáu é diferente de 240.");
                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Uses the same widths as header_lote_banco_do_brasil_240, but with layout literal 040, 20
        /// blanks where that method writes the convenio block, and an agency and account that are
        /// not trimmed before padding.
        /// </summary>
        public string header_lote_sicoob_240()
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                reg1.Append(configuracoes_banco.Banco_selecionado.PadLeft(3,'0'));
                // "1".PadLeft(4, '0') gives batch number 0001, the same literal the other batch
                // headers write directly.
                reg1.Append("1".ToString().PadLeft(4, '0'));
                reg1.Append("1");
                reg1.Append("R");
                reg1.Append("01");
                reg1.Append("".PadRight(2, ' '));
                reg1.Append("040");
                reg1.Append("".PadRight(1, ' '));
                reg1.Append(tipo_inscricao_emitente);
                reg1.Append(cnpj_emitente.ToString().PadLeft(15, '0'));
                reg1.Append("".PadRight(20, ' '));
                reg1.Append(configuracoes_banco.Agencia_selecionada.PadLeft(5, '0'));
                // The check digits are appended bare, so each must be one character for the total
                // of 240.
                reg1.Append(configuracoes_banco.Dac_agencia_selecionada);
                reg1.Append(configuracoes_banco.Conta_selecionada.PadLeft(12, '0'));
                reg1.Append(configuracoes_banco.Dac_conta_selecionado);
                reg1.Append("".PadRight(1, ' '));
                reg1.Append(nome_emitente.Length > 30 ? padrao.utilitarios.RemoverAcentos(nome_emitente.Substring(0, 30)) : padrao.utilitarios.RemoverAcentos(nome_emitente).PadLeft(30, ' '));
                reg1.Append("".PadRight(40, ' '));
                reg1.Append("".PadRight(40, ' '));
                reg1.Append(sequencia_remessa.ToString().PadLeft(8, '0'));
                reg1.Append(DateTime.Now.Date.ToString("ddMMyyyy"));
                reg1.Append("0".PadLeft(8, '0'));
                reg1.Append("".PadRight(33, ' '));
                if (reg1.Length != 240)
                    throw new Exception("A linha header do lote do Sicoob, é diferente de 240.");
                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Like header_lote_sicoob_240, but Codigo_convenio fills the 20-column slot. Where the
        /// other batch headers write the remittance number this one writes eight zeros, and the
        /// date is written twice, filling the 16 columns that others fill with the date and zeros.
        /// </summary>
        public string header_lote_sicredi_240()
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                reg1.Append(configuracoes_banco.Banco_selecionado.PadLeft(3, '0'));
                reg1.Append("1".ToString().PadLeft(4, '0'));
                reg1.Append("1");
                reg1.Append("R");
                reg1.Append("01");
                reg1.Append("".PadRight(2, ' '));
                reg1.Append("040");
                reg1.Append("".PadRight(1, ' '));
                reg1.Append(tipo_inscricao_emitente);
                reg1.Append(cnpj_emitente.ToString().PadLeft(15, '0'));
                reg1.Append(configuracoes_banco.Codigo_convenio.PadRight(20, ' '));
                reg1.Append(configuracoes_banco.Agencia_selecionada.PadLeft(5, '0'));
                reg1.Append(configuracoes_banco.Dac_agencia_selecionada);
                reg1.Append(configuracoes_banco.Conta_selecionada.PadLeft(12, '0'));
                reg1.Append(configuracoes_banco.Dac_conta_selecionado);
                reg1.Append("".PadRight(1, ' '));
                reg1.Append(nome_emitente.Length > 30 ? padrao.utilitarios.RemoverAcentos(nome_emitente.Substring(0, 30)) : padrao.utilitarios.RemoverAcentos(nome_emitente).PadLeft(30, ' '));
                reg1.Append("".PadRight(40, ' '));
                reg1.Append("".PadRight(40, ' '));
                reg1.Append("00000000");
                reg1.Append(DateTime.Now.Date.ToString("ddMMyyyy"));
                reg1.Append(DateTime.Now.Date.ToString("ddMMyyyy"));
                reg1.Append("".PadRight(33, ' '));
                if (reg1.Length != 240)
                    throw new Exception("A linha header do lote do Sicoob, é diferente de 240.");
                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        #endregion

        #region DETALHE_ENTRADA
        /// <summary>
        /// Builds one 400-column detail line for a title. The carteira selects a one-character
        /// identifier. For the occurrence codes in no_tipo, most title, issuer and charge fields
        /// are blanked or zeroed before the common field list is written, and that blanking is
        /// written into the title, financial and client objects passed in. The fields total 400
        /// with a one-character account digit and aceite, a four-character Cod_instr_cancelada, an
        /// eight-character CEP and a two-character state.
        /// </summary>
        public string detalhe_itau_400(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, csDados_Clientes dados, int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                // The local copies hide the instance fields, so the blanking below changes only
                // this line and not later lines built by the same instance.
                string tipo_inscricao_emitente = this.tipo_inscricao_emitente, cnpj_emitente = this.cnpj_emitente;

                // The identifier defaults to I; carteiras 147, 150 and 191 select E, U and 1. Any
                // other carteira keeps I.
                string ident_banco = "I";
                if (configuracoes_banco.Carteira_selecionada == "147")
                    ident_banco = "E";
                if (configuracoes_banco.Carteira_selecionada == "150")
                    ident_banco = "U";
                if (configuracoes_banco.Carteira_selecionada == "191")
                    ident_banco = "1";

                // These occurrence codes get the reduced record. Code 01 is not in the list, so it
                // keeps every field.
                string[] no_tipo = { "02", "04", "05", "06", "07", "08", "09", "10", "11", "18", "31", "34", "35", "37", "38", "47" };

                // Both dates are formatted here so that the branch below can replace the text with
                // zeros without touching the title's DateTime values.
                string vencto = cstitulo.Vencimento.ToString("ddMMyy");

                string emissao = cstitulo.Emissao.ToString("ddMMyy");
                // Contains is the LINQ extension on the array, so it matches whole strings
                // exactly: "2" does not match "02".
                if (no_tipo.Contains(cstitulo.Tipo_ocorrencia))
                {
                    // Seu_numero is emptied on the caller's title, so both the 25-column and the
                    // 10-column document fields become blanks. The issuer type and number become
                    // zeros only in the local copies.
                    cstitulo.Seu_numero = "";
                    tipo_inscricao_emitente = "0";
                    cnpj_emitente = "0";
                    // Both date strings become six zeros for every code in the list.
                    vencto = "0".PadLeft(6, '0');
                    emissao = "0".PadLeft(6, '0');
                    cstitulo.Especie = "";
                    if (cstitulo.Tipo_ocorrencia != "06")
                        vencto = "000000";
                    // The instruction, juros, desconto and multa codes are set to zeros on the
                    // caller's objects. This also drives the conditional fields below: desconto 0
                    // writes a zero date, and juros 0 writes the due date from
                    // cstitulo.Vencimento, which this branch leaves unchanged.
                    cstitulo.Cod_instrucao1 = "00";
                    cstitulo.Cod_instrucao2 = "00";
                    financ_cliente.Cod_juros = "0";
                    financ_cliente.Cod_desconto = "0";
                    financ_cliente.Cod_multa = "0";
                    if (cstitulo.Tipo_ocorrencia != "09")
                        if (cstitulo.Tipo_ocorrencia == "10")
                            if (cstitulo.Tipo_ocorrencia == "11")
                                financ_cliente.Cod_protesto = "0";
                    // For code 31 the Campo_alterar text decides what to clear. A value change or
                    // a CNPJ change empties the address fields, and a CNPJ change also zeroes the
                    // client type and number. Either address change zeroes the value. Any other
                    // text leaves the data as it is.
                    if (cstitulo.Tipo_ocorrencia == "31")
                    {
                        switch (cstitulo.Campo_alterar)
                        {
                            case "VALOR DO TITULO":
                                dados.Endereco_cliente = "";
                                dados.Bairro_cliente = "";
                                dados.Cidade_cliente = "";
                                dados.Estado_cliente = "";
                                dados.Cep_cliente = "0";
                                break;
                            case "CNPJ":
                                dados.Tipo_inscricao = "0";
                                dados.Cnpj_cliente = "0";
                                dados.Endereco_cliente = "";
                                dados.Bairro_cliente = "";
                                dados.Cidade_cliente = "";
                                dados.Estado_cliente = "";
                                dados.Cep_cliente = "0";
                                break;
                            case "TODOS OS DADOS DE ENDERECO":
                                cstitulo.Valor = 0.0;
                                break;
                            case "ENDEREÇO":
                                cstitulo.Valor = 0.0;
                                break;
                        }
                    }
                    // Code 35 sends a zero value, which the value field below writes as 13 zeros.
                    if (cstitulo.Tipo_ocorrencia == "35")
                        cstitulo.Valor = 0.0;
                }
                reg1 = new StringBuilder();
                reg1.Append("1");
                // The issuer type in two digits: "2" becomes "02", and the blanked "0" becomes
                // "00".
                reg1.Append(tipo_inscricao_emitente.PadLeft(2, '0'));
                reg1.Append(cnpj_emitente.PadLeft(14, '0'));
                reg1.Append(configuracoes_banco.Agencia_selecionada.PadLeft(4, '0'));
                reg1.Append("00");
                reg1.Append(configuracoes_banco.Conta_selecionada.PadLeft(5, '0'));
                reg1.Append(configuracoes_banco.Dac_conta_selecionado);
                reg1.Append("".PadLeft(4, ' '));
                reg1.Append(cstitulo.Cod_instr_cancelada);
                // Seu_numero fills 25 columns with trailing spaces; Nosso_numero is then
                // zero-padded to eight, so "1234" becomes "00001234".
                reg1.Append(cstitulo.Seu_numero.ToString().PadRight(25, ' '));
                reg1.Append(cstitulo.Nosso_numero.PadLeft(8, '0'));
                reg1.Append("0".PadRight(13, '0'));
                // The carteira is zero-padded to three, for example "9" becomes "009".
                reg1.Append(configuracoes_banco.Carteira_selecionada.PadLeft(3, '0'));
                reg1.Append("".PadRight(21, ' '));
                reg1.Append(ident_banco);
                // The occurrence is zero-padded to two, so "1" becomes "01".
                reg1.Append(cstitulo.Tipo_ocorrencia.ToString().PadLeft(2, '0'));
                reg1.Append(cstitulo.Seu_numero.Trim().PadRight(10, ' '));
                reg1.Append(vencto);
                // The value in cents. N2 rounds to two decimals and groups thousands by the
                // current culture, and both separators are then removed: 1234.5 becomes "1.234,50"
                // or "1,234.50", then "123450", then "0000000123450".
                reg1.Append((Convert.ToDouble(cstitulo.Valor)).ToString("N2").Replace(",", "").Replace(".", "").Trim().PadLeft(13, '0'));
                // Appended bare, so the bank value must be three characters.
                reg1.Append(configuracoes_banco.Banco_selecionado);
                reg1.Append("0".PadLeft(5, '0'));//Agência Cobrança
                // Only the first two characters of Especie_documento are used; a shorter value
                // makes Substring throw, and the catch logs it.
                reg1.Append(configuracoes_banco.Especie_documento.Substring(0, 2));
                reg1.Append(configuracoes_banco.Aceite);
                reg1.Append(emissao);
                // The instruction codes are appended without padding, so each needs two characters
                // for the total to reach 400.
                reg1.Append(cstitulo.Cod_instrucao1.ToString());
                reg1.Append(cstitulo.Cod_instrucao2.ToString());
                // Juros code 2 writes 13 zeros; any other code writes Valor_juros with its
                // separators removed. The string is used as stored, so "2,50" gives 250 while
                // "2,5" gives 25; it has to carry two decimals to read as cents.
                reg1.Append(financ_cliente.Cod_juros.ToString() == "2" ? "0".PadLeft(13, '0') : financ_cliente.Valor_juros.ToString().Replace(",", "").Replace(".", "").Trim().PadLeft(13, '0'));
                // A desconto date is written only when Cod_desconto is not 0, and that date is the
                // due date.
                reg1.Append(financ_cliente.Cod_desconto == "0" ? "0".PadLeft(6, '0') : cstitulo.Vencimento.ToString("ddMMyy"));
                // Codes 1 and 2 put the desconto amount in this field, and codes 3, 4 and 5 put it
                // in the later 13-column field instead. For codes 1 to 5 exactly one of the two
                // carries the amount; for any other code both are zero.
                reg1.Append(financ_cliente.Cod_desconto == "1" || financ_cliente.Cod_desconto == "2" ? financ_cliente.Valor_desconto.Replace(",", "").Replace(".", "").Trim().PadLeft(13, '0') : "0".PadLeft(13, '0'));
                reg1.Append("".PadRight(13, '0'));//IOF
                reg1.Append(financ_cliente.Cod_desconto == "3" || financ_cliente.Cod_desconto == "4" || financ_cliente.Cod_desconto == "5" ? financ_cliente.Valor_desconto.Replace(",", "").Replace(".", "").Trim().PadLeft(13, '0') : "0".PadLeft(13, '0'));
                // The client type and number are zero-padded to 2 and 14, for example "1" and an
                // 11-digit number become "01" and three zeros plus the number.
                reg1.Append(dados.Tipo_inscricao.PadLeft(2, '0'));
                reg1.Append(dados.Cnpj_cliente.PadLeft(14, '0'));
                // A name over 30 characters is cut without removing accents; a shorter one is
                // padded and then passed through RemoverAcentos.
                reg1.Append(dados.Nome_cliente.ToString().Length > 30 ? dados.Nome_cliente.ToString().Substring(0, 30) : padrao.utilitarios.RemoverAcentos(dados.Nome_cliente.PadRight(30, ' ').ToString()));
                reg1.Append("".PadRight(10, ' '));
                reg1.Append(dados.Endereco_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente.Substring(0, 40)) : padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente).PadRight(40, ' '));
                // Accents are removed before the cut to 12, so the cut counts characters of the
                // stripped text.
                reg1.Append(dados.Bairro_cliente.Length > 12 ? padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente).Substring(0, 12) : padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente).PadRight(12, ' '));
                // The CEP is appended as stored, so it must be exactly eight characters.
                reg1.Append(dados.Cep_cliente);
                reg1.Append(dados.Cidade_cliente.Length > 15 ? padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente).Substring(0, 15) : padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente).PadRight(15, ' '));
                reg1.Append(dados.Estado_cliente);
                reg1.Append("".PadRight(30, ' '));//Sacador/Avalista
                reg1.Append("    ");
                // Juros code 3 writes six zeros; any other code writes the title's due date, read
                // from cstitulo.Vencimento and not from the local vencto.
                reg1.Append(financ_cliente.Cod_juros == "3" ? "0".PadLeft(6, '0') : cstitulo.Vencimento.ToString("ddMMyy"));
                // Protesto code 3 writes 00; otherwise Dias_protesto goes in two digits, for
                // example 5 becomes 05. A value of 100 or more would take three columns.
                reg1.Append(financ_cliente.Cod_protesto == "3" ? "00" : financ_cliente.Dias_protesto.ToString().PadLeft(2, '0'));
                reg1.Append(" ");
                // The caller's count is written as the line number in six digits, for example 2
                // becomes 000002.
                reg1.Append(cont_registros.ToString().PadLeft(6, '0'));

                if (reg1.Length != 400)
                    throw new Exception("A linha detalhe do Itáu, registro " + cont_registros.ToString() + " é diferente de 400.");

                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Builds a 400-column detail line. Nosso_numero is either zeroed, when the bank issues the
        /// slip, or parsed from a prefix/number-digit string, and occurrence 31 forces both
        /// instruction codes to 99. These changes are written into the caller's title. The fields
        /// total 400 with a two-character inscription type and especie and an eight-character CEP.
        /// </summary>
        public string detalhe_bradesco_400(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, csDados_Clientes dados, int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                // When the bank issues the slip, the number and digit become "0", so the 11-column
                // number field below is all zeros and the digit column holds 0.
                if (configuracoes_banco.Banco_emite_boleto)
                {
                    cstitulo.Nosso_numero = "0";
                    cstitulo.Dac_nosso_numero = "0";
                }
                else
                {
                    // Expects a '/' followed later by a '-': "09/12345678901-5" gives number
                    // "12345678901" and digit "5". A string without either separator makes index
                    // [1] throw, and the catch records it. After a successful call the title no
                    // longer holds the original string, so calling again with the same title
                    // fails.
                    string[] split_nosso_numero = cstitulo.Nosso_numero.Split('/');
                    string numeros = split_nosso_numero[1];
                    string[] vet_nosso_numero = numeros.Split('-');
                    cstitulo.Nosso_numero = vet_nosso_numero[0];
                    cstitulo.Dac_nosso_numero = vet_nosso_numero[1];
                }

                // Only occurrence 31 changes anything here. It overwrites both instruction codes,
                // which also makes the protest-days substitution below impossible for that
                // occurrence.
                switch (cstitulo.Tipo_ocorrencia)
                {
                    case "01": //Entrada
                        break;
                    case "31": //Inclusão de dados
                        cstitulo.Cod_instrucao1 = "99";
                        cstitulo.Cod_instrucao2 = "99";
                        break;
                }
                reg1.Append("1");
                reg1.Append("0".PadLeft(5, '0'));
                reg1.Append(" ");
                reg1.Append("0".PadLeft(5, '0'));//cobranca
                reg1.Append("0".PadLeft(7, '0'));
                reg1.Append(" ");
                reg1.Append("0");
                reg1.Append(configuracoes_banco.Carteira_selecionada.PadLeft(3, '0'));
                reg1.Append(configuracoes_banco.Agencia_selecionada.PadLeft(5, '0'));
                reg1.Append(configuracoes_banco.Conta_selecionada.PadLeft(7, '0'));
                reg1.Append(configuracoes_banco.Dac_conta_selecionado);
                reg1.Append(cstitulo.Seu_numero.ToString().PadRight(25, ' '));
                reg1.Append("0".PadLeft(3, '0'));
                // Multa code 2 writes Valor_multa in four columns, for example "2,00" becomes
                // "0200"; other codes write 0000. An amount of 100,00 or more needs five digits
                // and breaks the width.
                reg1.Append(financ_cliente.Cod_multa);
                reg1.Append(financ_cliente.Cod_multa == "2" ? financ_cliente.Valor_multa.Replace(",", "").Replace(".", "").PadLeft(4, '0') : "0".PadLeft(4, '0'));
                reg1.Append(cstitulo.Nosso_numero.PadLeft(11, '0'));
                reg1.Append(cstitulo.Dac_nosso_numero);
                // Desconto codes 3, 4 and 5 put the amount here in ten columns. Only commas are
                // stripped, so a value written with a dot keeps the dot.
                reg1.Append((financ_cliente.Cod_desconto == "3" || financ_cliente.Cod_desconto == "4" || financ_cliente.Cod_desconto == "5" ? financ_cliente.Valor_desconto.Replace(",", "") : "0").PadLeft(10, '0'));
                // Writes 1 when the bank issues the slip and 2 otherwise.
                reg1.Append(configuracoes_banco.Banco_emite_boleto ? "1" : "2");
                reg1.Append(configuracoes_banco.Banco_emite_boleto ? " " : " ");
                reg1.Append("".PadRight(10, ' '));
                reg1.Append(configuracoes_banco.Banco_emite_boleto ? " " : " ");
                reg1.Append(configuracoes_banco.Banco_emite_boleto ? " " : " ");
                reg1.Append("  ");
                // The occurrence is appended bare, so it must be two characters.
                reg1.Append(cstitulo.Tipo_ocorrencia);
                reg1.Append(cstitulo.Seu_numero.PadRight(10, ' '));
                reg1.Append(cstitulo.Vencimento.ToString("ddMMyy"));
                // The value in cents, formatted the same way as in detalhe_itau_400: 250 becomes
                // "250,00", then "0000000025000".
                reg1.Append(cstitulo.Valor.ToString("N2").Replace(",", "").Replace(".", "").PadLeft(13, '0'));
                reg1.Append("0".PadLeft(3, '0'));
                reg1.Append("0".PadLeft(5, '0'));
                reg1.Append(configuracoes_banco.Especie_documento);
                reg1.Append(configuracoes_banco.Aceite);
                reg1.Append(cstitulo.Emissao.ToString("ddMMyy"));
                reg1.Append(cstitulo.Cod_instrucao1.PadLeft(2, '0'));
                // When the first instruction is 06, the second instruction slot carries
                // Dias_protesto, so 10 days becomes "10"; otherwise it holds Cod_instrucao2. The
                // comparison uses the zero-padded form, so "6" also counts as 06.
                reg1.Append(cstitulo.Cod_instrucao1.PadLeft(2, '0') == "06" ? financ_cliente.Dias_protesto.ToString().PadLeft(2, '0') : cstitulo.Cod_instrucao2.PadLeft(2, '0')); 
                // Valor_juros with only commas stripped, zero-padded to 13, so "1,50" becomes
                // "0000000000150".
                reg1.Append((financ_cliente.Valor_juros).ToString().Replace(",", "").PadLeft(13, '0'));
                reg1.Append(Convert.ToDouble(financ_cliente.Valor_desconto) > 0 ? cstitulo.Vencimento.ToString("ddMMyy") : "0".PadLeft(6, '0'));
                reg1.Append((financ_cliente.Cod_desconto == "1" || financ_cliente.Cod_desconto == "2" ? financ_cliente.Valor_desconto.Replace(",", "") : "0").PadLeft(13, '0'));
                reg1.Append("0".PadLeft(13, '0'));//IOF
                reg1.Append("0".PadLeft(13, '0'));//Abatimento
                // The inscription type is appended bare and must be two characters.
                reg1.Append(dados.Tipo_inscricao);
                reg1.Append(dados.Cnpj_cliente.Length == 11 ? dados.Cnpj_cliente.ToString().PadLeft(14, '0') : dados.Cnpj_cliente.ToString().PadLeft(14, '0'));
                // The name is stripped of accents and then cut to 40 or padded to 40.
                reg1.Append(dados.Nome_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Nome_cliente).Substring(0, 40) : padrao.utilitarios.RemoverAcentos(dados.Nome_cliente).PadRight(40, ' '));
                reg1.Append(dados.Endereco_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente).Substring(0, 40) : padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente).PadRight(40, ' '));
                reg1.Append("".PadRight(12, ' '));
                reg1.Append(dados.Cep_cliente); 
                reg1.Append("".PadRight(60, ' '));//Sacador/Avalista
                reg1.Append(cont_registros.ToString().PadLeft(6, '0'));

                if (reg1.Length != 400)
                    throw new Exception("A linha detalhe do Bradesco, registro " + cont_registros.ToString() + " é diferente de 400.");

                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Builds the 400-column detail line. When the bank does not issue the slip, Nosso_numero
        /// must hold the number and digit separated by '-', and both parts are written back to the
        /// title. The fields reach 400 with a two-character carteira, occurrence, instructions,
        /// especie and inscription type.
        /// </summary>
        public string detalhe_caixa_400(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, csDados_Clientes dados, int cont_registros)
        {
            try
            {
                if (configuracoes_banco.Banco_emite_boleto)
                {
                    cstitulo.Nosso_numero = "0";
                    cstitulo.Dac_nosso_numero = "0";
                }
                else
                {
                    // The digit is read before Nosso_numero is overwritten, because the split
                    // needs the original string: "12345-6" gives digit "6" and number "12345". A
                    // string without '-' throws at [1], and so does a second call on the same
                    // title.
                    cstitulo.Dac_nosso_numero = cstitulo.Nosso_numero.Split('-')[1];
                    cstitulo.Nosso_numero = cstitulo.Nosso_numero.Split('-')[0];
                }
                StringBuilder reg1 = new StringBuilder();
                reg1.Append("1");
                reg1.Append(tipo_inscricao_emitente.PadLeft(2, '0'));
                reg1.Append(cnpj_emitente.PadLeft(14, '0'));
                // The agency (4), account (5) and digit are joined and right-aligned in 16
                // columns: agency "12", account "345" and digit "6" give "0012003456" preceded by
                // six spaces.
                reg1.Append((configuracoes_banco.Agencia_selecionada.PadLeft(4, '0') + configuracoes_banco.Conta_selecionada.Trim().PadLeft(5, '0') + configuracoes_banco.Dac_conta_selecionado.ToString()).PadLeft(16, ' '));
                reg1.Append("00");
                reg1.Append("00");
                reg1.Append(cstitulo.Seu_numero.PadRight(25, ' '));
                reg1.Append(cstitulo.Nosso_numero.PadLeft(11, '0'));
                reg1.Append("".PadRight(3, ' '));
                reg1.Append("".PadRight(30, ' '));
                reg1.Append(configuracoes_banco.Carteira_selecionada);
                reg1.Append(cstitulo.Tipo_ocorrencia);
                // Seu_numero is trimmed and right-padded with zeros, so "123" becomes
                // "1230000000".
                reg1.Append(cstitulo.Seu_numero.ToString().Trim().PadRight(10, '0'));
                reg1.Append(cstitulo.Vencimento.ToString("ddMMyy"));
                reg1.Append((cstitulo.Valor).ToString("N2").Replace(",", "").Replace(".", "").Trim().PadLeft(13, '0'));
                reg1.Append(configuracoes_banco.Banco_selecionado);
                // The agency is zero-padded to five here, one wider than in the joined block
                // above.
                reg1.Append(configuracoes_banco.Agencia_selecionada.Trim().PadLeft(5, '0'));
                reg1.Append(configuracoes_banco.Especie_documento);
                reg1.Append(configuracoes_banco.Aceite);
                reg1.Append(cstitulo.Emissao.ToString("ddMMyy"));
                reg1.Append(cstitulo.Cod_instrucao1);
                reg1.Append(cstitulo.Cod_instrucao2);
                // Valor_juros is written with both separators removed, in 13 columns; it must
                // already carry two decimals.
                reg1.Append(financ_cliente.Valor_juros.Replace(",", "").Replace(".", "").Trim().PadLeft(13, '0'));
                // The due date fills the desconto date field whether or not a desconto exists.
                reg1.Append(cstitulo.Vencimento.ToString("ddMMyy"));
                // Valor_desconto digits in 13 columns, written whatever Cod_desconto holds.
                reg1.Append(financ_cliente.Valor_desconto.Replace(",", "").Replace(".", "").Trim().PadLeft(13, '0'));
                reg1.Append("".PadLeft(13, '0'));
                reg1.Append("0000000000000");
                reg1.Append(dados.Tipo_inscricao);
                reg1.Append(dados.Cnpj_cliente.PadLeft(14, '0'));
                reg1.Append(dados.Nome_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Nome_cliente).Substring(0, 40) : padrao.utilitarios.RemoverAcentos(dados.Nome_cliente).PadRight(40, ' '));
                reg1.Append(dados.Endereco_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente).Substring(0, 40) : padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente).PadRight(40, ' '));
                reg1.Append(dados.Bairro_cliente.Length > 12 ? padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente).Substring(0, 12) : padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente).PadRight(12, ' '));
                // The CEP is zero-padded to eight, so a seven-digit value gets one leading zero.
                reg1.Append(dados.Cep_cliente.PadLeft(8, '0'));
                reg1.Append(dados.Cidade_cliente.Length > 15 ? padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente).Substring(0, 15) : padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente).PadRight(15, ' '));
                reg1.Append(dados.Estado_cliente);
                // The due date again, followed by Valor_multa digits in ten columns.
                reg1.Append(cstitulo.Vencimento.ToString("ddMMyy"));
                reg1.Append(financ_cliente.Valor_multa.Replace(",", "").Replace(".", "").Trim().PadLeft(10, '0'));
                reg1.Append("".PadRight(22, ' '));
                reg1.Append("00");
                // The protest days in two digits, after the literal 00.
                reg1.Append(financ_cliente.Dias_protesto.ToString().PadLeft(2, '0'));
                reg1.Append("1");
                reg1.Append(cont_registros.ToString().PadLeft(6, '0'));

                if (reg1.Length != 400)
                    throw new Exception("A linha detalhe da Caixa, registro " + cont_registros.ToString() + " é diferente de 400.");

                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Builds a 400-column detail line with record type 7. It splits the carteira setting into
        /// a two-character carteira and a variation, converts the especie code through
        /// converteEspecie and turns a percentage desconto into an amount. The total is
        /// 1+2+14+4+1+8+1+7+25+17+2+2+3+1+3+3+1+6+5+2+2+10+6+13+3+4+1+2+1+6+2+2+13+6+13+13+13+2+14+37+3+40+12+8+15+2+40+2+1+6
        /// = 400.
        /// </summary>
        public string detalhe_banco_do_brasil_400(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, csDados_Clientes Dados, int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                // "17-019" gives carteira "17" and variation "019", taken from index 3 onward so
                // the separator is skipped. A carteira shorter than three characters makes
                // Substring(3) throw.
                string carteira = configuracoes_banco.Carteira_selecionada.Substring(0, 2);
                string variacao = configuracoes_banco.Carteira_selecionada.Substring(3);
                string especie_documento = "";
                if (configuracoes_banco.Carteira_selecionada == "31")
                    especie_documento = "SD";
                else if (configuracoes_banco.Carteira_selecionada == "12")
                    especie_documento = "AIU";
                else
                    especie_documento = "AI";
                string ident_operacao = "";
                if (carteira == "11" || carteira == "17")
                    ident_operacao = "";

                // Desconto codes 1 and 2 write the due date, codes 3 to 5 write the literal
                // 777777, and any other code writes six zeros into the discount-date column.
                string cod_desconto_converte = "";
                if (financ_cliente.Cod_desconto == "1" || financ_cliente.Cod_desconto == "2")
                    cod_desconto_converte = cstitulo.Vencimento.ToString("ddMMyy");
                else if (financ_cliente.Cod_desconto == "3" || financ_cliente.Cod_desconto == "4" || financ_cliente.Cod_desconto == "5")
                    cod_desconto_converte = "777777";
                else
                    cod_desconto_converte = "0".PadLeft(6, '0');

                // For code 2, Valor_desconto is treated as a percentage of the title value and
                // replaced by the amount. A value of 200 with "5" gives Math.Round(200 × 0.05, 2)
                // = 10, stored as "10,00" or "10.00" and written below as 0000000001000. The
                // replacement is made on the caller's object, so a second call would apply the
                // percentage to the amount.
                if (financ_cliente.Cod_desconto == "2")
                {
                    financ_cliente.Valor_desconto = (Math.Round(Convert.ToDouble(cstitulo.Valor) * (Convert.ToDouble(financ_cliente.Valor_desconto) / 100), 2)).ToString("n2");
                }


                reg1.Append("7");
                reg1.Append(tipo_inscricao_emitente.ToString().PadLeft(2, '0'));
                reg1.Append(cnpj_emitente.ToString().PadLeft(14, '0'));
                reg1.Append(configuracoes_banco.Agencia_selecionada.ToString().PadLeft(4, '0'));
                reg1.Append(configuracoes_banco.Dac_agencia_selecionada.PadLeft(1));
                reg1.Append(configuracoes_banco.Conta_selecionada.ToString().PadLeft(8, '0'));
                reg1.Append(configuracoes_banco.Dac_conta_selecionado.PadLeft(1));
                reg1.Append(configuracoes_banco.Codigo_convenio.ToString().PadLeft(7, '0'));
                reg1.Append(cstitulo.Seu_numero.ToString().PadRight(25, ' '));
                // Nosso_numero "0" writes 17 zeros. Any other value must be at least 17 characters
                // long and only its first 17 are used; a shorter value makes Substring throw.
                reg1.Append(cstitulo.Nosso_numero == "0" ? "0".PadLeft(17, '0') : cstitulo.Nosso_numero.ToString().Substring(0, 17).PadLeft(17, '0'));
                reg1.Append("00");
                reg1.Append("00");
                reg1.Append("".PadLeft(3, ' '));
                reg1.Append(" ");
                reg1.Append(" ".PadLeft(3, ' '));
                // The variation is zero-padded to three, so "19" becomes "019".
                reg1.Append(variacao.PadLeft(3, '0'));
                reg1.Append("0");
                reg1.Append("0".ToString().PadRight(6, '0'));
                reg1.Append(ident_operacao.ToString().PadRight(5, ' '));
                reg1.Append(carteira);
                // The occurrence is fixed at 01 here; the title's Tipo_ocorrencia is not read by
                // this builder.
                reg1.Append("01");
                reg1.Append(cstitulo.Seu_numero.ToString().PadRight(10, ' '));//Nº doc
                reg1.Append(cstitulo.Vencimento.ToString("ddMMyy").PadLeft(6, '0'));//Vencimento
                reg1.Append(cstitulo.Valor.ToString("N2").Replace(",", "").Replace(".", "").PadLeft(13, '0'));//Valor
                reg1.Append(configuracoes_banco.Banco_selecionado.ToString().PadLeft(3, '0'));
                reg1.Append("0".PadLeft(4, '0'));//Agencia COBRANÇA
                reg1.Append(" ");//Branco
                // Especie_documento is right-padded with '0' to two characters before the mapping,
                // so "7" is looked up as "70" and falls to the default "01". Codes that map to an
                // empty string leave this field two characters short, and the line fails the 400
                // check.
                reg1.Append(converteEspecie(configuracoes_banco.Especie_documento.ToString().PadRight(2, '0')));
                reg1.Append(configuracoes_banco.Aceite.ToString().PadLeft(1, '0'));
                reg1.Append(cstitulo.Emissao.ToString("ddMMyy"));//Data Emissão
                reg1.Append(cstitulo.Cod_instrucao1);
                reg1.Append(cstitulo.Cod_instrucao2);
                reg1.Append((Convert.ToDouble(financ_cliente.Valor_juros).ToString("N2").Replace(",", "").Replace(".", "").PadLeft(13, '0')));
                reg1.Append(cod_desconto_converte);
                reg1.Append((Convert.ToDouble(financ_cliente.Valor_desconto).ToString("N2").Replace(",", "").Replace(".", "").PadLeft(13, '0')));
                reg1.Append("0".PadLeft(13, '0'));//IOF
                reg1.Append("0".PadLeft(13, '0'));//Abatimento
                reg1.Append(Dados.Tipo_inscricao.ToString().PadRight(2, ' '));
                reg1.Append(Dados.Cnpj_cliente.ToString().PadLeft(14, '0'));
                // The name is limited to 37 columns and followed by three blanks. In the cutting
                // branch, accents are removed both before and after the cut.
                reg1.Append(Dados.Nome_cliente.Length > 37 ? padrao.utilitarios.RemoverAcentos(padrao.utilitarios.RemoverAcentos(Dados.Nome_cliente).Substring(0, 37)) : padrao.utilitarios.RemoverAcentos(Dados.Nome_cliente.PadRight(37, ' ')));
                reg1.Append("".PadRight(3, ' '));
                reg1.Append(Dados.Endereco_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(Dados.Endereco_cliente).ToString().Substring(0, 40) : padrao.utilitarios.RemoverAcentos(Dados.Endereco_cliente).PadRight(40, ' '));
                // The bairro is cut or padded to 12 here without accent removal.
                reg1.Append(Dados.Bairro_cliente.Length > 12 ? Dados.Bairro_cliente.Substring(0, 12) : Dados.Bairro_cliente.PadRight(12, ' '));
                // The CEP is padded on the right with spaces to eight; a longer value lengthens
                // the line.
                reg1.Append(Dados.Cep_cliente.ToString().PadRight(8, ' '));
                reg1.Append(Dados.Cidade_cliente.Length > 15 ? padrao.utilitarios.RemoverAcentos(Dados.Cidade_cliente).Substring(0, 15) : padrao.utilitarios.RemoverAcentos(Dados.Cidade_cliente.ToString()).PadRight(15, ' '));
                reg1.Append(Dados.Estado_cliente.ToString().PadRight(2, ' '));
                reg1.Append("".PadRight(40, ' '));//Sacador/Avalista
                // The protest days in two digits; this builder has no check on the protesto code.
                reg1.Append(financ_cliente.Dias_protesto.ToString().PadLeft(2, '0'));
                reg1.Append("".PadRight(1, ' '));
                reg1.Append(cont_registros.ToString().PadLeft(6, '0'));

                if (reg1.Length != 400)
                    throw new Exception("A linha detalhe do Banco do Brasil, registro " + cont_registros.ToString() + " é diferente de 400.");

                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Builds an extra 400-column record of type 5 for the multa: fixed code 99, Cod_multa, the
        /// due date as the multa date and Valor_multa in 12 digits. The total is 1+2+1+6+12+372+6 =
        /// 400 with a one-character multa code. The caller passes its own line number for this
        /// record.
        /// </summary>
        public string detalhe_banco_do_brasil_multa_400(int cont_registros,cs_Financeiro_cliente csFinanceiro,csTitulo cstitulo)
        {
            try
            {
                StringBuilder reg6 = new StringBuilder();
                reg6.Append("5");
                reg6.Append("99");//Multa
                reg6.Append(csFinanceiro.Cod_multa);
                reg6.Append(cstitulo.Vencimento.ToString("ddMMyy"));
                // Valor_multa is parsed with the current culture and rewritten in cents: "2"
                // becomes 2.00, then 200, then 000000000200.
                reg6.Append(Convert.ToDouble(csFinanceiro.Valor_multa).ToString("N2").Replace(",","").Replace(".","").PadLeft(12,'0'));
                reg6.Append("".PadLeft(372, ' '));
                reg6.Append(cont_registros.ToString().PadLeft(6, '0'));
                // Only a line shorter than 400 is rejected here; a longer one passes.
                if (reg6.Length < 400)
                    throw new Exception("A linha trailer do Banco do Brasil é diferente de 400.");

                return reg6.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Builds the 400-column detail line. The operation identifier depends on
        /// Banco_emite_boleto, any positive multa code is rewritten to 4 on the caller's object,
        /// and Nosso_numero is cut after its first five characters. The total is
        /// 1+2+14+20+25+8+6+1+1+4+2+13+4+6+1+2+10+6+13+3+5+2+1+6+2+2+13+6+13+13+13+2+14+40+40+12+8+15+2+30+1+1+2+6+2+1+6
        /// = 400.
        /// </summary>
        public string detalhe_santander_400(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, csDados_Clientes dados, int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                string ident_operacao = "";
                // Writes 1 when the bank issues the slip and 5 otherwise.
                if (configuracoes_banco.Banco_emite_boleto)
                    ident_operacao = "1";
                else
                    ident_operacao = "5";
                // Convert.ToInt16 needs a numeric multa code; text that is not a number throws
                // FormatException, which the catch records. Code "2" becomes "4" and code "0"
                // stays "0".
                if (Convert.ToInt16(financ_cliente.Cod_multa) > 0) financ_cliente.Cod_multa = "4";
         
                // Values of five or more characters are split: the digit after '-' goes to
                // Dac_nosso_numero, and Nosso_numero keeps everything from index 5 with hyphens
                // removed. "00000123456-7" becomes "1234567" with digit "7", so the digit also
                // stays at the end of the number. Shorter values are treated as absent and both
                // parts become "0".
                if (cstitulo.Nosso_numero.Length > 4)
                {
                    cstitulo.Dac_nosso_numero = cstitulo.Nosso_numero.Split('-')[1];
                    cstitulo.Nosso_numero = cstitulo.Nosso_numero.Substring(5).Replace("-", "");
                }
                else
                {
                    cstitulo.Dac_nosso_numero = "0";
                    cstitulo.Nosso_numero = "0";
                }
                reg1 = new StringBuilder();
                reg1.Append("1");
                reg1.Append(tipo_inscricao_emitente.PadLeft(2, '0'));
                reg1.Append(cnpj_emitente.PadLeft(14, '0'));
                reg1.Append(configuracoes_banco.Cod_transmissao.PadLeft(20, '0'));
                // Seu_numero is right-aligned in 25 columns with leading spaces here, while the
                // 10-column copy below is trimmed and right-padded with zeros.
                reg1.Append(cstitulo.Seu_numero.PadLeft(25, ' '));
                reg1.Append(cstitulo.Nosso_numero.PadLeft(8, '0'));
                reg1.Append("".PadRight(6, '0'));
                reg1.Append(" ");
                reg1.Append(financ_cliente.Cod_multa);
                // Valor_multa with only commas removed, in four columns: "2,00" becomes "0200".
                reg1.Append((financ_cliente.Valor_multa).Replace(",", "").PadLeft(4, '0'));
                reg1.Append("00");
                reg1.Append("0".PadLeft(13, '0'));
                reg1.Append("".PadLeft(4, ' '));
                reg1.Append("0".PadLeft(6, '0'));
                reg1.Append(ident_operacao);
                reg1.Append(cstitulo.Tipo_ocorrencia);
                reg1.Append(cstitulo.Seu_numero.Trim().PadRight(10, '0'));
                reg1.Append(cstitulo.Vencimento.ToString("ddMMyy"));
                reg1.Append(cstitulo.Valor.ToString("N2").Replace(",", "").Replace(".", "").Trim().PadLeft(13, '0'));
                reg1.Append(configuracoes_banco.Banco_selecionado);
                // The agency in four digits immediately followed by its bare check digit.
                reg1.Append(configuracoes_banco.Agencia_selecionada.PadLeft(4, '0') + configuracoes_banco.Dac_agencia_selecionada);
                reg1.Append(configuracoes_banco.Especie_documento);
                reg1.Append(configuracoes_banco.Aceite);
                reg1.Append(cstitulo.Emissao.ToString("ddMMyy"));
                reg1.Append(cstitulo.Cod_instrucao1);
                reg1.Append(cstitulo.Cod_instrucao2);
                // Juros code 3 writes zeros; other codes write Valor_juros digits.
                reg1.Append(financ_cliente.Cod_juros == "3" ? "0000000000000" : financ_cliente.Valor_juros.Replace(",", "").Replace(".", "").Trim().PadLeft(13, '0'));
                reg1.Append(financ_cliente.Cod_desconto == "0" ? "000000" : cstitulo.Vencimento.ToString("ddMMyy"));
                // As in detalhe_itau_400, codes 1 and 2 put the amount here and codes 3 to 5 use
                // the later 13-column field.
                reg1.Append(financ_cliente.Cod_desconto == "1" || financ_cliente.Cod_desconto == "2" ? financ_cliente.Valor_desconto.Replace(",", "").Replace(".", "").Trim().PadLeft(13, '0') : "0".PadLeft(13, '0'));
                reg1.Append("0".PadLeft(13, '0'));
                reg1.Append((financ_cliente.Cod_desconto == "3" || financ_cliente.Cod_desconto == "4" || financ_cliente.Cod_desconto == "5" ? financ_cliente.Valor_desconto.Replace(",", "") : "0").PadLeft(13, '0'));
                // The inscription type is appended bare and must be two characters.
                reg1.Append(dados.Tipo_inscricao);
                reg1.Append(dados.Cnpj_cliente.ToString().Length == 11 ? dados.Cnpj_cliente.PadLeft(14, '0') : dados.Cnpj_cliente.PadLeft(14, '0'));
                reg1.Append(dados.Nome_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Nome_cliente.Substring(0, 40)) : padrao.utilitarios.RemoverAcentos(dados.Nome_cliente).PadRight(40, ' '));
                reg1.Append(dados.Endereco_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente).Substring(0, 40) : padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente).PadRight(40, ' '));
                reg1.Append(dados.Bairro_cliente.Length > 12 ? padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente).Substring(0, 12) : padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente).PadRight(12, ' '));
                reg1.Append(dados.Cep_cliente.PadLeft(8, '0'));
                reg1.Append(dados.Cidade_cliente.Length > 15 ? padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente).Substring(0, 15) : padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente).PadRight(15, ' '));
                reg1.Append(dados.Estado_cliente);
                reg1.Append("".PadRight(30, ' '));//Sacador/Avalista 
                reg1.Append("".PadRight(1, ' '));
                reg1.Append("I");
                // The last character of the account followed by its check digit, two columns when
                // the digit is one character.
                reg1.Append(configuracoes_banco.Conta_selecionada.Substring(configuracoes_banco.Conta_selecionada.Length - 1, 1) + configuracoes_banco.Dac_conta_selecionado);
                reg1.Append("".PadRight(6, ' '));
                // Protesto code 3 writes 00; otherwise the days go in two digits.
                reg1.Append(financ_cliente.Cod_protesto == "3" ? "00" : financ_cliente.Dias_protesto.ToString().PadLeft(2, '0'));
                reg1.Append(" ");
                reg1.Append(cont_registros.ToString().PadLeft(6, '0'));

                if (reg1.Length != 400)
                    throw new Exception("A linha detalhe do Santander, registro " + cont_registros.ToString() + " é diferente de 400.");

                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Builds the 400-column detail line without a try block, so, unlike the other builders, a
        /// failing conversion or the length check throws to the caller and nothing is added to
        /// erros_remessa. Several numeric slots hold "0" right-aligned in spaces. The field widths
        /// add up to 400 with a one-character carteira.
        /// </summary>
        public string detalhe_hsbc_400(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, csDados_Clientes dados, int cont_registros)
        {
            StringBuilder reg = new StringBuilder();
            reg.Append("1");//1.1 Tipo registro
            reg.Append(tipo_inscricao_emitente.ToString().PadLeft(2, '0'));
            reg.Append(cnpj_emitente.PadLeft(14, '0').ToString().PadLeft(14, '0'));//1.2 CNPJ + FILIAL
            reg.Append("0");//1.3 IDENTIFICAÇÃO COBRANÇA 
            reg.Append(configuracoes_banco.Agencia_selecionada.ToString().PadLeft(4, '0'));//1.4 AGENCIA COBRANÇA
            reg.Append("55");//1.5 Campo USO DA EMPRESA
            reg.Append(configuracoes_banco.Conta_selecionada.ToString().PadLeft(11, '0'));//1.6 CONTA CORRENTE
            reg.Append("".PadRight(2, ' '));//1.7 BRANCOS
            // Seu_numero is zero-padded on the left to 25 here and to 10 below, so "123" is
            // written as 22 zeros followed by 123.
            reg.Append(cstitulo.Seu_numero.ToString().PadLeft(25, '0'));//1.8 IDENTIFICAÇÃO DO TITULO NA EMPRESA
            reg.Append(cstitulo.Nosso_numero.ToString().PadLeft(11, '0'));//1.9 NOSSO NUMERO COM DIGITO AUT
            // "0".PadLeft(6, ' ') writes five spaces and a 0; the same pattern fills the 11-, 6-
            // and 11-column slots after it.
            reg.Append("0".PadLeft(6, ' '));//1.10 DATA DE COBRANÇA
            reg.Append("0".PadLeft(11, ' '));//1.11 ENCARGOS 
            reg.Append("0".PadLeft(6, ' '));//1.12 DATA MORA
            reg.Append("0".PadLeft(11, ' '));//1.13 VALOR MORA/DIA
            // PadLeft(1, '0') turns an empty carteira into "0"; a longer carteira is kept whole
            // and lengthens the line.
            reg.Append(configuracoes_banco.Carteira_selecionada.ToString().PadLeft(1, '0'));//1.14 CARTEIRA
            reg.Append(cstitulo.Tipo_ocorrencia.ToString().PadLeft(2, '0'));//1.15 CODIGO DE OCORRENCIAS
            reg.Append(cstitulo.Seu_numero.ToString().PadLeft(10, '0'));//1.16 NUMERO DO DOCUMENTO
            reg.Append(cstitulo.Vencimento.ToString("ddMMyy").PadLeft(6, '0'));//1.17 VENCIMENTO
            reg.Append(cstitulo.Valor.ToString("N2").Replace(",", "").Replace(".", "").PadLeft(13, '0'));//1.18 VALOR
            reg.Append(configuracoes_banco.Banco_selecionado.ToString().PadLeft(3, '0'));//1.19 COD DO BANCO
            reg.Append("0".PadLeft(5, ' '));//1.20 AGENCIA COBRANÇA
            reg.Append(configuracoes_banco.Especie_documento.ToString().PadLeft(2, '0'));//COD DA ESPECIA
            reg.Append(configuracoes_banco.Aceite.ToString().PadLeft(1, '0'));//1.22 ACEITE
            reg.Append(cstitulo.Emissao.ToString("ddMMyy").PadLeft(6, '0'));//1.23 DATA EMISSAO 
            reg.Append(cstitulo.Cod_instrucao1.ToString().PadLeft(2, '0'));//1.24 INSTRUÇÕES
            reg.Append(cstitulo.Cod_instrucao2.ToString().PadLeft(2, '0'));//1.25 INSTRUÇÕES
            // Juros code 2 writes zeros; other codes write the stored digits.
            reg.Append(financ_cliente.Cod_juros.ToString() == "2" ? "0".PadLeft(13, '0') : financ_cliente.Valor_juros.ToString().Replace(",", "").Replace(".", "").Trim().PadLeft(13, '0').ToString().PadLeft(13, '0'));
            reg.Append(financ_cliente.Cod_desconto == "0" ? "0".PadLeft(6, '0') : cstitulo.Vencimento.ToString("ddMMyy").ToString().PadLeft(6, '0'));
            // Desconto code 0 writes zeros; any other code writes the Valor_desconto digits,
            // including codes that detalhe_itau_400 routes to a separate field.
            reg.Append(financ_cliente.Cod_desconto == "0" ? "0".PadLeft(13, '0') : financ_cliente.Valor_desconto.Replace(",", "").Replace(".", "").Trim().PadLeft(13, '0').ToString().PadLeft(13, '0'));
            reg.Append("0".PadLeft(13, ' '));
            // Multa code 2 gives Valor_multa in four digits, which are then zero-padded again to
            // 13: "2,00" becomes "0200", then "0000000000200".
            reg.Append((financ_cliente.Cod_multa == "2" ? financ_cliente.Valor_multa.Replace(",", "").Replace(".", "").PadLeft(4, '0') : "0".PadLeft(4, '0')).ToString().PadLeft(13, '0'));
            reg.Append(dados.Tipo_inscricao.ToString().PadLeft(2, '0'));//1.29 INSCRIÇÃO DO PACARTE
            reg.Append(dados.Cnpj_cliente.ToString().PadLeft(14, '0'));//1.30 NÚMERO DE INSCRIÇÃO
            reg.Append(dados.Nome_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Nome_cliente).Substring(0, 40) : padrao.utilitarios.RemoverAcentos(dados.Nome_cliente).PadRight(40, ' ').ToString());//NOME DO PACARTE
            // The address is limited to 38 columns and followed by two blanks.
            reg.Append(dados.Endereco_cliente.Length > 38 ? padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente).Substring(0, 38) : padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente).PadRight(38, ' ').ToString().PadLeft(38, '0'));//ENDEREÇO COMPLETO
            reg.Append("".PadRight(2, ' '));
            reg.Append(dados.Bairro_cliente.Length > 12 ? padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente).Substring(0, 12) : padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente).PadRight(12, ' '));//BAIRRO DO PACARTE
            reg.Append(dados.Cep_cliente.ToString().PadLeft(8, '0'));//CEP
            reg.Append(dados.Cidade_cliente.Length > 15 ? padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente).Substring(0, 15) : padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente).PadRight(15, ' '));//POVOAÇÃO
            // The state is zero-padded to two, so an empty state writes 00.
            reg.Append(dados.Estado_cliente.ToString().PadLeft(2, '0'));//UF DA POVOAÇÃO
            reg.Append("0".PadLeft(39, ' '));//Mensagem
            // Writes S when the bank issues the slip and a blank otherwise.
            reg.Append((configuracoes_banco.Banco_emite_boleto ? "S" : " ").ToString().PadLeft(1, '0'));
            reg.Append(financ_cliente.Dias_protesto.ToString().PadLeft(2, '0'));
            reg.Append("9");
            reg.Append(cont_registros.ToString().PadLeft(6, '0'));

            if (reg.Length != 400)
                throw new Exception("A linha detalhe do HSBC, registro " + cont_registros.ToString() + " é diferente de 400.");

            return reg.ToString();
        }
        /// <summary>
        /// Builds the 400-column detail line. A 17-column block is assembled from configuration (a
        /// leading zero, the carteira, the agency in six digits, its digit, the account and its
        /// digit) and followed by the title's own Nosso_numero in 11 digits; the occurrence is
        /// fixed at 01 and the aceite at N.
        /// </summary>
        public string detalhe_uniprime_400(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, csDados_Clientes dados, int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                StringBuilder nosso_numero = new StringBuilder();
                // Example: carteira "09", agency "123", digit "4", account "56789" and digit "0"
                // give "0" "09" "000123" "4" "56789" "0", 16 characters, which one space pads to
                // 17. The carteira and account are not padded, so their lengths shift the block.
                nosso_numero.Append("0"); //Zero
                nosso_numero.Append(configuracoes_banco.Carteira_selecionada);
                nosso_numero.Append(configuracoes_banco.Agencia_selecionada.PadLeft(6, '0'));
                nosso_numero.Append(configuracoes_banco.Dac_agencia_selecionada);
                nosso_numero.Append(configuracoes_banco.Conta_selecionada);
                nosso_numero.Append(configuracoes_banco.Dac_conta_selecionado);
                reg1 = new StringBuilder();
                reg1.Append("1");
                reg1.Append("".PadLeft(19, ' '));
                reg1.Append(nosso_numero.ToString().PadRight(17, ' '));
                reg1.Append(cstitulo.Seu_numero.ToString().PadRight(25, ' '));
                reg1.Append("084");
                reg1.Append(financ_cliente.Cod_multa);
                // Valor_multa parsed and written in cents in four columns: "2" becomes 200, then
                // "0200".
                reg1.Append((Convert.ToDouble(financ_cliente.Valor_multa).ToString("N2").Replace(",", "").Replace(".", "").PadLeft(4, '0')));
                // Hyphens are removed before padding, so "12345-6" becomes "00000123456";
                // Dac_nosso_numero is then written separately.
                reg1.Append(cstitulo.Nosso_numero.Replace("-", "").Trim().PadLeft(11, '0'));
                reg1.Append(cstitulo.Dac_nosso_numero);
                reg1.Append("".PadLeft(10, ' '));
                // Writes 1 when the bank issues the slip and 2 otherwise.
                reg1.Append(configuracoes_banco.Banco_emite_boleto ? "1" : "2");
                reg1.Append("".PadLeft(15, ' '));
                reg1.Append("01");
                reg1.Append(cstitulo.Seu_numero.PadRight(10, ' '));
                reg1.Append(cstitulo.Vencimento.ToString("ddMMyy"));
                reg1.Append((cstitulo.Valor).ToString("N2").Replace(",", "").Replace(".", "").PadLeft(13, '0'));
                reg1.Append("".PadLeft(8, ' '));
                reg1.Append(configuracoes_banco.Especie_documento.Substring(0, 2));
                reg1.Append("N");
                reg1.Append(cstitulo.Emissao.ToString("ddMMyy"));
                reg1.Append("".PadLeft(4, '0'));
                // Juros code 2 writes zeros; other codes parse Valor_juros and write it in cents.
                reg1.Append(financ_cliente.Cod_juros.ToString() == "2" ? "0".PadLeft(13, '0') : (Convert.ToDouble(financ_cliente.Valor_juros)).ToString("n2").Replace(",", "").Replace(".", "").Trim().PadLeft(13, '0'));
                reg1.Append(financ_cliente.Cod_desconto == "0" ? "0".PadLeft(6, '0') : cstitulo.Vencimento.ToString("ddMMyy"));
                reg1.Append(financ_cliente.Cod_desconto == "3" || financ_cliente.Cod_desconto == "4" || financ_cliente.Cod_desconto == "5" ? financ_cliente.Valor_desconto.Replace(",", "").Replace(".", "").Trim().PadLeft(13, '0') : "0".PadLeft(13, '0'));
                reg1.Append("".PadLeft(13, ' '));
                reg1.Append("0".PadLeft(13, '0'));
                reg1.Append(dados.Tipo_inscricao.PadLeft(2, '0'));
                reg1.Append(dados.Cnpj_cliente.PadLeft(14, '0'));
                reg1.Append(dados.Nome_cliente.ToString().Length > 40 ? dados.Nome_cliente.ToString().Substring(0, 30) : padrao.utilitarios.RemoverAcentos(dados.Nome_cliente.PadRight(40, ' ').ToString()));
                reg1.Append(dados.Endereco_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente.Substring(0, 40)) : padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente).PadRight(40, ' '));
                reg1.Append("".PadLeft(12, ' '));
                reg1.Append(dados.Cep_cliente);
                // The bairro takes 20 columns here and comes after the CEP.
                reg1.Append(dados.Bairro_cliente.Length > 20 ? padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente).Substring(0, 20) : padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente).PadRight(20, ' '));
                reg1.Append(dados.Cidade_cliente.Length > 15 ? padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente).Substring(0, 15) : padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente).PadRight(38, ' '));
                reg1.Append(dados.Estado_cliente);
                // With a name of at most 40 characters and a city of at most 15 the fields add up
                // as
                // 1+19+17+25+3+1+4+11+1+10+1+15+2+10+6+13+8+2+1+6+4+13+6+13+13+13+2+14+40+40+12+8+20+38+2+6
                // = 400.
                reg1.Append(cont_registros.ToString().PadLeft(6, '0'));

                if (reg1.Length != 400)
                    throw new Exception("A linha detalhe do Itáu, registro " + cont_registros.ToString() + " é diferente de 400.");

                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        #endregion

        #region DETALHE_240_ENTRADA

        /// <summary>
        /// Builds segment P of a 240-column title detail: bank, batch 0001, record type 3, the
        /// caller's sequence in five digits and the segment letter, then the account, carteira,
        /// title numbers, due date, value, dates and juros, desconto and protesto data. The total
        /// is
        /// 3+4+1+5+1+1+2+1+4+1+7+5+1+1+3+8+1+8+5+10+5+8+15+5+1+2+1+8+1+8+15+1+8+15+15+15+25+1+2+1+2+13+1
        /// = 240.
        /// </summary>
        public string segmento_p_itau_240(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                // The bank value is appended bare here, so it must be three characters.
                reg1.Append(configuracoes_banco.Banco_selecionado);
                reg1.Append("0001");
                reg1.Append("3");
                // cont_registros is this segment's sequence inside the batch, for example 3
                // becomes 00003. Segments Q and R for the same title receive their own counts from
                // the caller.
                reg1.Append(cont_registros.ToString().PadLeft(5, '0'));
                reg1.Append("P");
                reg1.Append("".PadRight(1, ' '));
                // The occurrence is fixed at 01 in segment P, while Q and R write the title's
                // Tipo_ocorrencia.
                reg1.Append("01".ToString().PadRight(2, ' '));
                reg1.Append("".PadRight(1, ' '));
                // The agency is padded on the right with spaces to four here, while the batch
                // header zero-pads it on the left.
                reg1.Append(configuracoes_banco.Agencia_selecionada.ToString().PadRight(4, ' '));
                reg1.Append("".PadRight(1, ' '));
                reg1.Append("0".PadLeft(7, ' '));
                reg1.Append(configuracoes_banco.Conta_selecionada.PadLeft(5, '0'));
                reg1.Append("".PadRight(1, ' '));
                reg1.Append(configuracoes_banco.Dac_conta_selecionado.ToString().PadRight(1, ' '));
                reg1.Append(configuracoes_banco.Carteira_selecionada.ToString().PadRight(3, ' '));
                // Nosso_numero is left-aligned in eight columns with trailing spaces, and its
                // digit follows in one column.
                reg1.Append(cstitulo.Nosso_numero.ToString().PadRight(8, ' '));
                reg1.Append(cstitulo.Dac_nosso_numero.ToString().PadRight(1, ' '));
                reg1.Append("".PadRight(8, ' '));
                reg1.Append("0".PadLeft(5, ' '));
                // Seu_numero is right-aligned in ten columns with leading spaces.
                reg1.Append(cstitulo.Seu_numero.ToString().PadLeft(10, ' '));
                reg1.Append("".PadRight(5, ' '));
                reg1.Append(cstitulo.Vencimento.ToString("ddMMyyyy").ToString());
                reg1.Append(cstitulo.Valor.ToString("N2").Replace(",", "").Replace(".", "").Trim().PadLeft(15, '0'));
                reg1.Append(configuracoes_banco.Agencia_selecionada.ToString().PadRight(5, ' '));
                reg1.Append(configuracoes_banco.Dac_agencia_selecionada.ToString().PadRight(1, ' '));
                reg1.Append(configuracoes_banco.Especie_documento.ToString().PadRight(2, ' '));
                reg1.Append(configuracoes_banco.Aceite);
                reg1.Append(cstitulo.Emissao.ToString("ddMMyyyy").ToString());
                reg1.Append("0".PadLeft(1, ' '));
                // The juros code slot just before this holds a literal 0. Then come the due date
                // as the juros date and the Valor_juros digits in 15 columns.
                reg1.Append(cstitulo.Vencimento.ToString("ddMMyyyy"));
                reg1.Append(financ_cliente.Valor_juros.Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                reg1.Append("0".PadLeft(1, ' '));
                // The desconto block follows the same pattern: a literal 0 code, the due date and
                // the Valor_desconto digits.
                reg1.Append(cstitulo.Vencimento.ToString("ddMMyyyy"));
                reg1.Append(financ_cliente.Valor_desconto.Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                reg1.Append("0".ToString().PadLeft(15, '0'));
                reg1.Append("0".ToString().PadLeft(15, '0'));
                reg1.Append(cstitulo.Seu_numero.ToString().Trim().PadRight(25, ' '));
                reg1.Append(financ_cliente.Cod_protesto.ToString().PadRight(1, ' '));
                // The days are padded on the right with a space, so 5 becomes "5 ".
                reg1.Append(financ_cliente.Dias_protesto.ToString().PadRight(2, ' '));
                reg1.Append("0".ToString().PadRight(1, ' '));
                reg1.Append("0".ToString().PadRight(2, ' '));
                reg1.Append("".PadRight(13, ' '));
                reg1.Append("".PadRight(1, ' '));

                if (reg1.Length != 240)
                    throw new Exception("O segmento P do Itáu é diferente de 240.");

                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Builds segment Q with the payer's data: type, number, name, address, bairro, CEP, city
        /// and state, then an empty guarantor block. The total is
        /// 3+4+1+5+1+1+2+1+15+30+10+40+15+8+15+2+1+15+30+10+3+28 = 240.
        /// </summary>
        public string segmento_q_itau_240(csTitulo cstitulo, csDados_Clientes dados, int cont_registros)
        {
            try
            {
                StringBuilder reg3 = new StringBuilder();
                reg3.Append(configuracoes_banco.Banco_selecionado.ToString().PadRight(3, ' '));
                reg3.Append("0001");
                reg3.Append("3");
                reg3.Append(cont_registros.ToString().PadLeft(5, '0'));
                reg3.Append("Q");
                reg3.Append("".PadRight(1, ' '));
                reg3.Append(cstitulo.Tipo_ocorrencia.ToString().PadRight(2, ' '));
                // Convert.ToInt16 turns "01" or "1" into 1, which is written as one character
                // whatever padding was stored; text that is not a number throws.
                reg3.Append(Convert.ToInt16(dados.Tipo_inscricao));
                reg3.Append(dados.Cnpj_cliente.ToString().PadLeft(15, '0'));
                // The name takes 30 columns followed by 10 blanks in this layout.
                reg3.Append(dados.Nome_cliente.Length > 30 ? padrao.utilitarios.RemoverAcentos(dados.Nome_cliente.Substring(0, 30)) : padrao.utilitarios.RemoverAcentos(dados.Nome_cliente.PadRight(30, ' ')));
                reg3.Append("".PadRight(10, ' '));
                reg3.Append(dados.Endereco_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente.Substring(0, 40)) : padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente.PadRight(40, ' ')));
                reg3.Append(dados.Bairro_cliente.Length > 15 ? padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente.Substring(0, 15)) : padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente.PadRight(15, ' ')));
                // The CEP is right-padded with zeros, so "12345" becomes "12345000".
                reg3.Append(dados.Cep_cliente.ToString().PadRight(8, '0'));
                reg3.Append(dados.Cidade_cliente.Length > 15 ? padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente.Substring(0, 15)) : padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente).PadRight(15, ' '));
                reg3.Append(dados.Estado_cliente.ToString().PadRight(2, ' '));
                reg3.Append("0");
                reg3.Append("0".ToString().PadLeft(15, '0'));
                reg3.Append("".ToString().PadRight(30, ' '));
                reg3.Append("".PadRight(10, ' '));
                reg3.Append("0".PadLeft(3, ' '));
                reg3.Append("".PadRight(28, ' '));

                if (reg3.Length != 240)
                    throw new Exception("O segmento Q do Itáu é diferente de 240.");

                return reg3.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Builds segment R. The second and third discount blocks and the multa are written as
        /// zeros, and Cod_instrucao1 is used as the first 40-column message line. The total is
        /// 3+4+1+5+1+1+2+1+8+15+1+8+15+24+10+40+40+61 = 240.
        /// </summary>
        public string segmento_r_itau_240(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                reg1.Append(configuracoes_banco.Banco_selecionado.PadLeft(3, '0'));
                reg1.Append("0001");
                reg1.Append("3");
                reg1.Append(cont_registros.ToString().PadLeft(5, '0'));
                reg1.Append("R");
                reg1.Append(" ");
                // The occurrence is appended bare and must be two characters.
                reg1.Append(cstitulo.Tipo_ocorrencia);
                reg1.Append("0");
                reg1.Append("0".PadRight(8, '0'));
                reg1.Append("0".PadRight(15, '0'));
                reg1.Append("0");
                reg1.Append("0".PadRight(8, '0'));
                reg1.Append("0".PadRight(15, '0'));
                // 24 zeros cover the multa code, date and value columns in one run.
                reg1.Append("0".PadLeft(24, '0'));
                reg1.Append("".PadRight(10, ' '));
                // Text longer than 40 characters is cut and stripped of accents; shorter text is
                // padded with spaces and keeps its accents.
                reg1.Append(cstitulo.Cod_instrucao1.Length > 40 ? padrao.utilitarios.RemoverAcentos(cstitulo.Cod_instrucao1.Substring(0, 40)) : cstitulo.Cod_instrucao1.PadRight(40, ' '));
                reg1.Append("".PadRight(40, ' '));
                reg1.Append("".PadRight(61, ' '));
                if (reg1.Length != 240)
                    throw new Exception("O segmento R do Itaú é diferente de 240.");
                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Builds segment P numbered by cont_detalhe. Before writing, a juros code 0 becomes 3 and
        /// a protesto code 3 becomes 0 on the caller's financial object, so segment R and any later
        /// line built from it see the changed codes. The total is
        /// 3+4+1+5+1+1+2+4+1+9+1+9+1+2+13+1+1+1+2+15+8+15+4+1+1+2+1+8+1+8+15+1+8+15+15+15+25+1+2+1+1+2+2+11
        /// = 240.
        /// </summary>
        public string segmento_p_santander_240(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, int cont_registros, int cont_detalhe)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                string carteira = "5";
                // Only carteira 102 maps to 1; 101, 105 and any other value map to 5.
                switch (configuracoes_banco.Carteira_selecionada)
                {
                    case "101":
                        carteira = "5";
                        break;
                    case "102":
                        carteira = "1";
                        break;
                    case "105":
                        carteira = "5";
                        break;
                    default:
                        carteira = "5";
                        break;
                }
                if (financ_cliente.Cod_juros == "0")
                    financ_cliente.Cod_juros = "3";
                if (financ_cliente.Cod_protesto == "3")
                    financ_cliente.Cod_protesto = "0";
                reg1 = new StringBuilder();
                reg1.Append(configuracoes_banco.Banco_selecionado);
                reg1.Append("0001".ToString().PadLeft(4, '0'));
                reg1.Append(3);
                // The sequence comes from cont_detalhe, for example 4 becomes 00004.
                reg1.Append(cont_detalhe.ToString().PadLeft(5, '0'));
                reg1.Append("P");
                reg1.Append(" ");
                reg1.Append(cstitulo.Tipo_ocorrencia);
                reg1.Append(configuracoes_banco.Agencia_selecionada.PadLeft(4, '0'));
                reg1.Append(configuracoes_banco.Dac_agencia_selecionada.PadLeft(1, ' '));
                // The account and its digit are written twice, each account zero-padded to nine,
                // followed by two blanks.
                reg1.Append(configuracoes_banco.Conta_selecionada.PadLeft(9, '0'));
                reg1.Append(configuracoes_banco.Dac_conta_selecionado);
                reg1.Append(configuracoes_banco.Conta_selecionada.PadLeft(9, '0').PadLeft(9, '0'));
                reg1.Append(configuracoes_banco.Dac_conta_selecionado);
                reg1.Append("".PadRight(2, ' '));
                // Nosso_numero with its hyphens removed and zero-padded to 13: "1234567-8" becomes
                // "0000012345678".
                reg1.Append(cstitulo.Nosso_numero.Replace("-", "").PadLeft(13, '0'));
                reg1.Append(carteira);
                // Appending the integers 1 and 2 writes the digits "1" and "2".
                reg1.Append(1);
                reg1.Append(2);
                reg1.Append("".PadLeft(2, ' '));
                reg1.Append(cstitulo.Seu_numero.PadRight(15, ' '));
                reg1.Append(cstitulo.Vencimento.ToString("ddMMyyyy"));
                reg1.Append((cstitulo.Valor).ToString("N2").Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                reg1.Append(configuracoes_banco.Agencia_selecionada.PadLeft(4, '0'));
                reg1.Append(configuracoes_banco.Dac_agencia_selecionada.PadLeft(1, ' '));
                reg1.Append(" ");
                // The title's Especie is appended bare and must be two characters.
                reg1.Append(cstitulo.Especie);
                reg1.Append(configuracoes_banco.Aceite);
                reg1.Append(cstitulo.Emissao.ToString("ddMMyyyy"));
                // If Valor_juros parses to zero the code written is 3, whatever Cod_juros holds.
                // Otherwise Cod_juros is parsed and written as an integer, so "01" would come out
                // as "1". Both conversions throw on text that is not a number.
                reg1.Append(Convert.ToDouble(financ_cliente.Valor_juros) == 0 ? 3 : Convert.ToInt32(financ_cliente.Cod_juros));
                // The juros date is eight zeros when the code is 3 or the value is zero, and the
                // due date otherwise.
                reg1.Append(financ_cliente.Cod_juros == "3" || Convert.ToDouble(financ_cliente.Valor_juros) == 0 ? "00000000" : cstitulo.Vencimento.ToString("ddMMyyyy"));
                reg1.Append(financ_cliente.Valor_juros.Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                reg1.Append(financ_cliente.Cod_desconto);
                reg1.Append(financ_cliente.Cod_desconto == "0" ? "00000000" : cstitulo.Vencimento.ToString("ddMMyyyy"));
                // Only commas are stripped from Valor_desconto here, so a value stored with a dot
                // keeps it.
                reg1.Append(financ_cliente.Valor_desconto.Replace(",", "").PadLeft(15, '0'));
                reg1.Append("0".PadLeft(15, '0'));
                reg1.Append("0".PadLeft(15, '0'));
                reg1.Append(cstitulo.Seu_numero.PadRight(25, ' '));
                reg1.Append(financ_cliente.Cod_protesto);
                // The protest days in two digits, after the protesto code that may have been
                // changed above.
                reg1.Append(financ_cliente.Dias_protesto.ToString().PadLeft(2, '0'));
                reg1.Append(2);
                reg1.Append("0");
                reg1.Append("0".ToString().PadRight(2, '0'));
                reg1.Append("00");
                reg1.Append("".PadRight(11, ' '));

                if (reg1.Length != 240)
                    throw new Exception("O segmento P do Santander é diferente de 240.");

                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine("Segmento P Santander\n" + e.Message);
                return "";
            }
        }
        /// <summary>
        /// Builds segment Q numbered by cont_detalhe: the payer type as one digit, the number in
        /// 15, the name and address in 40 each, the bairro in 15, the CEP in 8, the city in 15, the
        /// state, then a zeroed guarantor block and four three-digit zero fields. The total is
        /// 3+4+1+5+1+1+2+1+15+40+40+15+8+15+2+1+15+40+3+3+3+3+19 = 240.
        /// </summary>
        public string segmento_q_santander_240(csTitulo cstitulo, csDados_Clientes dados, int cont_registros, int cont_detalhe)
        {
            try
            {
                StringBuilder reg3 = new StringBuilder();
                reg3.Append(configuracoes_banco.Banco_selecionado.PadLeft(3, '0'));
                reg3.Append("0001".ToString().PadLeft(4, '0'));
                reg3.Append(3);
                reg3.Append(cont_detalhe.ToString().PadLeft(5, '0'));
                reg3.Append("Q");
                reg3.Append(" ");
                reg3.Append(cstitulo.Tipo_ocorrencia);
                // "01" and "1" both become the single digit 1.
                reg3.Append(Convert.ToInt16(dados.Tipo_inscricao));
                reg3.Append(dados.Cnpj_cliente.PadLeft(15, '0'));
                reg3.Append(dados.Nome_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Nome_cliente.Substring(0, 40)) : padrao.utilitarios.RemoverAcentos(dados.Nome_cliente).PadRight(40, ' '));
                reg3.Append(dados.Endereco_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente.Substring(0, 40)) : padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente.PadRight(40, ' ')));
                reg3.Append(dados.Bairro_cliente.Length > 15 ? padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente.Substring(0, 15)) : padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente.PadRight(15, ' ')).ToString().PadRight(15,' '));
                reg3.Append(dados.Cep_cliente.PadLeft(8, '0'));
                reg3.Append(dados.Cidade_cliente.Length > 15 ? padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente.Substring(0, 15)) : padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente).PadRight(15,' '));
                // The state is appended bare and must be two characters.
                reg3.Append(dados.Estado_cliente.ToString());
                reg3.Append(0);
                reg3.Append("".PadLeft(15,'0'));
                reg3.Append("".PadRight(40, ' '));
                reg3.Append("0".ToString().PadLeft(3, '0'));
                reg3.Append("0".ToString().PadLeft(3, '0'));
                reg3.Append("0".ToString().PadLeft(3, '0'));
                reg3.Append("0".ToString().PadLeft(3, '0'));
                reg3.Append("".PadRight(19, ' '));
                if (reg3.Length != 240)
                    throw new Exception("O segmento Q do Santander é diferente de 240.");
                return reg3.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Builds segment R. The second discount block is zeros and the third is blanks, followed
        /// by the multa code, date and value; the two message lines carry Cod_instrucao1 and
        /// Cod_instrucao2 only when the bank issues the slip. The total is
        /// 3+4+1+5+1+1+2+1+8+15+1+8+15+1+8+15+10+40+40+61 = 240.
        /// </summary>
        public string segmento_r_santander_240(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, int cont_registros, int cont_detalhe)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                reg1.Append(configuracoes_banco.Banco_selecionado.PadLeft(3, '0'));
                reg1.Append("0001".ToString().PadLeft(4, '0'));
                reg1.Append("3"); 
                reg1.Append(cont_detalhe.ToString().PadLeft(5, '0'));
                reg1.Append("R");
                reg1.Append(" ");
                reg1.Append(cstitulo.Tipo_ocorrencia);
                reg1.Append("0");
                reg1.Append("0".PadRight(8, '0'));
                reg1.Append("0".PadRight(15, '0'));
                reg1.Append(" ");
                reg1.Append(" ".PadRight(8, ' '));
                reg1.Append(" ".PadRight(15, ' '));
                reg1.Append(financ_cliente.Cod_multa);
                // Multa code 0 writes eight zeros; otherwise the multa date is the due date plus
                // dias_multa, so two days later when dias_multa is 2.
                reg1.Append(financ_cliente.Cod_multa == "0" ? "0".PadLeft(8, '0') : cstitulo.Vencimento.AddDays(financ_cliente.dias_multa).ToString("ddMMyyyy"));
                // The Valor_multa digits as stored, in 15 columns.
                reg1.Append(financ_cliente.Valor_multa.Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                reg1.Append("".PadRight(10, ' '));
                //Mensagem
                if (configuracoes_banco.Banco_emite_boleto)
                {
                    // Messages longer than 40 characters are cut to 40 and shorter ones are
                    // space-padded.
                    reg1.Append((cstitulo.Cod_instrucao1.Length > 40 ? cstitulo.Cod_instrucao1.Substring(0, 40) : cstitulo.Cod_instrucao1.PadRight(40, ' ')).ToString().PadRight(40, ' '));
                    reg1.Append((cstitulo.Cod_instrucao2.Length > 40 ? cstitulo.Cod_instrucao2.Substring(0, 40) : cstitulo.Cod_instrucao2.PadRight(40, ' ')).ToString().PadRight(40, ' '));
                }
                else
                {
                    reg1.Append("".PadRight(40, ' '));
                    reg1.Append("".PadRight(40, ' '));
                }
                reg1.Append("".PadRight(61, ' '));
                if (reg1.Length != 240)
                    throw new Exception("O segmento R do Santander é diferente de 240.");

                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Builds segment P. Nosso_numero is zeroed when the bank issues the slip and is otherwise
        /// split at '-' into number and digit on the caller's title; a juros code 0 becomes 3. The
        /// total is
        /// 3+4+1+5+1+1+2+5+1+12+1+1+20+1+1+1+1+1+15+8+15+5+1+2+1+8+1+8+15+1+8+15+15+15+25+1+2+1+3+2+10+1
        /// = 240.
        /// </summary>
        public string segmentos_p_banco_do_brasil_240(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();

                if (configuracoes_banco.Banco_emite_boleto)
                {
                    cstitulo.Nosso_numero = "0";
                    cstitulo.Dac_nosso_numero = "0";
                }
                else
                {
                    // The same split as in detalhe_caixa_400: "12345-6" gives "6" and "12345", a
                    // value without '-' throws, and a second call with the same title therefore
                    // fails.
                    cstitulo.Dac_nosso_numero = cstitulo.Nosso_numero.Split('-')[1];
                    cstitulo.Nosso_numero = cstitulo.Nosso_numero.Split('-')[0];
                }
                if (financ_cliente.Cod_juros == "0")
                    financ_cliente.Cod_juros = "3";
                reg1.Append(configuracoes_banco.Banco_selecionado);
                reg1.Append("0001");
                reg1.Append("3");
                reg1.Append(cont_registros.ToString().PadLeft(5, '0'));
                reg1.Append("P");
                reg1.Append(" ");
                reg1.Append(cstitulo.Tipo_ocorrencia);
                reg1.Append(configuracoes_banco.Agencia_selecionada.PadLeft(5, '0'));
                reg1.Append(configuracoes_banco.Dac_agencia_selecionada);
                reg1.Append(configuracoes_banco.Conta_selecionada.PadLeft(12, '0'));
                reg1.Append(configuracoes_banco.Dac_conta_selecionado);
                reg1.Append(" ");
                // Only the number without its digit is written, left-aligned in 20 columns with
                // spaces.
                reg1.Append(cstitulo.Nosso_numero.PadRight(20, ' '));
                reg1.Append("1"); //Cobrança Simples
                reg1.Append("1");
                reg1.Append("2");
                // Two consecutive columns both follow Banco_emite_boleto: 1 when the bank issues
                // the slip and 2 otherwise.
                reg1.Append(configuracoes_banco.Banco_emite_boleto ? "1" : "2");
                reg1.Append(configuracoes_banco.Banco_emite_boleto ? "1" : "2");
                reg1.Append(cstitulo.Seu_numero.PadRight(15, ' '));
                reg1.Append(cstitulo.Vencimento.ToString("ddMMyyyy"));
                reg1.Append((cstitulo.Valor).ToString("N2").Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                reg1.Append("00000"); //Agencia Cobrança
                reg1.Append(" ");
                reg1.Append(cstitulo.Especie);
                reg1.Append(configuracoes_banco.Aceite);
                reg1.Append(cstitulo.Emissao.ToString("ddMMyyyy"));
                // After the 0-to-3 mapping above, code 3 writes a zero date and a zero value,
                // while codes such as 1 or 2 write the due date and the Valor_juros digits.
                reg1.Append(financ_cliente.Cod_juros);
                reg1.Append(financ_cliente.Cod_juros == "3" ? "00000000" : cstitulo.Vencimento.ToString("ddMMyyyy")); //Data Juros
                reg1.Append(financ_cliente.Cod_juros == "3" ? "000000000000000" : financ_cliente.Valor_juros.Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                reg1.Append(financ_cliente.Cod_desconto);
                // Desconto code 0 writes zeros in both the date and the value field.
                reg1.Append(financ_cliente.Cod_desconto == "0" ? "00000000" : cstitulo.Vencimento.ToString("ddMMyyyy"));
                reg1.Append(financ_cliente.Cod_desconto == "0" ? "000000000000000" : financ_cliente.Valor_desconto.Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                reg1.Append("0".PadLeft(15, '0'));
                reg1.Append("000000000000000");
                reg1.Append(cstitulo.Seu_numero.PadRight(25, ' '));
                reg1.Append(financ_cliente.Cod_protesto);
                reg1.Append(financ_cliente.Dias_protesto.ToString().PadLeft(2, '0'));
                reg1.Append("2");
                reg1.Append("000");
                reg1.Append("09");
                reg1.Append("0".PadLeft(10, '0'));
                reg1.Append(" ");
                if (reg1.Length != 240)
                    throw new Exception("O segmento P do Banco do Brasil é diferente de 240.");

                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// The payer segment uses the same field widths as the other Q builders:
        /// 3+4+1+5+1+1+2+1+15+40+40+15+8+15+2+1+15+40+3+20+8 = 240.
        /// </summary>
        public string segmento_q_banco_do_brasil_240(csTitulo cstitulo, csDados_Clientes dados, int cont_registros)
        {
            try
            {
                StringBuilder reg = new StringBuilder();

                reg.Append(configuracoes_banco.Banco_selecionado);
                reg.Append("0001");
                reg.Append("3");
                reg.Append(cont_registros.ToString().PadLeft(5, '0'));
                reg.Append("Q");
                reg.Append(" ");
                // The occurrence is zero-padded to two here, so "1" becomes "01".
                reg.Append(cstitulo.Tipo_ocorrencia.PadLeft(2, '0'));
                reg.Append(Convert.ToInt16(dados.Tipo_inscricao));
                reg.Append(dados.Cnpj_cliente.PadLeft(15, '0'));
                reg.Append(dados.Nome_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Nome_cliente.Substring(0, 40)) : padrao.utilitarios.RemoverAcentos(dados.Nome_cliente.PadRight(40, ' ')));
                reg.Append(dados.Endereco_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente.Substring(0, 40)) : padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente).PadRight(40, ' '));
                reg.Append(dados.Bairro_cliente.Length > 15 ? padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente.Substring(0, 15)) : padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente.PadRight(15, ' ')));
                reg.Append(dados.Cep_cliente.PadLeft(8, '0'));
                reg.Append(dados.Cidade_cliente.Length > 15 ? padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente.Substring(0, 15)) : padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente.PadRight(15, ' ')));
                reg.Append(dados.Estado_cliente);
                reg.Append("0");
                reg.Append("".PadRight(15, '0'));
                reg.Append("".PadLeft(40, ' '));
                reg.Append("000");
                reg.Append("".PadRight(20, ' '));
                reg.Append("".PadRight(8, ' '));

                if (reg.Length != 240)
                    throw new Exception("O segmento Q do Banco do Brasil é diferente de 240.");

                return reg.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Builds segment R with zeroed second and third discounts and the multa. A multa value
        /// that parses to zero forces Cod_multa to "0" on the caller's object before writing. The
        /// total is 3+4+1+5+1+1+2+1+8+15+1+8+15+1+8+15+10+40+40+3+4+13+8+33 = 240.
        /// </summary>
        public string segmento_r_banco_do_brasil_240(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, int cont_registros)
        {
            try
            {
                if (Convert.ToDouble(financ_cliente.Valor_multa) == 0)
                    financ_cliente.Cod_multa = "0";

                StringBuilder reg = new StringBuilder();
                reg.Append(configuracoes_banco.Banco_selecionado);
                reg.Append("0001");
                reg.Append("3");
                reg.Append(cont_registros.ToString().PadLeft(5, '0'));
                reg.Append("R");
                reg.Append(" ");
                reg.Append(cstitulo.Tipo_ocorrencia);
                reg.Append("0");
                reg.Append("0".PadRight(8, '0'));
                reg.Append("0".PadRight(15, '0'));
                reg.Append("0");
                reg.Append("0".PadRight(8, '0'));
                reg.Append("0".PadRight(15, '0'));
                reg.Append(financ_cliente.Cod_multa);
                // A positive multa is dated at the due date plus dias_multa; otherwise the date is
                // eight zeros.
                reg.Append(Convert.ToDouble(financ_cliente.Valor_multa) > 0 ? cstitulo.Vencimento.AddDays(financ_cliente.dias_multa).ToString("ddMMyyyy") : "00000000");
                // The stored digits are used as they are, so "0" becomes 15 zeros and "2,00"
                // becomes 000000000000200.
                reg.Append(financ_cliente.Valor_multa.Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                reg.Append("".PadRight(10, ' '));
                reg.Append("".PadRight(40, ' '));
                reg.Append("".PadRight(40, ' '));
                reg.Append("".PadRight(3, '0'));//Informações de pagamentos
                reg.Append("".PadRight(4, '0'));
                reg.Append("".PadRight(13, '0'));
                reg.Append("".PadRight(8, '0'));
                reg.Append("".PadRight(33, ' '));

                if (reg.Length != 240)
                    throw new Exception("O segmento R do Banco do Brasil é diferente de 240.");

                return reg.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Builds segment P. The if and else branches append identical fields, so a six-character
        /// convenio and any other length produce the same line. The total is
        /// 3+4+1+5+1+1+2+5+1+6+11+2+15+1+1+1+1+1+11+4+8+15+5+1+2+1+8+1+8+15+1+8+15+15+15+25+1+2+1+3+2+10+1
        /// = 240 with one-character codes and cod_baixa.
        /// </summary>
        public string segmentos_p_caixa_240(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                if (configuracoes_banco.Codigo_convenio.Length == 6)
                {
                    reg1.Append(configuracoes_banco.Banco_selecionado);
                    reg1.Append("0001");
                    reg1.Append("3");
                    reg1.Append(cont_registros.ToString().PadLeft(5, '0'));
                    reg1.Append("P");
                    reg1.Append(" ");
                    reg1.Append("01");
                    reg1.Append(configuracoes_banco.Agencia_selecionada.PadLeft(5, '0'));
                    reg1.Append(configuracoes_banco.Dac_agencia_selecionada.PadLeft(1, '0'));
                    reg1.Append(configuracoes_banco.Codigo_convenio.PadRight(6, ' '));
                    reg1.Append("".PadRight(11, '0'));
                    // Carteira RG or CR writes 14 here and 1 in the registration column below; any
                    // other carteira writes 24 and 2.
                    reg1.Append((configuracoes_banco.Carteira_selecionada == "RG" || configuracoes_banco.Carteira_selecionada == "CR") ? "14" : "24");
                    // Takes the 15 characters at positions 2 to 16 of Nosso_numero, which must
                    // therefore be at least 17 characters long; a shorter value makes Substring
                    // throw.
                    reg1.Append(cstitulo.Nosso_numero.Substring(2, 15).PadLeft(15, ' '));
                    reg1.Append("1"); //Cobrança Simples
                    reg1.Append((configuracoes_banco.Carteira_selecionada == "RG" || configuracoes_banco.Carteira_selecionada == "CR") ? "1" : "2"); //Cobrança Registrada
                    reg1.Append("2");
                    // The issuer flags are 1 followed by 2 when the bank issues the slip, and 2
                    // followed by 0 otherwise.
                    reg1.Append((configuracoes_banco.Banco_emite_boleto ? "1" : "2"));
                    reg1.Append((configuracoes_banco.Banco_emite_boleto ? "2" : "0"));
                    // Seu_numero zero-padded to 11, followed by four blanks.
                    reg1.Append(cstitulo.Seu_numero.PadLeft(11, '0'));
                    reg1.Append("".PadRight(4, ' '));
                    reg1.Append(cstitulo.Vencimento.ToString("ddMMyyyy"));
                    reg1.Append((cstitulo.Valor).ToString("N2").Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                    reg1.Append("".PadLeft(5, '0')); //Agencia Cobrança
                    reg1.Append("0");
                    reg1.Append(cstitulo.Especie);
                    reg1.Append(configuracoes_banco.Aceite);
                    reg1.Append(cstitulo.Emissao.ToString("ddMMyyyy"));
                    reg1.Append(financ_cliente.Cod_juros);
                    reg1.Append(financ_cliente.Cod_juros == "3" ? "00000000" : cstitulo.Vencimento.ToString("ddMMyyyy")); //Data Juros
                    reg1.Append(financ_cliente.Cod_juros == "3" ? "000000000000000" : financ_cliente.Valor_juros.Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                    // Desconto code 7 writes code 0 with a zero date and value; every other code,
                    // including 0, writes the due date and the Valor_desconto digits.
                    reg1.Append(financ_cliente.Cod_desconto == "7" ? "0" : financ_cliente.Cod_desconto);
                    reg1.Append(financ_cliente.Cod_desconto == "7" ? "00000000" : cstitulo.Vencimento.ToString("ddMMyyyy"));
                    reg1.Append(financ_cliente.Cod_desconto == "7" ? "000000000000000" : financ_cliente.Valor_desconto.Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                    reg1.Append("000000000000000");
                    reg1.Append("000000000000000");
                    reg1.Append(cstitulo.Seu_numero.ToString().PadLeft(25, ' '));
                    reg1.Append(financ_cliente.Cod_protesto);
                    reg1.Append(financ_cliente.Dias_protesto.ToString().PadLeft(2, '0'));
                    // cod_baixa is appended bare and dias_baixa in three digits, for example 30
                    // becomes 030.
                    reg1.Append(financ_cliente.cod_baixa);
                    reg1.Append(financ_cliente.dias_baixa.ToString().PadLeft(3, '0'));
                    reg1.Append("09");
                    reg1.Append("0".PadLeft(10, '0'));
                    reg1.Append(" ");
                }
                else
                {
                    reg1.Append(configuracoes_banco.Banco_selecionado);
                    reg1.Append("0001");
                    reg1.Append("3");
                    reg1.Append(cont_registros.ToString().PadLeft(5, '0'));
                    reg1.Append("P");
                    reg1.Append(" ");
                    reg1.Append("01");
                    reg1.Append(configuracoes_banco.Agencia_selecionada.PadLeft(5, '0'));
                    reg1.Append(configuracoes_banco.Dac_agencia_selecionada.PadLeft(1, '0'));
                    reg1.Append(configuracoes_banco.Codigo_convenio.PadRight(6, ' '));
                    reg1.Append("".PadRight(11, '0'));
                    reg1.Append((configuracoes_banco.Carteira_selecionada == "RG" || configuracoes_banco.Carteira_selecionada == "CR") ? "14" : "24");
                    reg1.Append(cstitulo.Nosso_numero.Substring(2, 15).PadLeft(15, ' '));
                    reg1.Append("1"); //Cobrança Simples
                    reg1.Append((configuracoes_banco.Carteira_selecionada == "RG" || configuracoes_banco.Carteira_selecionada == "CR") ? "1" : "2"); //Cobrança Registrada
                    reg1.Append("2");
                    reg1.Append(configuracoes_banco.Banco_emite_boleto ? "1" : "2");
                    reg1.Append(configuracoes_banco.Banco_emite_boleto ? "2" : "0");
                    reg1.Append(cstitulo.Seu_numero.PadLeft(11, '0'));
                    reg1.Append("".PadRight(4, ' '));
                    reg1.Append(cstitulo.Vencimento.ToString("ddMMyyyy"));
                    reg1.Append(cstitulo.Valor.ToString("N2").Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                    reg1.Append("".PadLeft(5, '0')); //Agencia Cobrança
                    reg1.Append("0");
                    reg1.Append(cstitulo.Especie);
                    reg1.Append(configuracoes_banco.Aceite);
                    reg1.Append(cstitulo.Emissao.ToString("ddMMyyyy"));
                    reg1.Append(financ_cliente.Cod_juros);
                    reg1.Append(financ_cliente.Cod_juros == "3" ? "00000000" : cstitulo.Vencimento.ToString("ddMMyyyy"));
                    reg1.Append(financ_cliente.Cod_juros == "3" ? "000000000000000" : financ_cliente.Valor_juros.Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                    reg1.Append(financ_cliente.Cod_desconto == "7" ? "0" : financ_cliente.Cod_desconto);
                    reg1.Append(financ_cliente.Cod_desconto == "7" ? "00000000" : cstitulo.Vencimento.ToString("ddMMyyyy"));
                    reg1.Append(financ_cliente.Cod_desconto == "7" ? "000000000000000" : financ_cliente.Valor_desconto.Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                    reg1.Append("000000000000000");
                    reg1.Append("000000000000000");
                    reg1.Append(cstitulo.Seu_numero.ToString().PadLeft(25, ' '));
                    reg1.Append(financ_cliente.Cod_protesto);
                    reg1.Append(financ_cliente.Dias_protesto.ToString().PadLeft(2, '0'));
                    reg1.Append(financ_cliente.cod_baixa);
                    reg1.Append(financ_cliente.dias_baixa.ToString().PadLeft(3, '0'));
                    reg1.Append("09");
                    reg1.Append("0".PadLeft(10, '0'));
                    reg1.Append(" ");

                }
                if (reg1.Length != 240)
                    throw new Exception("O segmento P da Caixa é diferente de 240.");

                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Builds the payer segment with the usual Q widths, totalling 240. Substring(0, 8) takes
        /// exactly eight CEP characters, so an empty or shorter CEP throws and is logged.
        /// </summary>
        public string segmento_q_caixa_240(csTitulo cstitulo, csDados_Clientes dados, int cont_registros)
        {
            try
            {
                StringBuilder reg = new StringBuilder();
                reg.Append(configuracoes_banco.Banco_selecionado);
                reg.Append("0001");
                reg.Append("3");
                reg.Append(cont_registros.ToString().PadLeft(5, '0'));
                reg.Append("Q");
                reg.Append(" ");
                reg.Append(cstitulo.Tipo_ocorrencia);
                reg.Append(Convert.ToInt16(dados.Tipo_inscricao));
                reg.Append(dados.Cnpj_cliente.PadLeft(15, '0'));
                reg.Append(dados.Nome_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Nome_cliente.Substring(0, 40)) : padrao.utilitarios.RemoverAcentos(dados.Nome_cliente.PadRight(40, ' ')));
                // A short address is padded on the right with '0', not with spaces.
                reg.Append(dados.Endereco_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente.Substring(0, 40)) : padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente).PadRight(40, '0'));
                // A short bairro or city is padded without accent removal; only values that are
                // cut go through RemoverAcentos.
                reg.Append(dados.Bairro_cliente.Length > 15 ? padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente.Substring(0, 15)) : dados.Bairro_cliente.PadRight(15, ' '));
                reg.Append(dados.Cep_cliente.Substring(0, 8));
                reg.Append(dados.Cidade_cliente.Length > 15 ? padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente.Substring(0, 15)) : dados.Cidade_cliente.PadRight(15, ' '));
                reg.Append(dados.Estado_cliente);
                reg.Append("0");
                reg.Append("0".PadLeft(15, '0'));
                reg.Append(padrao.utilitarios.RemoverAcentos("").PadLeft(40, ' '));
                reg.Append("".PadLeft(3, ' '));
                reg.Append("".PadRight(20, ' ')); //Seu numero rerente TI
                reg.Append("".PadRight(8, ' '));

                if (reg.Length != 240)
                    throw new Exception("O segmento Q da Caixa é diferente de 240.");

                return reg.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Builds segment R. Unlike the other R builders, the multa date is always the due date
        /// plus dias_multa, even with multa code 0. The total is
        /// 3+4+1+5+1+1+2+1+8+15+1+8+15+1+8+15+10+40+40+3+4+13+8+33 = 240.
        /// </summary>
        public string segmento_r_caixa_240(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, int cont_registros)
        {
            try
            {
                StringBuilder reg = new StringBuilder();
                reg.Append(configuracoes_banco.Banco_selecionado);
                reg.Append("0001");
                reg.Append("3");
                reg.Append(cont_registros.ToString().PadLeft(5, '0'));
                reg.Append("R");
                reg.Append(" ");
                reg.Append(cstitulo.Tipo_ocorrencia);
                reg.Append("0");
                reg.Append("0".PadRight(8, '0')); //Data Desconto2
                reg.Append("0".PadRight(15, '0')); //Valor/Percent Desconto 2
                reg.Append("0");
                reg.Append("0".PadRight(8, '0')); //Data Desconto3
                reg.Append("0".PadRight(15, '0')); //Valor/Percent Desconto 3
                reg.Append(financ_cliente.Cod_multa);
                reg.Append(cstitulo.Vencimento.AddDays(financ_cliente.dias_multa).ToString("ddMMyyyy"));
                reg.Append(financ_cliente.Valor_multa.Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                reg.Append("".PadRight(10, ' '));
                //Mensagem
                if (configuracoes_banco.Banco_emite_boleto)
                {
                    // The message lines are filled only when the bank issues the slip, each cut or
                    // padded to 40.
                    reg.Append((cstitulo.Cod_instrucao1.Length > 40 ? cstitulo.Cod_instrucao1.Substring(0, 40) : cstitulo.Cod_instrucao1.PadRight(40, ' ')).ToString().PadRight(40, ' '));
                    reg.Append((cstitulo.Cod_instrucao2.Length > 40 ? cstitulo.Cod_instrucao2.Substring(0, 40) : cstitulo.Cod_instrucao2.PadRight(40, ' ')).ToString().PadRight(40, ' '));
                }
                else
                {
                    reg.Append("".PadRight(40, ' '));
                    reg.Append("".PadRight(40, ' '));
                }
                reg.Append("".PadRight(3, '0'));//Informações de pagamentos
                reg.Append("".PadRight(4, '0'));
                reg.Append("".PadRight(13, '0'));
                reg.Append("".PadRight(8, '0'));
                reg.Append("".PadRight(33, ' '));

                if (reg.Length != 240)
                    throw new Exception("O segmento R da Caixa é diferente de 240.");

                return reg.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Builds segment P with the same widths as segmentos_p_banco_do_brasil_240:
        /// 3+4+1+5+1+1+2+5+1+12+1+1+20+1+1+1+1+1+15+8+15+5+1+2+1+8+1+8+15+1+8+15+15+15+25+1+2+1+3+2+10+1
        /// = 240.
        /// </summary>
        public string segmento_p_hsbc_240(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                reg1.Append(configuracoes_banco.Banco_selecionado.ToString().PadLeft(3, '0'));
                reg1.Append("0001");
                reg1.Append("3");
                reg1.Append(cont_registros.ToString().PadLeft(5, '0'));
                reg1.Append("P");
                reg1.Append("".PadRight(1, ' '));
                reg1.Append(cstitulo.Tipo_ocorrencia.ToString().PadLeft(2, '0'));
                reg1.Append(configuracoes_banco.Agencia_selecionada.ToString().PadLeft(5, '0'));
                reg1.Append(configuracoes_banco.Dac_agencia_selecionada.ToString().PadLeft(1, '0'));
                reg1.Append(configuracoes_banco.Conta_selecionada.ToString().PadLeft(12, '0'));
                reg1.Append(configuracoes_banco.Dac_conta_selecionado.ToString().PadLeft(1, '0'));
                // Dac_conta_selecionado fills both the account-digit column and the single column
                // after it.
                reg1.Append(configuracoes_banco.Dac_conta_selecionado.ToString().PadLeft(1, '0'));
                // Nosso_numero is zero-padded on the left to 20.
                reg1.Append(cstitulo.Nosso_numero.ToString().PadLeft(20, '0'));
                reg1.Append("1");
                // Three of the five flag columns follow Banco_emite_boleto: 1 when the bank issues
                // the slip and 2 otherwise.
                reg1.Append((configuracoes_banco.Banco_emite_boleto ? "1" : "2").PadLeft(1, '0'));
                reg1.Append("2");
                reg1.Append((configuracoes_banco.Banco_emite_boleto ? "1" : "2").PadLeft(1, '0'));
                reg1.Append((configuracoes_banco.Banco_emite_boleto ? "1" : "2").PadLeft(1, '0'));
                reg1.Append(cstitulo.Seu_numero.ToString().PadLeft(15, '0'));
                reg1.Append(cstitulo.Vencimento.ToString("ddMMyyyy").PadLeft(8, '0'));
                reg1.Append((cstitulo.Valor).ToString("N2").Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                // "0".PadLeft(5, ' ') writes four spaces followed by 0.
                reg1.Append("0".PadLeft(5, ' '));
                reg1.Append("0".PadLeft(1, ' '));
                reg1.Append(cstitulo.Especie.ToString().PadLeft(2, '0'));
                reg1.Append(configuracoes_banco.Aceite.ToString().PadLeft(1, '0'));
                reg1.Append(cstitulo.Emissao.ToString("ddMMyyyy").PadLeft(8, '0'));
                reg1.Append(financ_cliente.Cod_juros.ToString().PadLeft(1, '0'));
                reg1.Append(financ_cliente.Cod_juros == "3" ? "00000000" : cstitulo.Vencimento.ToString("ddMMyyyy").ToString().PadLeft(8, '0'));
                // Valor_juros digits are written whatever the code, even when code 3 has zeroed
                // the date.
                reg1.Append((financ_cliente.Valor_juros).ToString().Replace(",", "").Replace(".", "").ToString().PadLeft(15, '0'));
                reg1.Append(financ_cliente.Cod_desconto.ToString().PadLeft(1, '0'));
                reg1.Append(financ_cliente.Cod_desconto == "0" ? "00000000" : cstitulo.Vencimento.ToString("ddMMyyyy").ToString().PadLeft(8, '0'));
                // Only commas are stripped from Valor_desconto here.
                reg1.Append(financ_cliente.Valor_desconto.Replace(",", "").ToString().PadLeft(15, '0'));
                // Both 15-column fields hold a 0 right-aligned in spaces.
                reg1.Append("0".PadLeft(15, ' '));
                reg1.Append("0".PadLeft(15, ' '));
                reg1.Append(cstitulo.Seu_numero.ToString().PadLeft(25, '0'));
                reg1.Append(financ_cliente.Cod_protesto.ToString().PadLeft(1, '0'));
                reg1.Append(financ_cliente.Dias_protesto.ToString().PadLeft(2, '0'));
                reg1.Append("".PadRight(1, ' '));//Campo obser banco
                reg1.Append("".PadRight(3, ' '));//Campo nota Tarifa
                reg1.Append("09");//Campo das baixas automáticas: Sempre 09.
                reg1.Append("0".PadLeft(10, ' '));//Branco para o padrão CNAB240 das linhas HSBC
                reg1.Append("".PadRight(1, ' '));
                if (reg1.Length != 240)
                    throw new Exception("O segmento P do HSBC é diferente de 240.");
                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Builds the payer segment with text fields right-aligned through PadLeft and never cut: a
        /// 10-character city becomes five spaces followed by the city. Any field longer than its
        /// width pushes the line past 240 and fails the check. The total is
        /// 3+4+1+5+1+1+2+1+15+40+38+2+15+8+15+2+1+15+40+3+20+8 = 240.
        /// </summary>
        public string segmento_q_hsbc_240(csTitulo cstitulo, csDados_Clientes dados, int cont_registros)
        {
            try
            {
                StringBuilder reg = new StringBuilder();
                reg.Append(configuracoes_banco.Banco_selecionado.ToString().PadLeft(3, '0'));
                reg.Append("0001");
                reg.Append("3");
                reg.Append(cont_registros.ToString().PadLeft(5, '0'));
                reg.Append("Q");
                reg.Append("".PadRight(1, ' '));
                reg.Append(cstitulo.Tipo_ocorrencia.ToString().PadLeft(2, '0'));
                // The inscription type is appended bare and must be one character.
                reg.Append(dados.Tipo_inscricao);
                reg.Append(dados.Cnpj_cliente.ToString().PadLeft(15, '0'));
                reg.Append(padrao.utilitarios.RemoverAcentos(dados.Nome_cliente).ToString().PadLeft(40, ' '));
                reg.Append(padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente).ToString().PadLeft(38, ' '));
                reg.Append("".PadRight(2, ' '));
                reg.Append(padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente).ToString().PadLeft(15, ' '));
                reg.Append(dados.Cep_cliente.ToString().PadLeft(8, '0'));
                reg.Append(padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente).ToString().PadLeft(15, ' '));
                reg.Append(padrao.utilitarios.RemoverAcentos(dados.Estado_cliente).ToString().PadLeft(2, ' '));
                reg.Append("0".PadLeft(1, ' '));
                reg.Append("0".PadLeft(15, ' '));
                reg.Append("".PadRight(40, ' '));
                reg.Append("".PadRight(3, ' '));
                reg.Append("".PadRight(20, ' '));
                reg.Append("".PadRight(8, ' '));

                if (reg.Length != 240)
                    throw new Exception("O segmento Q do HSBC é diferente de 240.");

                return reg.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Builds segment R: 3+4+1+5+1+1+2+1+8+15+1+8+15+1+8+15+10+40+40+61 = 240. The slots before
        /// the multa hold "0" or 0s right-aligned in spaces, and the occurrence columns hold " 0"
        /// instead of the title's code.
        /// </summary>
        public string segmento_r_hsbc_240(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, int cont_registros)
        {
            try
            {
                StringBuilder reg = new StringBuilder();
                reg.Append(configuracoes_banco.Banco_selecionado.ToString().PadLeft(3, '0'));
                reg.Append("0001");
                reg.Append("3");
                reg.Append(cont_registros.ToString().PadLeft(5, '0'));
                reg.Append("R");
                reg.Append("0".PadLeft(1, ' '));
                reg.Append("0".PadLeft(2, ' '));
                reg.Append("0".PadLeft(1, ' '));
                reg.Append("0".PadLeft(8, ' '));
                reg.Append("0".PadLeft(15, ' '));
                reg.Append("0".PadLeft(1, ' '));
                reg.Append("0".PadLeft(8, ' '));
                reg.Append("0".PadLeft(15, ' '));
                reg.Append(financ_cliente.Cod_multa);
                // Multa code 0 writes eight zeros; otherwise the date is the due date plus
                // dias_multa.
                reg.Append(financ_cliente.Cod_multa == "0" ? "0".PadLeft(8, '0') : cstitulo.Vencimento.AddDays(financ_cliente.dias_multa).ToString("ddMMyyyy").ToString().PadLeft(8, '0'));
                reg.Append(financ_cliente.Valor_multa.Replace(",", "").Replace(".", "").ToString().PadLeft(15, '0'));
                reg.Append("".PadRight(10, ' '));
                //Mensagem
                if (configuracoes_banco.Banco_emite_boleto)
                {
                    reg.Append((cstitulo.Cod_instrucao1.Length > 40 ? cstitulo.Cod_instrucao1.Substring(0, 40) : cstitulo.Cod_instrucao1.PadRight(40, ' ')).ToString().PadRight(40, ' '));
                    reg.Append((cstitulo.Cod_instrucao2.Length > 40 ? cstitulo.Cod_instrucao2.Substring(0, 40) : cstitulo.Cod_instrucao2.PadRight(40, ' ')).ToString().PadRight(40, ' '));
                }
                else
                {
                    reg.Append("".PadRight(40, ' '));
                    reg.Append("".PadRight(40, ' '));
                }
                reg.Append("".ToString().PadRight(61, ' '));
                if (reg.Length != 240)
                    throw new Exception("O segmento R do HSBC é diferente de 240.");
                return reg.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Builds segment P. A 20-character number block is made from the title's number, the
        /// parcel number, the carteira, a literal 4 and five blanks. A zero parcel becomes 1 and a
        /// zero juros value forces juros code 0, and both changes are written into the caller's
        /// objects.
        /// </summary>
        public string segmento_p_sicoob_240(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                // Convert.ToInt32 needs a numeric Parcela_num: "0" is replaced by "1" and text
                // that is not a number throws FormatException.
                if (Convert.ToInt32(cstitulo.Parcela_num) == 0) cstitulo.Parcela_num = "1";
                // Example: Nosso_numero "1234-5", parcel "3" and carteira "1" give "0000012345" +
                // "03" + "01" + "4" + five spaces, 20 characters. A number longer than ten digits
                // without its hyphen lengthens the block.
                string NossoNumero = cstitulo.Nosso_numero.Replace("-","").PadLeft(10, '0') + Convert.ToInt32(cstitulo.Parcela_num).ToString().PadLeft(2, '0') + configuracoes_banco.Carteira_selecionada.PadLeft(2, '0') + "4" + "".PadLeft(5, ' ');
                // A zero juros value sets the code to 0, which zeroes the juros date below.
                if (Convert.ToDouble(financ_cliente.Valor_juros) == 0)
                {
                    financ_cliente.Cod_juros = "0";
                }
                reg1.Append(configuracoes_banco.Banco_selecionado);
                reg1.Append("0001".ToString().PadRight(4, ' '));
                reg1.Append("3");
                reg1.Append(cont_registros.ToString().PadLeft(5, '0'));
                reg1.Append("P");
                reg1.Append("".PadRight(1, ' '));
                reg1.Append("01".ToString().PadRight(2, ' '));
                reg1.Append(configuracoes_banco.Agencia_selecionada.PadLeft(5,'0'));
                reg1.Append(configuracoes_banco.Dac_agencia_selecionada);
                reg1.Append(configuracoes_banco.Conta_selecionada.PadLeft(12, '0'));
                reg1.Append(configuracoes_banco.Dac_conta_selecionado);
                reg1.Append("".PadRight(1, ' '));
                reg1.Append(NossoNumero.ToString().PadRight(20, ' '));
                // The carteira is appended bare here, and the total of 240 assumes one character;
                // inside the number block above it was padded to two.
                reg1.Append(configuracoes_banco.Carteira_selecionada);
                reg1.Append("0");
                reg1.Append("".ToString().PadRight(1, ' '));
                reg1.Append(configuracoes_banco.Banco_emite_boleto ? "1" : "2");
                reg1.Append((configuracoes_banco.Banco_emite_boleto ? "1" : "2").ToString().PadRight(1, ' '));
                reg1.Append(cstitulo.Seu_numero.ToString().PadRight(15, ' '));
                reg1.Append(cstitulo.Vencimento.ToString("ddMMyyyy").ToString());
                reg1.Append((cstitulo.Valor).ToString("N2").Replace(",", "").Replace(".", "").Trim().PadLeft(15, '0'));
                reg1.Append("0".PadLeft(5, '0'));
                reg1.Append("".ToString().PadRight(1, ' '));
                reg1.Append(configuracoes_banco.Especie_documento.ToString().PadRight(2, '0'));
                reg1.Append(configuracoes_banco.Aceite);
                reg1.Append(cstitulo.Emissao.ToString("ddMMyyyy").ToString());
                reg1.Append(financ_cliente.Cod_juros);
                // Juros start the day after the due date: any code other than 0 writes
                // Vencimento.AddDays(1).
                reg1.Append(financ_cliente.Cod_juros == "0" ? "00000000" : cstitulo.Vencimento.AddDays(1).ToString("ddMMyyyy"));
                reg1.Append(financ_cliente.Valor_juros.Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                reg1.Append(financ_cliente.Cod_desconto);
                reg1.Append(financ_cliente.Cod_desconto == "0" ? "00000000" : cstitulo.Vencimento.ToString("ddMMyyyy"));
                reg1.Append(financ_cliente.Valor_desconto.Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                reg1.Append("0".ToString().PadLeft(15, '0'));
                reg1.Append("0".ToString().PadLeft(15, '0'));
                reg1.Append(cstitulo.Seu_numero.ToString().Trim().PadRight(25, ' '));
                reg1.Append(financ_cliente.Cod_protesto.ToString().PadRight(1, ' '));
                // The protest days in two digits.
                reg1.Append(financ_cliente.Dias_protesto.ToString().PadLeft(2, '0'));
                reg1.Append("0".ToString().PadRight(1, ' '));
                reg1.Append(" ".ToString().PadRight(3, ' ')); //Campo obervação do banco
                reg1.Append("09".PadLeft(2, ' '));
                reg1.Append("0000000000".PadLeft(10, '0'));
                reg1.Append("".PadRight(1, ' '));//Branco para Monetário 
                if (reg1.Length != 240)
                    throw new Exception("O segmento P do Sicoob é diferente de 240.");
                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Builds the payer segment with the usual Q widths:
        /// 3+4+1+5+1+1+2+1+15+40+40+15+8+15+2+1+15+40+3+20+8 = 240.
        /// </summary>
        public string segmento_q_sicoob_240(csTitulo cstitulo, csDados_Clientes dados, int cont_registros)
        {
            try
            {
                StringBuilder reg = new StringBuilder();
                // The bank value is padded on the right with spaces to three.
                reg.Append(configuracoes_banco.Banco_selecionado.ToString().PadRight(3, ' '));
                reg.Append("0001");
                reg.Append("3");
                reg.Append(cont_registros.ToString().PadLeft(5, '0'));
                reg.Append("Q");
                reg.Append("".PadRight(1, ' '));
                reg.Append(cstitulo.Tipo_ocorrencia.ToString().PadRight(2, ' '));
                reg.Append(Convert.ToInt16(dados.Tipo_inscricao));
                reg.Append(dados.Cnpj_cliente.ToString().PadLeft(15, '0'));
                reg.Append(dados.Nome_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Nome_cliente.Substring(0, 40)) : padrao.utilitarios.RemoverAcentos(dados.Nome_cliente.PadRight(40, ' ')));
                reg.Append(dados.Endereco_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente.Substring(0, 40)) : padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente.PadRight(40, ' ')));
                reg.Append(dados.Bairro_cliente.Length > 15 ? padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente.Substring(0, 15)) : padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente.PadRight(15, ' ')));
                // The CEP is right-padded with zeros only to five, so an eight-character CEP
                // passes unchanged and the line reaches 240; anything shorter than eight leaves
                // the line short.
                reg.Append(dados.Cep_cliente.ToString().PadRight(5, '0'));
                reg.Append(dados.Cidade_cliente.Length > 15 ? padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente.Substring(0, 15)) : padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente).PadRight(15, ' '));
                reg.Append(dados.Estado_cliente.ToString().PadRight(2, ' '));
                reg.Append("0");
                reg.Append("0".ToString().PadLeft(15, '0'));
                reg.Append("".ToString().PadRight(40, ' '));
                reg.Append("000");
                reg.Append("".PadRight(20, ' '));
                reg.Append("".PadRight(8, ' '));

                if (reg.Length != 240)
                    throw new Exception("O segmento Q do Sicoob é diferente de 240.");

                return reg.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Builds segment R. A dias_multa of 0 becomes 1 on the caller's object, so a multa with no
        /// configured delay is dated the day after the due date. The total is
        /// 3+4+1+5+1+1+2+1+8+15+1+8+15+1+8+15+10+40+40+20+8+3+5+1+12+1+1+1+9 = 240.
        /// </summary>
        public string segmento_r_sicoob_240(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, int cont_registros)
        {
            try
            {

                if (financ_cliente.dias_multa == 0)
                {
                    financ_cliente.dias_multa = 1;
                }
                StringBuilder reg = new StringBuilder();
                reg.Append(configuracoes_banco.Banco_selecionado.PadLeft(3, '0'));
                reg.Append("0001");
                reg.Append("3");
                reg.Append(cont_registros.ToString().PadLeft(5, '0'));
                reg.Append("R");
                reg.Append(" ");
                reg.Append(cstitulo.Tipo_ocorrencia);
                reg.Append("0");
                reg.Append("0".PadRight(8, '0'));
                reg.Append("0".PadRight(15, '0'));
                reg.Append("0");
                reg.Append("0".PadRight(8, '0'));
                reg.Append("0".PadRight(15, '0'));
                reg.Append(financ_cliente.Cod_multa);
                // Multa code 0 writes eight zeros; otherwise the date is the due date plus
                // dias_multa.
                reg.Append(financ_cliente.Cod_multa == "0" ? "00000000" : cstitulo.Vencimento.AddDays(financ_cliente.dias_multa).ToString("ddMMyyyy"));
                reg.Append(financ_cliente.Valor_multa.Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                reg.Append("".PadRight(10, ' '));
                // Cod_instrucao1 is the first message line: cut and stripped of accents when
                // longer than 40, and space-padded otherwise.
                reg.Append(cstitulo.Cod_instrucao1.Length > 40 ? padrao.utilitarios.RemoverAcentos(cstitulo.Cod_instrucao1.Substring(0, 40)) : cstitulo.Cod_instrucao1.PadRight(40, ' '));
                reg.Append("".PadRight(40, ' '));
                // Twenty blanks are followed by runs of zeros and blanks totalling
                // 8+3+5+1+12+1+1+1+9 columns, which close the line.
                reg.Append("".PadRight(20, ' '));
                reg.Append("".PadLeft(8, '0'));//Informações de pagamentos
                reg.Append("".PadLeft(3, '0'));
                reg.Append("".PadLeft(5, '0'));
                reg.Append("".PadRight(1, ' '));
                reg.Append("000000000000");
                reg.Append("".PadRight(1, ' '));
                reg.Append("".PadRight(1, ' '));
                reg.Append("0");
                reg.Append("".PadRight(9, ' '));
                if (reg.Length != 240)
                    throw new Exception("O segmento R do Sicoob é diferente de 240.");

                return reg.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Same layout as segmento_p_sicoob_240, except that Nosso_numero has its '/' and '-'
        /// removed and is written directly, left-aligned in 20 columns. The two flags after the
        /// carteira are 1 and 1, and the columns after the protest days hold 1 and 000. A protesto
        /// code 3 sets Dias_protesto to 0 on the caller's object.
        /// </summary>
        public string segmento_p_sicredi_240(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                if(financ_cliente.Cod_protesto.ToString() == "3")
                {
                    financ_cliente.Dias_protesto = 0;
                }
                if (Convert.ToInt32(cstitulo.Parcela_num) == 0) cstitulo.Parcela_num = "1";
                reg1.Append(configuracoes_banco.Banco_selecionado);
                reg1.Append("0001".ToString().PadRight(4, ' '));
                reg1.Append("3");
                reg1.Append(cont_registros.ToString().PadLeft(5, '0'));
                reg1.Append("P");
                reg1.Append("".PadRight(1, ' '));
                reg1.Append("01".ToString().PadRight(2, ' '));
                reg1.Append(configuracoes_banco.Agencia_selecionada.PadLeft(5, '0'));
                reg1.Append(configuracoes_banco.Dac_agencia_selecionada);
                reg1.Append(configuracoes_banco.Conta_selecionada.PadLeft(12, '0'));
                reg1.Append(configuracoes_banco.Dac_conta_selecionado);
                reg1.Append("".PadRight(1, ' '));
                // For example "12/345678-9" becomes "123456789" followed by 11 spaces.
                reg1.Append(cstitulo.Nosso_numero.ToString().Replace("/", "").Replace("-","").PadRight(20, ' '));
                reg1.Append(configuracoes_banco.Carteira_selecionada);
                reg1.Append("1");
                reg1.Append("1".ToString().PadRight(1, ' '));
                reg1.Append(configuracoes_banco.Banco_emite_boleto ? "1" : "2");
                reg1.Append((configuracoes_banco.Banco_emite_boleto ? "1" : "2").ToString().PadRight(1, ' '));
                reg1.Append(cstitulo.Seu_numero.ToString().PadRight(15, ' '));
                reg1.Append(cstitulo.Vencimento.ToString("ddMMyyyy").ToString());
                reg1.Append((cstitulo.Valor).ToString("N2").Replace(",", "").Replace(".", "").Trim().PadLeft(15, '0'));
                reg1.Append("0".PadLeft(5, '0'));
                reg1.Append("".ToString().PadRight(1, ' '));
                reg1.Append(configuracoes_banco.Especie_documento.ToString().PadRight(2, '0'));
                reg1.Append(configuracoes_banco.Aceite);
                reg1.Append(cstitulo.Emissao.ToString("ddMMyyyy").ToString());
                reg1.Append(financ_cliente.Cod_juros);
                // As in the sicoob variant, juros start the day after the due date unless the code
                // is 0.
                reg1.Append(financ_cliente.Cod_juros == "0" ? "00000000" : cstitulo.Vencimento.AddDays(1).ToString("ddMMyyyy"));
                reg1.Append(financ_cliente.Valor_juros.Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                reg1.Append(financ_cliente.Cod_desconto);
                reg1.Append(financ_cliente.Cod_desconto == "0" ? "00000000" : cstitulo.Vencimento.ToString("ddMMyyyy"));
                reg1.Append(financ_cliente.Valor_desconto.Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                reg1.Append("0".ToString().PadLeft(15, '0'));
                reg1.Append("0".ToString().PadLeft(15, '0'));
                reg1.Append(cstitulo.Seu_numero.ToString().Trim().PadRight(25, ' '));
                reg1.Append(financ_cliente.Cod_protesto.ToString().PadRight(1, ' '));
                // After the reset above, protesto code 3 writes 00 here.
                reg1.Append(financ_cliente.Dias_protesto.ToString().PadLeft(2, '0'));
                reg1.Append("1".ToString().PadRight(1, ' '));
                reg1.Append("0".ToString().PadRight(3, '0')); //Campo obervação do banco
                reg1.Append("09".PadLeft(2, ' '));
                reg1.Append("0000000000".PadLeft(10, '0'));
                reg1.Append("".PadRight(1, ' '));//Branco para Monetário 
                if (reg1.Length != 240)
                    throw new Exception("O segmento P do Sicoob é diferente de 240.");
                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Same fields as segmento_q_sicoob_240, except for three zeros in place of the literal 000
        /// and a 0 right-aligned in the 20-column area, again totalling 240.
        /// </summary>
        public string segmento_q_sicredi_240(csTitulo cstitulo, csDados_Clientes dados, int cont_registros)
        {
            try
            {
                StringBuilder reg = new StringBuilder();
                reg.Append(configuracoes_banco.Banco_selecionado.ToString().PadRight(3, ' '));
                reg.Append("0001");
                reg.Append("3");
                reg.Append(cont_registros.ToString().PadLeft(5, '0'));
                reg.Append("Q");
                reg.Append("".PadRight(1, ' '));
                reg.Append(cstitulo.Tipo_ocorrencia.ToString().PadRight(2, ' '));
                reg.Append(Convert.ToInt16(dados.Tipo_inscricao));
                reg.Append(dados.Cnpj_cliente.ToString().PadLeft(15, '0'));
                reg.Append(dados.Nome_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Nome_cliente.Substring(0, 40)) : padrao.utilitarios.RemoverAcentos(dados.Nome_cliente.PadRight(40, ' ')));
                reg.Append(dados.Endereco_cliente.Length > 40 ? padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente.Substring(0, 40)) : padrao.utilitarios.RemoverAcentos(dados.Endereco_cliente.PadRight(40, ' ')));
                reg.Append(dados.Bairro_cliente.Length > 15 ? padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente.Substring(0, 15)) : padrao.utilitarios.RemoverAcentos(dados.Bairro_cliente.PadRight(15, ' ')));
                // As in the sicoob variant, padding to five leaves an eight-character CEP
                // unchanged.
                reg.Append(dados.Cep_cliente.ToString().PadRight(5, '0'));
                reg.Append(dados.Cidade_cliente.Length > 15 ? padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente.Substring(0, 15)) : padrao.utilitarios.RemoverAcentos(dados.Cidade_cliente).PadRight(15, ' '));
                reg.Append(dados.Estado_cliente.ToString().PadRight(2, ' '));
                reg.Append("0");
                reg.Append("0".ToString().PadLeft(15, '0'));
                reg.Append("".ToString().PadRight(40, ' '));
                reg.Append("".PadRight(3, '0'));
                reg.Append("0".PadLeft(20, ' '));
                reg.Append("".PadRight(8, ' '));

                if (reg.Length != 240)
                    throw new Exception("O segmento Q do Sicoob é diferente de 240.");

                return reg.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Same layout and the same dias_multa adjustment as segmento_r_sicoob_240: a delay of 0
        /// becomes 1 on the caller's object before the multa date is computed.
        /// </summary>
        public string segmento_r_sicredi_240(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, int cont_registros)
        {
            try
            {

                if (financ_cliente.dias_multa == 0)
                {
                    financ_cliente.dias_multa = 1;
                }
                StringBuilder reg = new StringBuilder();
                reg.Append(configuracoes_banco.Banco_selecionado.PadLeft(3, '0'));
                reg.Append("0001");
                reg.Append("3");
                reg.Append(cont_registros.ToString().PadLeft(5, '0'));
                reg.Append("R");
                reg.Append(" ");
                reg.Append(cstitulo.Tipo_ocorrencia);
                reg.Append("0");
                reg.Append("0".PadRight(8, '0'));
                reg.Append("0".PadRight(15, '0'));
                reg.Append("0");
                reg.Append("0".PadRight(8, '0'));
                reg.Append("0".PadRight(15, '0'));
                reg.Append(financ_cliente.Cod_multa);
                // Multa code 0 writes zeros; otherwise the date is the due date plus the possibly
                // adjusted dias_multa.
                reg.Append(financ_cliente.Cod_multa == "0" ? "00000000" : cstitulo.Vencimento.AddDays(financ_cliente.dias_multa).ToString("ddMMyyyy"));
                reg.Append(financ_cliente.Valor_multa.Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                reg.Append("".PadRight(10, ' '));
                reg.Append(cstitulo.Cod_instrucao1.Length > 40 ? padrao.utilitarios.RemoverAcentos(cstitulo.Cod_instrucao1.Substring(0, 40)) : cstitulo.Cod_instrucao1.PadRight(40, ' '));
                reg.Append("".PadRight(40, ' '));
                reg.Append("".PadRight(20, ' '));
                reg.Append("".PadLeft(8, '0'));//Informações de pagamentos
                reg.Append("".PadLeft(3, '0'));
                reg.Append("".PadLeft(5, '0'));
                reg.Append("".PadRight(1, ' '));
                reg.Append("000000000000");
                reg.Append("".PadRight(1, ' '));
                reg.Append("".PadRight(1, ' '));
                reg.Append("0");
                reg.Append("".PadRight(9, ' '));
                if (reg.Length != 240)
                    throw new Exception("O segmento R do Sicoob é diferente de 240.");

                return reg.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        #endregion

        #region TRAILLER
        /// <summary>
        /// Closes a 400-column file with record type 9, 393 blanks and the caller's count in six
        /// digits: 1+393+6 = 400. The count is written as passed, so 12 becomes 000012.
        /// </summary>
        public string trailer_itau_400(int cont_registros)
        {
            try
            {
                StringBuilder reg9 = new StringBuilder();
                reg9.Append("9");
                reg9.Append("".PadLeft(393, ' '));
                reg9.Append(cont_registros.ToString().PadLeft(6, '0'));
                // Only a shorter line is rejected: a count above 999999 takes seven digits and
                // makes a 401-character line, which this check lets through.
                if (reg9.Length < 400)
                    throw new Exception("A linha trailer do Itaú é diferente de 400.");

                return reg9.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Same three fields and widths as trailer_itau_400, with blank filler.
        /// </summary>
        public string trailer_bradesco_400(int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                reg1.Append("9");
                reg1.Append("".PadRight(393, ' '));
                reg1.Append(cont_registros.ToString().PadLeft(6, '0'));
                if (reg1.Length < 400)
                    throw new Exception("A linha trailer do Bradesco é diferente de 400.");
                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Same three fields as trailer_itau_400, but the 393 filler columns are zeros instead of
        /// spaces.
        /// </summary>
        public string trailer_caixa_400(int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                reg1.Append("9");
                reg1.Append("".PadLeft(393, '0'));
                reg1.Append(cont_registros.ToString().PadLeft(6, '0'));

                if (reg1.Length < 400)
                    throw new Exception("A linha trailer do Caixa é diferente de 400.");

                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Writes the count twice, after the type and at the end, with TotalRegistro in cents and
        /// 374 zeros between: 1+6+13+374+6 = 400.
        /// </summary>
        public string trailer_santander_400(int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                reg1.Append("9");
                reg1.Append(cont_registros.ToString().PadLeft(6, '0'));
                // A TotalRegistro of 1500.75 becomes "1.500,75" or "1,500.75" under N2, then
                // 150075, then 0000000150075. Any rounding to two decimals happens in the format
                // step.
                reg1.Append((Convert.ToDouble(TotalRegistro)).ToString("n2").Replace(",", "").Replace(".", "").PadLeft(13, '0'));
                reg1.Append("".PadLeft(374, '0'));
                reg1.Append(cont_registros.ToString().PadLeft(6, '0'));
                if (reg1.Length < 400)
                    throw new Exception("A linha trailer do Santander é diferente de 400.");

                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Same layout as trailer_itau_400: type 9, 393 blanks and the count as passed.
        /// </summary>
        public string trailer_banco_brasil_400(int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                reg1.Append("9");
                reg1.Append("".PadLeft(393, ' '));
                reg1.Append(cont_registros.ToString().PadLeft(6, '0'));

                if (reg1.Length < 400)
                    throw new Exception("A linha trailer do Banco do Brasil é diferente de 400.");
                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Type 9, 393 zeros and the count as passed, like trailer_caixa_400.
        /// </summary>
        public string trailer_HSBC_400(int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                reg1.Append("9");
                reg1.Append("".PadLeft(393, '0'));
                reg1.Append(cont_registros.ToString().PadLeft(6, '0'));

                if (reg1.Length < 400)
                    throw new Exception("A linha trailer do HSBC é diferente de 400.");
                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Same layout as trailer_HSBC_400, with zero filler and the count as passed.
        /// </summary>
        public string trailer_Uniprime_400(int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                reg1.Append("9");
                reg1.Append("".PadLeft(393, '0'));
                reg1.Append(cont_registros.ToString().PadLeft(6, '0'));

                if (reg1.Length < 400)
                    throw new Exception("A linha trailer do HSBC é diferente de 400.");
                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// A 240-column file trailer that writes a fixed bank literal instead of Banco_selecionado,
        /// batch 9999 and a batch count of 1. The total is 3+4+1+9+6+6+6+205 = 240.
        /// </summary>
        public string trailer_itau_240(int cont_registros)
        {
            try
            {
                StringBuilder reg9 = new StringBuilder();
                reg9.Append("341");
                reg9.Append("9999");
                reg9.Append("9");
                reg9.Append("".PadRight(9, ' '));
                reg9.Append("1".ToString().PadLeft(6, '0'));
                // The record count written is the argument plus three, so 5 becomes 000008.
                reg9.Append((cont_registros + 3).ToString().PadLeft(6, '0'));
                reg9.Append("0".PadLeft(6, ' '));
                reg9.Append("0".PadLeft(205, ' '));
                if (reg9.Length < 240)
                    throw new Exception("A linha trailer do Itaú é diferente de 240.");
                return reg9.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// A batch trailer whose totals are all zeros. The total is 3+4+1+9+6+6+17+6+17+46+8+117 =
        /// 240.
        /// </summary>
        public string trailer_lote_itau_240(int cont_registros)
        {
            try
            {
                StringBuilder reg5 = new StringBuilder();
                // The count goes up by one before it is written, so 6 becomes 000007. The
                // parameter is passed by value, so the caller's variable is unchanged.
                cont_registros++;
                reg5.Append("341");
                reg5.Append("0001");
                reg5.Append("5");
                reg5.Append("".PadRight(9, ' '));
                reg5.Append(cont_registros.ToString().PadLeft(6, '0'));
                reg5.Append("0".ToString().PadLeft(6, '0'));
                reg5.Append("0".ToString().PadLeft(17, '0'));
                reg5.Append("0".ToString().PadLeft(6, '0'));
                reg5.Append("0".ToString().PadLeft(17, '0'));
                // "0".PadLeft(46, ' ') writes 45 spaces followed by a zero.
                reg5.Append("0".PadLeft(46, ' '));
                reg5.Append("0".ToString().PadRight(8, ' ')); //Numero do Aviso Bancário
                reg5.Append("".PadRight(117, ' '));
                if (reg5.Length < 240)
                    throw new Exception("A linha trailer do lote do Itaú é diferente de 240.");
                return reg5.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// The file trailer, with Banco_selecionado appended bare and the count written as the
        /// argument plus three: 3+4+1+9+6+6+6+205 = 240.
        /// </summary>
        public string trailer_banco_do_brasil_240(int cont_registros)
        {
            try
            {
                StringBuilder reg9 = new StringBuilder();
                reg9.Append(configuracoes_banco.Banco_selecionado);
                reg9.Append("9999");
                reg9.Append("9");
                reg9.Append("".PadRight(9, ' '));
                reg9.Append("1".ToString().PadLeft(6, '0'));
                reg9.Append((cont_registros + 3).ToString().PadLeft(6, '0'));
                reg9.Append("000000");
                reg9.Append("".PadRight(205, ' '));
                if (reg9.Length < 240)
                    throw new Exception("A linha trailer do Banco do Brasil é diferente de 240.");
                return reg9.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// The batch trailer counts the argument plus one through a local increment and fills every
        /// total with 92 zeros: 3+4+1+9+6+92+8+117 = 240.
        /// </summary>
        public string trailer_lote_banco_do_brasil_240(int cont_registros)
        {
            try
            {
                StringBuilder reg = new StringBuilder();
                cont_registros++;
                reg.Append(configuracoes_banco.Banco_selecionado);
                reg.Append("0001");
                reg.Append("5");
                reg.Append("".PadRight(9, ' '));
                reg.Append(cont_registros.ToString().PadLeft(6, '0'));
                reg.Append("".PadRight(92, '0'));
                reg.Append("".ToString().PadRight(8, ' '));
                reg.Append("".PadRight(117, ' '));
                if (reg.Length < 240)
                    throw new Exception("A linha trailer do lote do Banco do Brasil é diferente de 240.");
                return reg.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// The file trailer writes the count plus three, and six blanks where the other file
        /// trailers write zeros.
        /// </summary>
        public string trailer_caixa_240(int cont_registros)
        {
            try
            {
                StringBuilder reg = new StringBuilder();

                reg.Append(configuracoes_banco.Banco_selecionado);
                reg.Append("9999");
                reg.Append("9");
                reg.Append("".PadRight(9, ' '));
                reg.Append("1".ToString().PadLeft(6, '0'));
                reg.Append((cont_registros + 3).ToString().PadLeft(6, '0'));
                reg.Append((" ").PadLeft(6, ' '));
                reg.Append("".PadRight(205, ' '));
                if (reg.Length < 240)
                    throw new Exception("A linha trailer da Caixa é diferente de 240.");
                return reg.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// The count plus one is computed inline, followed by 69 zeros and 31 blanks:
        /// 3+4+1+9+6+69+31+117 = 240.
        /// </summary>
        public string trailer_lote_caixa_240(int cont_registros)
        {
            try
            {
                StringBuilder reg = new StringBuilder();
                reg.Append(configuracoes_banco.Banco_selecionado);
                reg.Append("0001");
                reg.Append("5");
                reg.Append("".PadRight(9, ' '));
                reg.Append((cont_registros + 1).ToString().PadLeft(6, '0'));
                reg.Append("0".PadRight(69, '0'));
                reg.Append(" ".PadRight(31, ' '));
                reg.Append("".PadRight(117, ' '));

                if (reg.Length < 240)
                    throw new Exception("A linha trailer do lote da Caixa é diferente de 240.");
                return reg.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// The batch trailer writes the count exactly as passed, then 217 blanks: 3+4+1+9+6+217 =
        /// 240.
        /// </summary>
        public string trailer_lote_santander_240(int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                reg1.Remove(0, reg1.Length);
                reg1.Append(configuracoes_banco.Banco_selecionado);
                reg1.Append("0001");
                reg1.Append("5");
                reg1.Append("".PadRight(9, ' '));
                reg1.Append(cont_registros.ToString().PadLeft(6, '0'));
                reg1.Append("".PadRight(217, ' '));
                if (reg1.Length < 240)
                    throw new Exception("A linha trailer do lote do Santander é diferente de 240.");

                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// The file trailer writes a fixed bank literal and the count plus two, so 5 becomes
        /// 000007: 3+4+1+9+6+6+211 = 240.
        /// </summary>
        public string trailer_santander_240(int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                reg1.Append("033");
                reg1.Append("9999".ToString().PadLeft(4, '0'));
                // Appending the integer 9 writes the record type "9".
                reg1.Append(9);
                reg1.Append("".PadLeft(9, ' '));
                reg1.Append("1".ToString().PadLeft(6, '0'));
                reg1.Append((cont_registros + 2).ToString().PadLeft(6, '0'));
                reg1.Append("".PadRight(211, ' '));

                if (reg1.Length < 240)
                    throw new Exception("A linha trailer do Santander é diferente de 240.");

                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// The batch trailer writes the count as passed, then four pairs of 6- and 17-column
        /// fields, one 8-column field and six 17-column fields, each a 0 right-aligned in spaces,
        /// and 15 blanks: 23+92+8+102+15 = 240.
        /// </summary>
        public string trailer_lote_hsbc_240(int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                reg1.Append(configuracoes_banco.Banco_selecionado.ToString().PadLeft(3, '0'));
                reg1.Append("0001");
                reg1.Append("5");
                reg1.Append("".PadRight(9, ' '));
                reg1.Append(cont_registros.ToString().PadLeft(6, '0'));
                reg1.Append("0".PadLeft(6, ' '));
                reg1.Append("0".PadLeft(17, ' '));
                reg1.Append("0".PadLeft(6, ' '));
                reg1.Append("0".PadLeft(17, ' '));
                reg1.Append("0".PadLeft(6, ' '));
                reg1.Append("0".PadLeft(17, ' '));
                reg1.Append("0".PadLeft(6, ' '));
                reg1.Append("0".PadLeft(17, ' '));
                reg1.Append("0".PadLeft(8, ' '));
                reg1.Append("0".PadLeft(17, ' '));
                reg1.Append("0".PadLeft(17, ' '));
                reg1.Append("0".PadLeft(17, ' '));
                reg1.Append("0".PadLeft(17, ' '));
                reg1.Append("0".PadLeft(17, ' '));
                reg1.Append("0".PadLeft(17, ' '));
                reg1.Append("".PadRight(15, ' '));

                if (reg1.Length < 240)
                    throw new Exception("A linha trailer do Santander é diferente de 240.");
                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// The file trailer writes the count as passed, with no offset: 3+4+1+9+6+6+6+205 = 240.
        /// </summary>
        public string trailer_hsbc_240(int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                reg1.Append(configuracoes_banco.Banco_selecionado.ToString().PadLeft(3, '0'));
                reg1.Append("9999");
                reg1.Append("9");
                reg1.Append("".PadRight(9, ' '));
                // PadRight puts the 1 first, so the batch count reads "1" followed by five spaces
                // rather than 000001.
                reg1.Append("1".ToString().PadRight(6, ' '));
                reg1.Append(cont_registros.ToString().PadLeft(6, '0'));
                reg1.Append("0".PadLeft(6, ' '));
                reg1.Append("".PadRight(205, ' '));
                if (reg1.Length < 240)
                    throw new Exception("A linha trailer do HSBC é diferente de 240.");
                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// The batch trailer writes a fixed bank literal instead of Banco_selecionado, the count as
        /// passed and all-zero totals: 23+6+17+6+17+6+17+6+17+8+117 = 240.
        /// </summary>
        public string trailer_do_lote_sicoob_240(int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                reg1.Append("756");
                reg1.Append("0001");
                reg1.Append("5");
                reg1.Append("".PadRight(9, ' '));
                reg1.Append(cont_registros.ToString().PadLeft(6, '0'));
                reg1.Append("".ToString().PadRight(6, '0'));
                reg1.Append("0".PadLeft(17, '0'));
                reg1.Append("0".PadLeft(6, '0'));
                reg1.Append("0".PadLeft(17, '0'));
                reg1.Append("0".PadLeft(6, '0'));
                reg1.Append("0".PadLeft(17, '0'));
                reg1.Append("0".PadLeft(6, '0'));
                reg1.Append("0".PadLeft(17, '0'));
                reg1.Append("".PadRight(8, ' '));
                reg1.Append("".PadRight(117, ' '));
                if (reg1.Length < 240)
                    throw new Exception("A linha trailer do Sicoob é diferente de 240.");
                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// Same fields as trailer_do_lote_sicoob_240 with a different fixed bank literal, and the
        /// count again written as passed.
        /// </summary>
        public string trailer_do_lote_sicredi_240(int cont_registros)
        {
            try
            {
                StringBuilder reg1 = new StringBuilder();
                reg1.Append("748");
                reg1.Append("0001");
                reg1.Append("5");
                reg1.Append("".PadRight(9, ' '));
                reg1.Append(cont_registros.ToString().PadLeft(6, '0'));
                reg1.Append("".ToString().PadRight(6, '0'));
                reg1.Append("0".PadLeft(17, '0'));
                reg1.Append("0".PadLeft(6, '0'));
                reg1.Append("0".PadLeft(17, '0'));
                reg1.Append("0".PadLeft(6, '0'));
                reg1.Append("0".PadLeft(17, '0'));
                reg1.Append("0".PadLeft(6, '0'));
                reg1.Append("0".PadLeft(17, '0'));
                reg1.Append("".PadRight(8, ' '));
                reg1.Append("".PadRight(117, ' '));
                if (reg1.Length < 240)
                    throw new Exception("A linha trailer do Sicoob é diferente de 240.");
                return reg1.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// The file trailer writes the count plus three, so 5 becomes 000008, with the same widths
        /// as trailer_banco_do_brasil_240.
        /// </summary>
        public string trailer_sicoob_240(int cont_registros)
        {
            try
            {
                StringBuilder reg9 = new StringBuilder();
                reg9.Append(configuracoes_banco.Banco_selecionado);
                reg9.Append("9999");
                reg9.Append("9");
                reg9.Append("".PadRight(9, ' '));
                reg9.Append("1".ToString().PadLeft(6, '0'));
                reg9.Append((cont_registros + 3).ToString().PadLeft(6, '0'));
                reg9.Append("000000");
                reg9.Append("".PadRight(205, ' '));
                if (reg9.Length < 240)
                    throw new Exception("A linha trailer do Sicoob é diferente de 240.");
                return reg9.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }
        /// <summary>
        /// The file trailer writes the count plus two, so 5 becomes 000007, with the same 240
        /// widths.
        /// </summary>
        public string trailer_sicredi_240(int cont_registros)
        {
            try
            {
                StringBuilder reg9 = new StringBuilder();
                reg9.Append(configuracoes_banco.Banco_selecionado);
                reg9.Append("9999");
                reg9.Append("9");
                reg9.Append("".PadRight(9, ' '));
                reg9.Append("1".ToString().PadLeft(6, '0'));
                reg9.Append((cont_registros + 2).ToString().PadLeft(6, '0'));
                reg9.Append("000000");
                reg9.Append("".PadRight(205, ' '));
                if (reg9.Length < 240)
                    throw new Exception("A linha trailer do Sicoob é diferente de 240.");
                return reg9.ToString();
            }
            catch (Exception e)
            {
                erros_remessa.AppendLine(e.Message);
                return "";
            }
        }

        #endregion

        /// <summary>
        /// Maps a two-character especie code to another code for detalhe_banco_do_brasil_400. Codes
        /// 02 and 03 give 01, 04 to 06 give 12, and 12 and 13 give 02. Nine listed codes give an
        /// empty string, which leaves the detail line two columns short. Any input not listed,
        /// including null, falls to the default 01.
        /// </summary>
        public string converteEspecie(string especie_banco)
        {
            switch (especie_banco)
            {
                case "01":
                    return "10";
                case "02":
                    return "01";
                case "03":
                    return "01";
                case "04":
                    return "12";
                case "05":
                    return "12";
                case "06":
                    return "12";
                case "07":
                    return "08";
                case "08":
                    return "";
                case "10":
                    return "";
                case "11":
                    return "";
                case "12":
                    return "02";
                case "13":
                    return "02";
                case "14":
                    return "";
                case "15":
                    return "";
                case "16":
                    return "03";
                case "17":
                    return "05";
                case "18":
                    return "";
                case "19":
                    return "13";
                case "20":
                    return "15";
                case "21":
                    return "";
                case "22":
                    return "";
                case "99":
                    return "";
                default:
                    return "01";
            }

        }
    }
}
