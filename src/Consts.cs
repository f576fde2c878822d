namespace Plugin
{
    // ReSharper disable once InconsistentNaming
    public static class Consts
    {
        /// <summary>
        /// ID лицензионного модуля плагина
        /// </summary>
        public const int PluginLicenseModuleId = 21016318;

        /// <summary>
        /// DSN Sentry
        /// </summary>
        public const string SentryDsn = "https://<sentry-key>@sentry.example/<project-id>";
        
        /// <summary>
        /// URL дашборда ELK
        /// </summary>
        public const string ElkUrl = "https://logs.example";

        /// <summary>
        /// Версия релиза
        /// </summary>
        public const string ReleaseVersion = "0.6.11";
        
        /// <summary>
        /// Тип релиза
        /// </summary>
        public const string ReleaseType = "dev";
        
        /// <summary>
        /// Наименование проекта, к которому принадлежит данный плагин
        /// </summary>
        public const string ProjectName = "iiko-sdk-v7";
        
        /// <summary>
        /// Наименование исходного кода плагина (для ElkName, SentryTag)
        /// </summary>
        public const string SourceName = "plugin";

        /// <summary>
        /// Наименование плагина
        /// </summary>
        public const string PluginName = "TestPlugin";

    }
}
