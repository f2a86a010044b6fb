/*
 * Wraps a single DataTable, stored by the constructor and replaceable through its setter.
 */
using System.Data;

namespace Welralio.classes
{
    public class BlocoD
    {
        public BlocoD(DataTable dtConhecimentos_)
        {
            dtConhecimentos = dtConhecimentos_;
        }

        public DataTable dtConhecimentos { get; set; }
    }
}
