using System.Collections.Generic;
using JALTEVIK.BusinessLogic.RuleService;

namespace JALTEVIK.ViewModels.AlarmRules
{
    /// <summary>
    /// Выбор правил тревоги для копирования
    /// </summary>
    public interface IAlarmRulesCopyVm
    {
        /// <summary>
        /// Загруженные правила тревоги с отметкой выбора
        /// </summary>
        IList<AlarmRuleItem> Rules { get; }

        /// <summary>
        /// Выбрано хотя бы одно правило (обновляет CheckIsSelected)
        /// </summary>
        bool IsAnyRuleSelected { get; }

        IList<AlarmExternalRule> SelectedRules { get; }

        /// <summary>
        /// Пересчитать выбор после изменения отметок
        /// </summary>
        void CheckIsSelected();
    }
}
