/*
 * Computes invoice totals by summing per-item rows of a DataTable into decimal fields exposed as
 * public properties. CalculaTotais zeroes most accumulators and walks every row in order. For each
 * row it first normalizes the numeric item columns through VerificaNotaGridItens, then adds taxes,
 * freight, insurance, discounts and retentions. It splits item totals into services or products
 * and builds an ISS value incrementally from a running base. DsNotas must be assigned before
 * CalculaTotais runs, and the input properties for IRRF, INSS and CSLL should be set beforehand.
 */
using System;
using System.Data;
using nota;

namespace Welralio.classes
{
    public class csTotaisNota
    {
        /// <summary>
        /// Item rows read by CalculaTotais; VerificaNotaGridItens also writes normalized numbers
        /// back into its cells.
        /// </summary>
        DataTable dsNotas;
        /// <summary>
        /// Not touched by CalculaTotais, so it keeps whatever value was set through Total_troca.
        /// </summary>
        decimal total_troca = 0;
        decimal total_produtos = 0;
        decimal total_servicos = 0;
        decimal total_nota = 0;
        decimal base_icms_venda = 0;
        decimal valor_icms_venda = 0;
        decimal valor_ipi = 0;
        decimal base_substituicao_tributaria = 0;
        decimal valor_icms_substituicao_tributaria = 0;
        /// <summary>
        /// valor_irrf, valor_inss and valor_csll are not zeroed or summed by CalculaTotais, but
        /// they are subtracted when the ISS base is computed, so they act as inputs.
        /// </summary>
        decimal valor_irrf = 0;
        decimal valor_inss = 0;
        decimal valor_pis = 0;
        decimal valor_cofins = 0;
        decimal base_ISS = 0;
        decimal valor_ISS = 0;
        decimal valor_csll = 0;
        
        decimal total_frete = 0;
        
        decimal total_seguro = 0;
        decimal total_outras = 0;
        decimal total_desconto = 0;

        /// <summary>
        /// Running sums of the per-item deduction, retention and discount columns used in the ISS
        /// base calculations.
        /// </summary>
        decimal v_val_deducoes = 0;
        decimal v_outras_retencoes = 0;
        decimal v_desc_cond = 0;
        decimal v_desc_indcond = 0;
        decimal v_val_retido = 0;
        public System.Data.DataTable DsNotas { get { return dsNotas; } set { dsNotas = value; } }
        public decimal Total_troca { get { return total_troca; } set { total_troca = value; } }
        public decimal Total_produtos { get { return total_produtos; } set { total_produtos = value; } }
        public decimal Total_servicos { get { return total_servicos; } set { total_servicos = value; } }
        public decimal Total_nota { get { return total_nota; } set { total_nota = value; } }
        public decimal Base_icms_venda { get { return base_icms_venda; } set { base_icms_venda = value; } }
        public decimal Valor_icms_venda { get { return valor_icms_venda; } set { valor_icms_venda = value; } }
        public decimal Valor_ipi { get { return valor_ipi; } set { valor_ipi = value; } }
        public decimal Base_substituicao_tributaria { get { return base_substituicao_tributaria; } set { base_substituicao_tributaria = value; } }
        public decimal Valor_icms_substituicao_tributaria { get { return valor_icms_substituicao_tributaria; } set { valor_icms_substituicao_tributaria = value; } }
        public decimal Valor_irrf { get { return valor_irrf; } set { valor_irrf = value; } }
        public decimal Base_ISS { get { return base_ISS; } set { base_ISS = value; } }
        public decimal Valor_ISS { get { return valor_ISS; } set { valor_ISS = value; } }
        public decimal Valor_inss { get { return valor_inss; } set { valor_inss = value; } }
        public decimal Valor_csll { get { return valor_csll; } set { valor_csll = value; } }
        public decimal Valor_pis { get { return valor_pis; } set { valor_pis = value; } }
        public decimal Valor_cofins { get { return valor_cofins; } set { valor_cofins = value; } }


        public decimal Total_frete { get { return total_frete; } set { total_frete = value; } }
       
        public decimal Total_seguro { get { return total_seguro; } set { total_seguro = value; } }
        public decimal Total_outras { get { return total_outras; } set { total_outras = value; } }
        public decimal Total_desconto { get { return total_desconto; } set { total_desconto = value; } }

        public decimal V_val_deducoes { get { return v_val_deducoes; } set { v_val_deducoes = value; } }
        public decimal V_outras_retencoes { get { return v_outras_retencoes; } set { v_outras_retencoes = value; } }
        public decimal V_desc_cond { get { return v_desc_cond; } set { v_desc_cond = value; } }
        public decimal V_desc_indcond { get { return v_desc_indcond; } set { v_desc_indcond = value; } }
        public decimal V_val_retido { get { return v_val_retido; } set { v_val_retido = value; } }

