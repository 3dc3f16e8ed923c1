/*
 * Presents the rule service's external alarm rules as a selectable list for copying. Rules
 * rebuilds its list lazily whenever the service exposes a different list instance and wraps each
 * rule in an AlarmRuleItem that starts unselected. Selection changes are not observed here, so
 * CheckIsSelected must be called after marks change to refresh IsAnyRuleSelected and announce
 * SelectedRules.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using JALTEVIK.BusinessLogic.RuleService;

namespace JALTEVIK.ViewModels.AlarmRules
{
    public class AlarmRulesCopyVm : ObservableObject, IAlarmRulesCopyVm
    {
        private readonly IRuleService _ruleService;
        private IList<AlarmExternalRule> _source;
        private IList<AlarmRuleItem> _rules = new List<AlarmRuleItem>();
        private bool _isAnyRuleSelected;

        public AlarmRulesCopyVm(IRuleService ruleService)
        {
            _ruleService = ruleService;
        }

        /// <summary>
        /// Список строится заново, когда сервис перечитал правила
        /// </summary>
        public IList<AlarmRuleItem> Rules
        {
            get
            {
                // The lists are compared by reference, so a rebuild happens only when the service
                // holds a new list object, and it discards all current marks. A null service list
                // keeps the last items.
                if (_ruleService.AlarmExternalRules != null && _ruleService.AlarmExternalRules != _source)
                {
                    _source = _ruleService.AlarmExternalRules;
                    _rules = _source.Select(r => new AlarmRuleItem(r)).ToList();
                    CheckIsSelected();
                }
                return _rules;
            }
        }

        public bool IsAnyRuleSelected
        {
            get { return _isAnyRuleSelected; }
            private set { Set(ref _isAnyRuleSelected, value); }
        }

        public IList<AlarmExternalRule> SelectedRules
        {
            // Built fresh from the current items on each read. Bindings learn of changes only
            // through the notification raised in CheckIsSelected.
            get { return _rules.Where(r => r.IsSelected).Select(r => r.Rule).ToList(); }
        }

        public void CheckIsSelected()
        {
            // Set raises PropertyChanged only when the flag actually flips, while SelectedRules is
            // announced on every call.
            IsAnyRuleSelected = _rules.Any(r => r.IsSelected);
            RaisePropertyChanged("SelectedRules");
        }
    }

    /// <summary>
    /// Правило тревоги в списке выбора
    /// </summary>
    public class AlarmRuleItem : ObservableObject
    {
        private bool _isSelected;

        public AlarmRuleItem(AlarmExternalRule rule)
        {
            Rule = rule;
        }

        public AlarmExternalRule Rule { get; private set; }

        public string Name
        {
            get { return Rule.Name; }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(ref _isSelected, value); }
        }
    }
}
