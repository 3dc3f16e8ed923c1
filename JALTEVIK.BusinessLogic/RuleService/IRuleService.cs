namespace JALTEVIK.BusinessLogic.RuleService
{
    /// <summary>
    /// Сервис правил тревоги
    /// </summary>
    public interface IRuleService
    {
        /// <summary>
        /// Загрузить правила из базы данных
        /// </summary>
        void Load();

        /// <summary>
        /// Правила внешнего клиента; null до загрузки
        /// </summary>
        System.Collections.Generic.IList<AlarmExternalRule> AlarmExternalRules { get; }
    }
}