        /// <summary>
        /// Recomputes every total from scratch on each call, so calling it twice on the same rows
        /// gives the same result rather than doubling.
        /// </summary>
        public void CalculaTotais()
        {
            // base_iss_anterior holds the cumulative ISS base reached after the previous row, so
            // each row is taxed only on the part it adds.
            total_produtos = total_servicos = total_nota = base_icms_venda = valor_icms_venda = valor_ipi = base_substituicao_tributaria = valor_icms_substituicao_tributaria = valor_pis = valor_cofins = valor_ISS = total_frete = total_seguro = total_outras = total_desconto = v_val_deducoes = v_outras_retencoes = v_desc_cond = v_desc_indcond = v_val_retido = 0; decimal base_iss_anterior = 0;
            for (int i = 0; i < dsNotas.Rows.Count; i++)
            {
                // Must run before the sums so blank cells in the listed columns are already zero
                // when Convert.ToDecimal reads them.
                VerificaNotaGridItens(i);
                Valor_ipi += Convert.ToDecimal(dsNotas.Rows[i]["valor_ipi"]);
                Base_icms_venda += Convert.ToDecimal(dsNotas.Rows[i]["base_icms"]);
                Valor_icms_venda += Convert.ToDecimal(dsNotas.Rows[i]["v_icms"]);
                Base_substituicao_tributaria    += Convert.ToDecimal(dsNotas.Rows[i]["base_icms_sub"]);
                Valor_icms_substituicao_tributaria += Convert.ToDecimal(dsNotas.Rows[i]["valor_substituicao"]);
                Valor_pis += Convert.ToDecimal(dsNotas.Rows[i]["pis"]);
                Valor_cofins += Convert.ToDecimal(dsNotas.Rows[i]["cofins"]);
                Total_frete += Convert.ToDecimal(dsNotas.Rows[i]["item_frete"]);
                Total_seguro += Convert.ToDecimal(dsNotas.Rows[i]["item_seguro"]);
                Total_outras += Convert.ToDecimal(dsNotas.Rows[i]["item_outras"]);
                Total_desconto += Convert.ToDecimal(dsNotas.Rows[i]["desconto"]);
                // These five columns go through monta_nfe.RetornaZero before conversion, unlike
                // the columns above.
                this.V_val_deducoes += Convert.ToDecimal(monta_nfe.RetornaZero(dsNotas.Rows[i]["val_deducoes"]));
                this.V_outras_retencoes += Convert.ToDecimal(monta_nfe.RetornaZero(dsNotas.Rows[i]["outras_retencoes"]));
                this.V_desc_cond += Convert.ToDecimal(monta_nfe.RetornaZero(dsNotas.Rows[i]["desc_cond"]));
                this.V_desc_indcond += Convert.ToDecimal(monta_nfe.RetornaZero(dsNotas.Rows[i]["desc_indcond"]));
                this.V_val_retido += Convert.ToDecimal(monta_nfe.RetornaZero(dsNotas.Rows[i]["val_retido"]));
                // Rows whose tipo_produto text is exactly "3" count as services; any other value
                // counts as products.
                if (dsNotas.Rows[i]["tipo_produto"].ToString() == "3")
                    Total_servicos +=Convert.ToDecimal(dsNotas.Rows[i]["total"]);
                else
                 Total_produtos +=Convert.ToDecimal(dsNotas.Rows[i]["total"]);

                
                // Each row's total plus freight, IPI, ICMS-ST, insurance and other charges, minus
                // discount, is rounded to two places before being added. For example, 10.004 +
                // 0.003 adds 10.01.
                total_nota += Math.Round(Convert.ToDecimal(dsNotas.Rows[i]["total"]) + Convert.ToDecimal(dsNotas.Rows[i]["item_frete"]) + Convert.ToDecimal(dsNotas.Rows[i]["valor_ipi"]) + Convert.ToDecimal(dsNotas.Rows[i]["valor_substituicao"]) + Convert.ToDecimal(dsNotas.Rows[i]["item_seguro"]) + Convert.ToDecimal(dsNotas.Rows[i]["item_outras"]) - Convert.ToDecimal(dsNotas.Rows[i]["desconto"]), 2);
                // Base_ISS is recomputed from the running totals on every row, so only the value
                // from the last row survives.
                Base_ISS =  Math.Round(Total_servicos - V_val_deducoes - Convert.ToDecimal(V_desc_indcond),2);
                // The cumulative service base after subtracting all withheld taxes, retentions and
                // discounts accumulated so far.
                decimal base_calculo_iss =  Math.Round(Total_servicos - Valor_pis - Valor_cofins - Valor_inss - Valor_irrf - Valor_csll - V_outras_retencoes - V_val_retido - V_desc_indcond - V_desc_cond, 2);
                // Only the growth of the cumulative base is multiplied by this row's valor_iss
                // rate, read as a percentage. For example, if the base goes from 0 to 96 at 5%,
                // 4.80 is added. If it then goes to 144 at 2%, 0.96 is added. A row that adds
                // retentions but no service total gives a negative growth.
                Valor_ISS += Math.Round((base_calculo_iss - base_iss_anterior) * (Convert.ToDecimal(dsNotas.Rows[i]["valor_iss"]) / 100), 2); base_iss_anterior = base_calculo_iss;

               
                
            }
        }
        /// <summary>
        /// Coerces every column named in monta_nfe.lista_coluna_itens for one row into a decimal.
        /// </summary>
        private void VerificaNotaGridItens(int indice)
        {
            foreach (string campo in monta_nfe.lista_coluna_itens)
            {
                if (dsNotas.Rows[indice][campo] == null)
                    dsNotas.Rows[indice][campo] = 0;
                // An empty string, which is also what DBNull.ToString returns, becomes
                // decimal.Zero. Any other text is converted and throws if it is not numeric.
                dsNotas.Rows[indice][campo] = string.IsNullOrEmpty(dsNotas.Rows[indice][campo].ToString()) ? decimal.Zero : Convert.ToDecimal(dsNotas.Rows[indice][campo]);
            }
        }
    }
}
