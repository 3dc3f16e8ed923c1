/*
 * Declares an empty class that implements IAlarmWindowSettings.
 */
namespace JALTEVIK.ViewModels.AlarmWindow
{
    public class AlarmWindowSettingsVm : IAlarmWindowSettings
    {
    }
}
