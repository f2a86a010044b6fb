// Substitui o motor de relatórios Crystal Reports (CrystalDecisions, não servido por registro): só os membros usados.
// Um relatório preenchido guarda as tabelas e os valores dos parâmetros, para quem o chama (ou um teste) os ler.
using System.Collections.Generic;
using System.Data;

namespace CrystalDecisions.Shared
{
    public class ParameterValues : List<object> { }

    public class ParameterDiscreteValue
    {
        public object Value { get; set; }
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    using CrystalDecisions.Shared;

    public class Table
    {
        public DataTable Dados { get; private set; }

        public void SetDataSource(DataTable dados) { Dados = dados; }
    }

    public class ParameterFieldDefinition
    {
        public ParameterValues CurrentValues { get; private set; }

        public void ApplyCurrentValues(ParameterValues valores) { CurrentValues = valores; }
    }

    // Tabelas e parâmetros são criados ao primeiro acesso pelo nome
    public class Tables
    {
        private readonly Dictionary<string, Table> itens = new Dictionary<string, Table>();

        public Table this[string nome] { get { Table t; if (!itens.TryGetValue(nome, out t)) itens[nome] = t = new Table(); return t; } }
    }

    public class ParameterFieldDefinitions
    {
        private readonly Dictionary<string, ParameterFieldDefinition> itens = new Dictionary<string, ParameterFieldDefinition>();

        public ParameterFieldDefinition this[string nome] { get { ParameterFieldDefinition p; if (!itens.TryGetValue(nome, out p)) itens[nome] = p = new ParameterFieldDefinition(); return p; } }
    }

    public class Database
    {
        public Tables Tables { get; } = new Tables();
    }

    public class DataDefinition
    {
        public ParameterFieldDefinitions ParameterFields { get; } = new ParameterFieldDefinitions();
    }

    public class ReportDocument : System.IDisposable
    {
        public Database Database { get; } = new Database();
        public DataDefinition DataDefinition { get; } = new DataDefinition();
        public Subreports Subreports { get; } = new Subreports();
        /// <summary>
        /// Empty body in this stub, so the table passed is dropped and cannot be read back; Crystal
        /// Reports' ReportDocument.SetDataSource binds it to the report. Only data given through
        /// Database.Tables[name].SetDataSource is kept here, in Dados.
        /// </summary>
        public void SetDataSource(DataTable dados) { }
        public void Close() { }
        public void Dispose() { }
    }

    public class ReportClass : ReportDocument { }

    // Sub-relatórios, por posição ou por nome
    public class Subreports
    {
        private readonly List<ReportDocument> itens = new List<ReportDocument>();
        private readonly Dictionary<string, ReportDocument> nomes = new Dictionary<string, ReportDocument>();

        public ReportDocument this[int i] { get { while (itens.Count <= i) itens.Add(new ReportDocument()); return itens[i]; } }
        public ReportDocument this[string nome] { get { ReportDocument r; if (!nomes.TryGetValue(nome, out r)) nomes[nome] = r = new ReportDocument(); return r; } }
    }
}
