using System;
using System.Diagnostics;

namespace ADBToolLib
{
    public class GenericCommand
    {
        protected ClassExecuteCommand ExecuteCommand;

        /// <summary>
        /// событие **ошибка**
        /// </summary>
        public event DataReceivedEventHandler ErrorDataHandler;

        /// <summary>
        /// событие **вывод данных**
        /// </summary>
        public event DataReceivedEventHandler OutputDataHandler;

        /// <summary>
        /// событие выхода
        /// </summary>
        public event EventHandler Exited;

        /// <summary>
        /// вызвается при старте команды
        /// </summary>
        public event ClassExecuteCommand.ExecuteCommandStartedHandler CommandStarted;
        /// <summary>
        /// вызвается при окончании команды
        /// </summary>
        public event ClassExecuteCommand.ExecuteCommandStoppedHandler CommandStopped;


        /// <summary>
        /// -отправляет комманду без ожидания выполнения
        /// </summary>
        /// <param name="cmd">комманда</param>
        public void GetCommand(string cmd)
        {
            ExecuteCommand.StartCommandAsync(cmd);
        }

        /// <summary>
        /// -отправляет комманду устройству без ожиданя выполнения
        /// </summary>
        /// <param name="addr">ip адрес устоойства</param>
        /// <param name="port">адрес порта</param>
        /// <param name="cmd">комманда</param>
        public void GetCommand(System.Net.IPAddress addr, int port, string cmd)
        {
            string str_addr = $"{addr.ToString()}:{port.ToString()}";
            // Only the first "adb", the program name, gets the device selector; arguments and
            // paths stay as they are.
            cmd = new System.Text.RegularExpressions.Regex("adb").Replace(cmd, $"adb -s {str_addr}", 1);
            ExecuteCommand.StartCommandAsync(cmd);
        }

        /// <summary>
        /// -отправляет комманду устройству c ожиданием выполнения
        /// </summary>
        /// <param name="addr">ip адрес устоойства</param>
        /// <param name="port">адрес порта</param>
        /// <param name="cmd">комманда</param>
        /// <param name="timeout_ms">таймут ожидания в мс</param>
        /// <returns>результат выполнения или null при ошибке</returns>
        public ClassOutputCommand GetCommandSync(System.Net.IPAddress addr, int port, string cmd, int timeout_ms = -1)
        {
            string str_addr = $"{addr.ToString()}:{port.ToString()}";
            // Any failure, including a timeout raised by the executor, is reported to the caller
            // as a null result.
            try
            {
                // The address string is built outside the try, so a null addr throws instead of
                // returning null.
                cmd = new System.Text.RegularExpressions.Regex("adb").Replace(cmd, $"adb -s {str_addr}", 1);
                return ExecuteCommand.StartCommandReadOutputSync(cmd, timeout_ms);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Synchronous call with no device selector; timeout_ms -1 is passed through to the
        /// executor unchanged.
        /// </summary>
        public ClassOutputCommand GetCommandSync(string cmd, int timeout_ms = -1)
        {
            try
            {
                return ExecuteCommand.StartCommandReadOutputSync(cmd, timeout_ms);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Subscribes to all executor events at construction and never unsubscribes, so this
        /// wrapper lives as long as the executor does.
        /// </summary>
        public GenericCommand(ClassExecuteCommand _ExecuteCommand)
        {
            ExecuteCommand = _ExecuteCommand;
            {
                ExecuteCommand.ErrorDataHandler += ExecuteCommand_ErrorDataHandler;
                ExecuteCommand.OutputDataHandler += ExecuteCommand_OutputDataHandler;
                ExecuteCommand.Exited += ExecuteCommand_Exited;
                ExecuteCommand.CommandStarted += ExecuteCommand_CommandStarted;
                ExecuteCommand.CommandStopped += ExecuteCommand_CommandStopped;
            }
        }

        /// <summary>
        /// Private property that reads and writes the executor's directory, so changing it affects
        /// every user of that executor.
        /// </summary>
        string DefaultWorkingDirectory
        {
            get
            {
                return ExecuteCommand.DefaultWorkingDirectory;
            }
            set
            {
                ExecuteCommand.DefaultWorkingDirectory = value;
            }
        }

        private void ExecuteCommand_CommandStopped(string Command, string Description)
        {
            CommandStopped?.Invoke(Command, Description);
        }

        private void ExecuteCommand_CommandStarted(string Command, string Description)
        {
            CommandStarted?.Invoke(Command, Description);
        }

        private void ExecuteCommand_Exited(object sender, EventArgs e)
        {
            // Events are re-raised with this wrapper as sender, so listeners see the
            // GenericCommand, not the executor.
            if (Exited != null)
            {
                Exited(this, e);
            }
        }

        private void ExecuteCommand_OutputDataHandler(object sender, DataReceivedEventArgs e)
        {
            if (OutputDataHandler != null)
            {
                OutputDataHandler(this, e);
            }
        }

        private void ExecuteCommand_ErrorDataHandler(object sender, DataReceivedEventArgs e)
        {
            if (ErrorDataHandler != null)
            {
                ErrorDataHandler(this, e);
            }
        }
    }
}
