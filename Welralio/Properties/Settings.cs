/*
 * Exposes one shared settings object whose user-scoped values go through the base class indexer by
 * property name, each starting from the string in its DefaultSettingValue, while the connection
 * string is only read from the configuration file.
 */
using System.Configuration;

namespace Welralio.Properties
{
    // Configurações do programa: as de usuário são gravadas com Save(); a string de conexão vem de <connectionStrings>
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so that every thread sharing Default goes through
        /// a thread-safe wrapper.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        public string ConnectionString
        {
            // A missing entry yields "" instead of null, so callers can test for emptiness without
            // a null check.
            get { return ConfigurationManager.ConnectionStrings["Welralio.Properties.Settings.ConnectionString"]?.ConnectionString ?? ""; }
        }

        /// <summary>
        /// The default text "True" is converted to the property type when nothing has been saved
        /// yet; the same conversion turns "0" into int 0 below.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool banco_local { get { return (bool)this["banco_local"]; } set { this["banco_local"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int SettingEmpresa { get { return (int)this["SettingEmpresa"]; } set { this["SettingEmpresa"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SettingCnpj { get { return (string)this["SettingCnpj"]; } set { this["SettingCnpj"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SettingUsuario { get { return (string)this["SettingUsuario"]; } set { this["SettingUsuario"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int SettingTipo { get { return (int)this["SettingTipo"]; } set { this["SettingTipo"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string cnpj_cpf_autorizado { get { return (string)this["cnpj_cpf_autorizado"]; } set { this["cnpj_cpf_autorizado"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string certificado_nfe { get { return (string)this["certificado_nfe"]; } set { this["certificado_nfe"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string DataAtualizacao { get { return (string)this["DataAtualizacao"]; } set { this["DataAtualizacao"] = value; } }
    }
}
