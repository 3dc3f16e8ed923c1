using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.ViewModels.Surveillance;

namespace JALTEVIK.ViewModels
{
    /// <summary>
    /// Экран наблюдения: сетка ячеек с видео, раскладки и дерево устройств
    /// </summary>
    public interface ISurveillanceViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Вопрос пользователю; ответ возвращается в AcceptAction
        /// </summary>
        event EventHandler<ConformationRequestEventArgs> ConfirmationRequest;

        /// <summary>
        /// Развёрнутую ячейку нужно свернуть
        /// </summary>
        event EventHandler CellCollapseRequested;

        /// <summary>
        /// Раскладка сохранена под новым именем (она последняя в SavedSurveillanceGridCollection)
        /// </summary>
        event EventHandler OnGridSave;

        /// <summary>
        /// Экран закрыт
        /// </summary>
        event EventHandler SurvViewModelClose;

        IDeviceTreeViewModel DeviceTreeViewModel { get; }

        ObservableCollection<ISurveillanceCellViewModel> SurveillanceCellViewModelCollection { get; }

        ISurveillanceCellViewModel SelectedSurveillanceCellViewModel { get; set; }

        /// <summary>
        /// Текущая раскладка экрана
        /// </summary>
        ISurveillanceGrid CurrentSurveillanceGrid { get; }

        IEnumerable<IGridScheme> GridSchemeCollection { get; }

        /// <summary>
        /// Схема текущей раскладки; при уменьшении закрываются ячейки, не вошедшие в сетку
        /// </summary>
        IGridScheme SelectedGridScheme { get; set; }

        ObservableCollection<ISurveillanceGrid> SavedSurveillanceGridCollection { get; }

        /// <summary>
        /// Выбор сохранённой раскладки открывает её копию как текущую
        /// </summary>
        ISurveillanceGrid SelectedSavedSurveillanceGrid { get; set; }

        /// <summary>
        /// Параметр - текущая раскладка
        /// </summary>
        ICommand SaveSurveillanceGridCommand { get; }

        /// <summary>
        /// Параметр - имя. Пустое имя: ArgumentNullException, занятое имя: ArgumentException.
        /// </summary>
        ICommand SaveAsSurveillanceGridCommand { get; }

        /// <summary>
        /// Параметр - текущая раскладка; она заменяет сохранённую с тем же именем
        /// </summary>
        ICommand RewriteSurveillanceGridCommand { get; }

        /// <summary>
        /// Удалить сохранённую текущую раскладку (после подтверждения)
        /// </summary>
        ICommand RemoveSurveillanceGridCommand { get; }

        ICommand StopPlaybackCommand { get; }

        ICommand StopRecordAllCellsCommand { get; }

        double WindowLeft { get; set; }
        double WindowTop { get; set; }
        double WindowHeigth { get; set; }
        double WindowWidth { get; set; }

        bool IsRepositoryContainGrid(ISurveillanceGrid grid);

        int GetFirstFreePosition();

        /// <summary>
        /// Первая свободная позиция после position
        /// </summary>
        int GetNextFreePosition(int position);

        /// <summary>
        /// Если позиция не входит в сетку, переходит к наименьшей схеме, в которую она входит
        /// (changeScheme), иначе или при отсутствии такой схемы - OverflowException
        /// </summary>
        void CheckChangeNextSheme(bool changeScheme, int position);

        /// <summary>
        /// Добавить ячейку в её позицию; занятая позиция освобождается
        /// </summary>
        void AddSurveillanceCell(ISurveillanceCell cell);

        /// <summary>
        /// Вернуть в сетку перенесённую ячейку (убранную без остановки) с её видео и записью
        /// </summary>
        void AddSurveillanceCell(ISurveillanceCellViewModel cellViewModel);

        /// <summary>
        /// Убрать ячейку из сетки; stopPlayback false оставляет её видео и запись (перенос ячейки)
        /// </summary>
        void CloseCell(ISurveillanceCellViewModel cell, bool stopPlayback = true);

        /// <summary>
        /// Окно экрана закрывается: раскладка и положение окна сохраняются, экран освобождается
        /// </summary>
        void RaiseSurvViewModelCloseEvent();
    }
}
