/*
 * Declares an empty interface for the alarm window settings.
 */
namespace JALTEVIK.ViewModels.AlarmWindow
{
    public interface IAlarmWindowSettings
    {
    }
}
