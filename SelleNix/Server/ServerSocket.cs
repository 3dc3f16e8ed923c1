using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NLog;
using ProcessCommunication;

namespace SelleNix.Server
{
    /// <summary>
    /// Приём сообщений (ProcessCommunication.Message) от других процессов этой машины: TCP только на
    /// localhost, порт из настройки ServerSocketPort; каждая строка UTF-8 — одно сообщение
    /// </summary>
    public static class ServerSocket
    {
        private const int DefaultPort = 8001;

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private static readonly object Sync = new object();

        private static TcpListener _listener;

        /// <summary>
        /// Получено сообщение (поднимается в потоке приёма)
        /// </summary>
        public static event EventHandler<MessageEventArgs> MessageReceived;

        /// <summary>
        /// Порт приёма: настройка ServerSocketPort, иначе 8001
        /// </summary>
        public static int Port
        {
            get
            {
                var value = ConfigurationManager.AppSettings["ServerSocketPort"];
                return value != null ? int.Parse(value) : DefaultPort;
            }
        }

        /// <summary>
        /// Начинает приём в фоновом потоке; повторный вызов ничего не делает. Занятый порт пишется в
        /// журнал, и программа работает без приёма (остальной запуск после входа не прерывается).
        /// </summary>
        public static void Listen()
        {
            lock (Sync)
            {
                if (_listener != null)
                    return;
                try
                {
                    _listener = new TcpListener(IPAddress.Loopback, Port);
                    _listener.Start();
                }
                catch (SocketException ex)
                {
                    Logger.Info("Приём сообщений не запущен: " + ex.Message);
                    _listener = null;
                    return;
                }
            }

            new Thread(Accept) { IsBackground = true, Name = "ServerSocket" }.Start();
        }

        private static void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception ex)
                {
                    Logger.Info(ex.Message);
                    return;
                }

                new Thread(() => Receive(client)) { IsBackground = true }.Start();
            }
        }

        private static void Receive(TcpClient client)
        {
            try
            {
                using (client)
                using (var reader = new StreamReader(client.GetStream(), Encoding.UTF8))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        Logger.Info("Получено сообщение: " + line);
                        var handler = MessageReceived;
                        if (handler != null)
                            handler(null, new MessageEventArgs(new Message(line)));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Info(ex.Message);
            }
        }
    }
}
