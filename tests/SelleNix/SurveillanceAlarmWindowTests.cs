/*
 * Raises one external alarm through RuleService into AlarmWindowVm on the integration database;
 * the single AlarmWindowMessageService passed to both connects them. The alarm is raised twice:
 * the window is asked to show each time and lists both events, but the rule's channels are placed
 * in the grid only once. Closing the window empties both its cells and its event list.
 */
using System;
using System.Linq;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.BusinessLogic.RuleService;
using JALTEVIK.BusinessLogic.SystemLog;
using JALTEVIK.ViewModels.AlarmWindow;
using Tests.Integration;
using Xunit;

namespace Tests.SelleNix
{
    [Collection("Database")]
    public class SurveillanceAlarmWindowTests
    {
        [Fact]
        public void AnExternalAlarmOpensItsRuleChannelsOnceAndCloseClearsTheWindow()
        {
            IntegrationDatabase.Create();
            var log = new SystemLog();
            var perimeter = new SystemPerimeter(log);
            perimeter.Load();
            var messages = new AlarmWindowMessageService();
            var schemes = new GridSchemeRepository();
            var alarmWindow = new AlarmWindowVm(new SurveillanceGridManager(schemes, new SurveillanceGridRepository(perimeter, schemes)),
                new SurveillanceSystemGridRepository(perimeter, schemes), perimeter, new RepositoryManager(), new ArchiveManager(new ArchiveSettings(new RepositoryManager())), messages);
            var shown = 0;
            alarmWindow.ShowRequested += (s, e) => shown++;
            var rules = new RuleService(new ArchiveSettings(new RepositoryManager()), perimeter, log, messages);
            rules.Load();
            var alarm = new ExternalClientAlarmEventArgs(IntegrationDatabase.Rule, Guid.NewGuid(), "operator", true, DateTime.Now);

            rules.AlarmServiceOnExternalClientInput(alarm);
            rules.AlarmServiceOnExternalClientInput(alarm);

            // Two raises give two show requests and two events carrying the rule's name, yet only
            // one cell per rule channel.
            Assert.Equal(2, shown);
            Assert.Equal(new[] { "Gate", "Gate" }, alarmWindow.AlarmEvents.Select(e => e.RuleName));
            var cells = alarmWindow.SurveillanceViewModel.SurveillanceCellViewModelCollection;
            // Sorted by grid position, the cells match the rule's channel order and fill positions
            // 0 to 2 with no gap or repeat.
            Assert.Equal(rules.AlarmExternalRules[0].Channels, cells.OrderBy(c => c.SurveillanceCellModel.GridPosition).Select(c => c.SurveillanceCellModel.Channel));
            Assert.Equal(new long[] { 0, 1, 2 }, cells.Select(c => c.SurveillanceCellModel.GridPosition).OrderBy(p => p));
            // The first cell's PTZ control exposes ten presets.
            Assert.Equal(10, cells[0].Ptz.Presets.Count());

            alarmWindow.Close();
            Assert.Empty(cells);
            Assert.Empty(alarmWindow.AlarmEvents);
        }
    }
}
