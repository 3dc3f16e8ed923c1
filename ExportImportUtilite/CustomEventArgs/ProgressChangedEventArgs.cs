using System;

namespace ExportImportUtilite.CustomEventArgs
{
    /// <summary>
    /// Carries the value for the progress bar; the constructor documents it as a fraction from 0 to
    /// 1.0.
    /// </summary>
    public class ProgressChangedEventArgs : EventArgs
    {
        public double Percentage { get; set; }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="percentage">Начение полосы прогресса [0;1.0]</param>
        public ProgressChangedEventArgs(double percentage)
        {
            Percentage = percentage;
        }
    }
}
