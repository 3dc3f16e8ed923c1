namespace JALTEVIK.ViewModels
{
    /// <summary>
    /// Строки интерфейса
    /// </summary>
    public static class Resources
    {
        public static string EnableSound { get { return "Звук включён"; } }
        public static string DisableSound { get { return "Звук выключен"; } }
    }
}
