/*
 * Checks the check digits of a Brazilian company registration number (CNPJ), whose first twelve
 * positions may be uppercase letters or digits. isValid rejects input with disallowed characters,
 * strips the mask characters, splits off the last two digits, and compares them with what
 * calculaDV recomputes from the first twelve.
 */
using System;
using System.Text.RegularExpressions;

namespace Welralio.classes
{
    public class ValidaCNPJ
    {
        private int tamanhoCNPJSemDV = 12;
        private string regexCNPJSemDV = @"^([A-Z\d]){12}$";
        private string regexCNPJ = @"^([A-Z\d]{12})(\d{2})$";
        private string regexCaracteresMascara = @"/[./-]/g";
        private string regexCaracteresNaoPermitidos = @"[^A-Z\d./-]";

        private int valorBase = 0;

        /// <summary>
        /// calculaDV uses entries 1–12 for the first check digit, and entries 0–11 plus entry 12
        /// for the second.
        /// </summary>
        private int[] pesosDV = {6,5,4,3,2,9,8,7,6,5,4,3,2};

        private string cnpjZerado = "00000000000000";

        public ValidaCNPJ()
        {
            // Holds 48, the code of '0', so digits map to 0–9 and letters to their code minus 48
            // (for example 'A' becomes 17).
            this.valorBase = CharCodeAt("0");
        }

        public bool isValid( string cnpj )
        {
            if(!Regex.IsMatch(cnpj, this.regexCaracteresNaoPermitidos))
            {
                string cnpjLimpo = this.removeMascaraCNPJ( cnpj );
                if(Regex.IsMatch(cnpjLimpo, this.regexCNPJ))
                {
                    string dvInformado = cnpjLimpo.Substring(this.tamanhoCNPJSemDV);
                    string dvCalculado = this.calculaDV( cnpjLimpo.Substring(0, this.tamanhoCNPJSemDV) );

                    // calculaDV's failure messages are never two-digit strings, so they always
                    // compare unequal here and yield false.
                    return dvInformado == dvCalculado;
                }
            }

            return false;
        }

        public string calculaDV( string cnpj )
        {
            if(!Regex.IsMatch(cnpj, this.regexCaracteresNaoPermitidos))
            {
                string cnpjLimpo = this.removeMascaraCNPJ( cnpj );
                // A base of twelve zeros returns "Não" instead of check digits.
                if(Regex.IsMatch(cnpjLimpo, this.regexCNPJSemDV) && cnpjLimpo != cnpjZerado.Substring(0, this.tamanhoCNPJSemDV))
                {
                    int digitosSomadosPrimeiroDV = 0;
                    int digitosSomadosSegundoDV = 0;

                    for( int digitoCNPJ = 0; digitoCNPJ < this.tamanhoCNPJSemDV; digitoCNPJ++ )
                    {
                        int valorDigitoCNPJ = this.CharCodeAt(cnpjLimpo.Substring(digitoCNPJ, 1)) - this.valorBase;
                        digitosSomadosPrimeiroDV += valorDigitoCNPJ * this.pesosDV[digitoCNPJ + 1];
                        digitosSomadosSegundoDV += valorDigitoCNPJ * this.pesosDV[digitoCNPJ];
                    }

                    // Modulo 11 rule: for 112223330001 the first sum is 102, remainder 3, so the
                    // digit is 8; the second sum is 104 + 8×2 = 120, remainder 10, giving digit 1
                    // and "81".
                    int primeiroDV = digitosSomadosPrimeiroDV % 11 < 2 ? 0 : 11 - digitosSomadosPrimeiroDV % 11;

                    digitosSomadosSegundoDV += primeiroDV * this.pesosDV[this.tamanhoCNPJSemDV];

                    int segundoDV = digitosSomadosSegundoDV % 11 < 2 ? 0 : 11 - digitosSomadosSegundoDV % 11;

                    return String.Format( "{0}{1}", primeiroDV, segundoDV );

                } else {

                    return "Não";
                }
            } else {

                return "O CNPJ fornecido é inválido";
            }
        }

        public string removeMascaraCNPJ( string cnpj )
        {
            // Deletes every character of the mask string except its last, which covers '.', '/'
            // and '-'.
            for(int caractereNaoPermitido = 0; caractereNaoPermitido < this.regexCaracteresMascara.Length - 1; caractereNaoPermitido++)
            {
                cnpj = cnpj.Replace( this.regexCaracteresMascara[caractereNaoPermitido].ToString(), "" );
            }
            return cnpj;
        }

        public int CharCodeAt( string str )
        {
            return str[0];
        }
    }
}
