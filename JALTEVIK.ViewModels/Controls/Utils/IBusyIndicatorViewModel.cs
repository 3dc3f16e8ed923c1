namespace JALTEVIK.ViewModels.Controls.Utils
{
    /// <summary>
    /// Индикатор занятости: заголовок и признак выполняемой операции
    /// </summary>
    public interface IBusyIndicatorViewModel
    {
        string Title { get; set; }
        bool IsBusy { get; set; }
    }
}
