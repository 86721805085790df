/*
 * Writes log4net entries at five levels. Each entry is prefixed with the given type's full name
 * and the calling method's name in square brackets. Every call looks up the logger for the passed
 * type and hands the optional exception straight to log4net.
 */
using System;
using System.Security.Principal;
using System.Net.Security;
using log4net;
using System.Reflection;
using System.Diagnostics;

using System.Reflection.Emit;

namespace OPI
{
    public static class LogFileManager
    {
        public static void Debug(string logMessage, Type type, Exception ex = null)
        {
            ILog log4net = LogManager.GetLogger(type);
            // Frame 0 is this helper itself, so frame 1 is its caller. Routing these calls through
            // another wrapper method would report the wrapper's name instead.
            var currentMethod = (new StackTrace()).GetFrame(1).GetMethod();
            // Example: passing typeof(MachineInfos) from GetCPUId gives the prefix
            // "OPI.MachineInfos.GetCPUId". The type part comes from the argument, not the stack
            // frame, so a mismatched type shows up as passed.
            var methodName = type.FullName.ToString() + "." + currentMethod.Name.ToString();

            log4net.Debug("[" + methodName + "]" + logMessage, ex);
        }
        public static void Info(string logMessage, Type type, Exception ex = null)
        {
            ILog log4net = LogManager.GetLogger(type);
            var currentMethod = (new StackTrace()).GetFrame(1).GetMethod();
            var methodName = type.FullName.ToString() + "." + currentMethod.Name.ToString();

            // Unlike the other levels, Info puts a newline between the bracketed prefix and the
            // message.
            log4net.Info("[" + methodName + "] \n" + logMessage, ex);
        }

        public static void Error(string logMessage, Type type, Exception ex = null)
        {
            ILog log4net = LogManager.GetLogger(type);
            var currentMethod = (new StackTrace()).GetFrame(1).GetMethod();
            var methodName = type.FullName.ToString() + "." + currentMethod.Name.ToString();

            log4net.Error("[" + methodName + "]" + logMessage, ex);
        }

        public static void Fatal(string logMessage, Type type, Exception ex = null)
        {
            ILog log4net = LogManager.GetLogger(type);
            var currentMethod = (new StackTrace()).GetFrame(1).GetMethod();
            var methodName = type.FullName.ToString() + "." + currentMethod.Name.ToString();

            log4net.Fatal("[" + methodName + "]" + logMessage, ex);
        }

        public static void Warn(string logMessage, Type type, Exception ex = null)
        {
            ILog log4net = LogManager.GetLogger(type);
            var currentMethod = (new StackTrace()).GetFrame(1).GetMethod();
            var methodName = type.FullName.ToString() + "." + currentMethod.Name.ToString();

            log4net.Warn("[" + methodName + "]" + logMessage, ex);
        }
    }
}
