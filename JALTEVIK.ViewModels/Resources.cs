/*
 * Supplies fixed Russian interface strings for the sound-on and sound-off actions as static
 * properties.
 */
namespace JALTEVIK.ViewModels
{
    /// <summary>
    /// Строки интерфейса
    /// </summary>
    public static class Resources
    {
        public static string EnableSound { get { return "Включить звук"; } }
        public static string DisableSound { get { return "Выключить звук"; } }
    }
}
