namespace JALTEVIK.ViewModels
{
    public interface IViewModelFactory
    {
        /// <summary>
        /// Новый экран наблюдения со следующим свободным номером (главное окно получает 0)
        /// </summary>
        ISurveillanceViewModel CreateSurveillanceViewModel();
    }
}
