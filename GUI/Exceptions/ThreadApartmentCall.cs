using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace GUI.Exceptions
{
    /// <summary>
    /// Схема использования:
    ///  1) Поток 'A' запрашивает у 'B' выполнить метод в его apartment-state
    ///  2) 'A' создает поток 'B' передавая в него делегат метода и ждет пока 'B' отработает (Join())
    /// </summary>
    public class ThreadApartmentCall
    {
        /// <summary>
        /// Выполняет действие в потоке с заданным apartment-state
        /// </summary>
        public static void Run(ApartmentState state, Action action)
        {
            // With Unknown the action is not run at all.
            if (state == ApartmentState.Unknown)
            {
                return;
            }

            if (Thread.CurrentThread.GetApartmentState() == state)
            {
                action();
            }
            else
            {
                // A new thread with the requested state runs the action while the caller blocks in
                // Join. An exception from the action is rethrown to the caller after Join.
                ExceptionDispatchInfo error = null;
                var thread = new Thread(() => { try { action(); } catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); } });
                thread.SetApartmentState(state);

                thread.Start();
                thread.Join();
                if (error != null)
                    error.Throw();
            }
        }

        /// <summary>
        /// Метод для работы со стандартным буфером обмена (через Clipboard)
        /// </summary>
        public static void RunInSta(Action action)
        {
            Run(ApartmentState.STA, action);
        }
    }
}
