namespace JALTEVIK.ViewModels
{
    /// <summary>
    /// Модель представления видеонаблюдения (содержимое главного окна)
    /// </summary>
    public interface ISurveillanceViewModel
    {
    }
}
