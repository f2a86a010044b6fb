/*
 * Holds seven DataTable references passed through one constructor and exposes them as settable
 * properties; nothing here reads, joins or checks them.
 */
using System.Data;

namespace Welralio.classes
{
    public class BlocoC
    {
        /// <summary>
        /// Every parameter is a DataTable, so argument order is the only thing tying each table to
        /// its property; a swapped pair compiles unnoticed.
        /// </summary>
        public BlocoC(
            DataTable dtNotasFiscais_,
            DataTable dtProcessoRef_,
            DataTable dtDocRef_,
            DataTable dtCupomRef_,
            DataTable dtColeta_,
            DataTable dtCFe_,
            DataTable dtDocImport_)
        {
            dtNotasFiscais = dtNotasFiscais_;
            dtProcessoRef = dtProcessoRef_;
            dtDocRef = dtDocRef_;
            dtCupomRef = dtCupomRef_;
            dtColeta = dtColeta_;
            dtCFe = dtCFe_;
            dtDocImport = dtDocImport_;
        }

        public DataTable dtNotasFiscais { get; set; }
        public DataTable dtProcessoRef { get; set; }
        public DataTable dtDocRef { get; set; }
        public DataTable dtCupomRef { get; set; }
        public DataTable dtColeta { get; set; }
        public DataTable dtCFe { get; set; }
        public DataTable dtDocImport { get; set; }

    }
}
