// Stand-in for the maker's logging library (Dratavo.Logging), which cannot be had: each call
// writes one line to standard output with its level, the category's name where there is one,
// the message and the exception's message where one is given.
using System;

namespace Dratavo.Logging
{
    public static class Logger
    {
        public static void Info(String message, Exception exception)
        {
            Write("INFO", null, message, exception);
        }

        public static void Warn(String message)
        {
            Write("WARN", null, message, null);
        }

        public static void Warn(Exception exception)
        {
            Write("WARN", null, null, exception);
        }

        public static void Error(String message, Exception exception)
        {
            Write("ERROR", null, message, exception);
        }

        internal static void Write(String level, String category, String message, Exception exception)
        {
            var line = "[" + level + "]";
            if (category != null) line += " " + category + ":";
            if (message != null) line += " " + message;
            if (exception != null) line += " (" + exception.Message + ")";
            Console.WriteLine(line);
        }
    }

    public class LogCategory
    {
        private readonly String _name;

        public LogCategory(String name)
        {
            _name = name;
        }

        public void Info(String message)
        {
            Logger.Write("INFO", _name, message, null);
        }

        public void Warn(String message)
        {
            Logger.Write("WARN", _name, message, null);
        }

        public void Error(String message, Exception exception)
        {
            Logger.Write("ERROR", _name, message, exception);
        }
    }
}
