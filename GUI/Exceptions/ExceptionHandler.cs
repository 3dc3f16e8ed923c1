namespace GUI.Exceptions
{
    /// <summary>
    /// Обработчик необработанного исключения; устанавливает args.Handled, чтобы остановить цепочку
    /// </summary>
    public delegate void ExceptionHandler(ExceptionEventArgs args);
}
