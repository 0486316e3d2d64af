/*
 * Writes error and info messages through a single log4net logger. Each message is prefixed with
 * the caller's source file name, member and line, which the compiler fills in through the
 * caller-info attributes.
 */
using log4net;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.IO;

namespace Sytaria.Utils
{
    public static class Logger
    {
        /// <summary>
        /// The logger comes from the repository of the assembly that holds this class and is named
        /// after the entry assembly's name, so all callers share this one named logger.
        /// </summary>
        private static readonly ILog InnerLogger = LogManager.GetLogger(Assembly.GetAssembly(typeof(Logger)), Assembly.GetEntryAssembly().GetName().Name);

        public static void Error(string text, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            InnerLogger.ErrorFormat("{0}::{1}({2}): {3}", Path.GetFileName(file), member, line, text);
        }

        public static void Error(Exception ex, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            // Only the exception message and stack trace are written, not its type or inner
            // exceptions.
            InnerLogger.ErrorFormat("{0}::{1}({2}): {3} {4}", Path.GetFileName(file), member, line, ex.Message, ex.StackTrace);
        }

        public static void Error(string message, Exception ex, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            InnerLogger.ErrorFormat("{0}::{1}({2}): {3} {4} {5}", Path.GetFileName(file), member, line, message, ex.Message, ex.StackTrace);
        }

        public static void Info(string text, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            InnerLogger.InfoFormat("{0}::{1}({2}): {3}", Path.GetFileName(file), member, line, text);
        }
    }
}
