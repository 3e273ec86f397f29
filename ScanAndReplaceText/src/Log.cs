using System;
using System.IO;
using System.Reflection;

namespace ScanAndReplaceText
{
    public static class Log
    {
        private static string       _currentDateTime     = string.Empty;
        private static StreamWriter _installationLog;

        public static string TaskLogPath;

        /// <summary>
        /// Gets current Date/Time
        /// </summary>
        /// <returns>Formatted current date/time as string</returns>
        public static string CurrentDateTime
        {
            get
            {
                // Year, month and day come first through reordered placeholders. Every part comes
                // from one reading of the clock. Example: 2024-03-05 09:07:02.0045 ==>.
                DateTime now = DateTime.Now;
                string currentDateTime = string.Format("{3:00}-{4:00}-{5:00} {0:00}:{1:00}:{2:00}.{6:0000} ==> ",
                                                       now.TimeOfDay.Hours,
                                                       now.TimeOfDay.Minutes,
                                                       now.TimeOfDay.Seconds,
                                                       now.Year,
                                                       now.Month,
                                                       now.Day,
                                                       now.TimeOfDay.Milliseconds);

                _currentDateTime = currentDateTime;
                return currentDateTime;
            }
        }

        public static string InstallLocation;

        /// <summary>
        /// Sets the installation directory by getting the Execution Assembly path
        /// </summary>
        private static void GetAsmLocation()
        {
            Assembly Asm = Assembly.GetExecutingAssembly();

            InstallLocation = Asm.Location;
            // Keeps the trailing backslash, so the result is a directory prefix ready for
            // concatenation.
            InstallLocation = InstallLocation.Substring(0, InstallLocation.LastIndexOf('\\') + 1);
        }

        /// <summary>
        /// Verify that the directory exist
        /// </summary>
        private static void VerifyFileExists()
        {
            // Failures such as a null or invalid TaskLogPath are swallowed here; opening the
            // writer then throws and OpenLogger reports it.
            try
            {
                // File not found - create new directory
                if (!File.Exists(TaskLogPath))
                    Directory.CreateDirectory(new FileInfo(TaskLogPath).DirectoryName);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Open logger
        /// </summary>
        public static void OpenLogger()
        {
            try
            {
                // Create log file if not exist
                GetAsmLocation();
                VerifyFileExists();

                // Appends when the file already exists and creates it otherwise. AutoFlush keeps
                // lines on disk even if the process ends without CloseLogger.
                _installationLog = new StreamWriter(TaskLogPath, File.Exists(TaskLogPath)) {AutoFlush = true};
                LogWrite("Executing assembly location = " + InstallLocation);
            }
            catch
            {
                // When the writer was never created this write is skipped, so the message is lost.
                LogError("Unable to create installation log file");
            }
        }

        /// <summary>
        /// Write error
        /// </summary>
        /// <param name="error">Error message</param>
        public static void LogError(string error)
        {
            LogWrite(error);
            // Any error closes the log, so later LogWrite calls write nothing.
            CloseLogger();
        }

        /// <summary>
        /// Write to log section
        /// </summary>
        /// <param name="log">Log text</param>
        public static void LogWrite(string log)
        {
            if (_installationLog != null)
                _installationLog.WriteLine(CurrentDateTime + " " + log);
        }

        /// <summary>
        /// Close log
        /// </summary>
        public static void CloseLogger()
        {
            if (_installationLog != null)
                _installationLog.Close();
            _installationLog = null;
        }
    }
}
