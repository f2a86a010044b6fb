namespace Welralio.classes
{
    // Estorno de uma nota cancelada (chamado pelo cancelamento da NFS-e com a tela "Ns_04_00"):
    // a nota fica cancelada e os lançamentos dela no caixa são desfeitos
    public class estorno
    {
        public estorno(string formulario, string numero, int tipo, int empresa, int id_caixa)
        {
            comandos_sql cmd = new comandos_sql();
            string chave = " WHERE modelo_nota=" + tipo + " AND nota=" + long.Parse(numero) + " AND empresa_id=" + empresa;
            cmd.RetornaUpdate("UPDATE nota SET status = false" + chave);
            cmd.RetornaUpdate("DELETE FROM corrente" + chave + " AND caixa_id=" + id_caixa);
        }
    }
}
