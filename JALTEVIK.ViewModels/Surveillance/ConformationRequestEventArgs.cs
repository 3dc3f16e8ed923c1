using System;

namespace JALTEVIK.ViewModels.Surveillance
{
    /// <summary>
    /// Вопрос пользователю. Пустой текст кнопки скрывает её; ответ (null - без выбора)
    /// записывается в AcceptAction.
    /// </summary>
    public class ConformationRequestEventArgs : EventArgs
    {
        public string Message { get; set; }
        public string Title { get; set; }
        public string ConfirmBtnText { get; set; }
        public string CancelBtnText { get; set; }
        public string MiddleStateBtn { get; set; }
        public bool? AcceptAction { get; set; }
    }
}
