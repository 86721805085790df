using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using OPI;

namespace DRADEZA
{
    /// <summary>
    /// Shared helpers of every part: log set-up, encryption of stored secrets, files and folders,
    /// the document and folder naming rules, LAD model settings, MFP settings, proxy, services,
    /// value checks and the tray notification.
    /// </summary>
    public static class Utility
    {
        #region Naming tokens

        // The naming dialogs store the system parts as fixed French tokens so that a saved value
        // does not depend on the UI language (see frmDocumentNaming/frmFolderNaming.GetValueNaming).
        private const string TOKEN_DATE_DOC = "Date SystèmeJJMMAAAA";
        private const string TOKEN_DATE_FOLDER = "Date SystèmeJJ-MM-AAAA";
        private const string TOKEN_DATE2 = "Date SystèmeAAMMJJ";
        private const string TOKEN_MONTH = "Mois Système";
        private const string TOKEN_YEAR = "Année Système";
        private const string TOKEN_HOUR = "Heure Système";

        /// <summary>Document naming: parts are separated by '@', a separator part is "[x]".</summary>
        private const char DOC_PART_SEPARATOR = '@';
        /// <summary>Folder naming: one level per '/', the names of a group are joined by '#'.</summary>
        private const char FOLDER_LEVEL_SEPARATOR = '/';
        private const char FOLDER_GROUP_SEPARATOR = '#';

        /// <summary>Characters refused in a file or folder name.</summary>
        private static readonly char[] IllegalNameChars = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };

        #endregion

        #region Log

        private static readonly object _logLock = new object();
        private static bool _logInitialized;

        /// <summary>
        /// Sets log4net up once per process. A "log4net" section in the exe .config wins; without
        /// one, a rolling file is written under OBSConst.LOG_FOLDER, named after the program.
        /// </summary>
        public static void InitLog()
        {
            if (_logInitialized)
                return;
            lock (_logLock)
            {
                if (_logInitialized)
                    return;
                _logInitialized = true;
                try
                {
                    if (LogManager.GetRepository().Configured)
                        return;

                    object section = null;
                    try
                    {
                        section = ConfigurationManager.GetSection("log4net");
                    }
                    catch (ConfigurationErrorsException)
                    {
                        section = null;
                    }
                    if (section != null)
                    {
                        XmlConfigurator.Configure();
                        if (LogManager.GetRepository().Configured)
                            return;
                    }

                    Assembly entry = Assembly.GetEntryAssembly();
                    string programName = entry != null ? entry.GetName().Name : Process.GetCurrentProcess().ProcessName;
                    string logFile = string.Equals(programName, OBSConst.PRODUCT_EXE_NAME, StringComparison.OrdinalIgnoreCase)
                        ? OBSConst.LogFile
                        : OBSConst.LOG_FOLDER + programName + "_" + DateTime.Now.Date.ToString("yyyyMMdd") + ".log";
                    logFile = LocalPath(logFile);
                    string folder = Path.GetDirectoryName(logFile);
                    if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                        Directory.CreateDirectory(folder);

                    PatternLayout layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline%exception");
                    layout.ActivateOptions();

                    RollingFileAppender appender = new RollingFileAppender();
                    appender.Name = "OBSRollingFile";
                    appender.File = logFile;
                    appender.AppendToFile = true;
                    appender.StaticLogFileName = true;
                    appender.RollingStyle = RollingFileAppender.RollingMode.Size;
                    appender.MaxSizeRollBackups = 10;
                    appender.MaximumFileSize = "10MB";
                    appender.Encoding = Encoding.UTF8;
                    // Several programs (desktop, service, conversion utility) may write at once.
                    appender.LockingModel = new FileAppender.MinimalLock();
                    appender.Layout = layout;
                    appender.ActivateOptions();

                    Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();
                    hierarchy.Root.AddAppender(appender);
                    hierarchy.Root.Level = Level.Info;
                    hierarchy.Configured = true;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("InitLog: " + ex);
                }
            }
        }

        #endregion

        #region Encryption (also as string extensions, see UtilityStringExtensions)

        /// <summary>Encrypts a stored secret (empty stays empty).</summary>
        public static string EncryptString(string text)
        {
            return EncryptionDecryption.EncryptString(text);
        }

        /// <summary>Decrypts a stored secret; anything that does not decrypt gives "".</summary>
        public static string DecryptString(string text)
        {
            return EncryptionDecryption.DecryptString(text);
        }

        /// <summary>
        /// True when the password is an EncryptString result: Base64 of whole 8-byte blocks that
        /// decrypts to readable text. A plain password is not, so it can be encrypted once only.
        /// </summary>
        public static bool IsPwdCrypted(string pwd)
        {
            return IsCrypted(pwd);
        }

        /// <summary>Same test as IsPwdCrypted, for the portal API key.</summary>
        public static bool IsApiKeyCrypted(string apiKey)
        {
            return IsCrypted(apiKey);
        }

        private static bool IsCrypted(string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;
            string trimmed = value.Trim();
            if (trimmed.Length % 4 != 0 || !Regex.IsMatch(trimmed, @"^[A-Za-z0-9+/]+={0,2}$"))
                return false;
            // A plain hexadecimal key is valid Base64 too, but cipher text is never hex only.
            if (Regex.IsMatch(trimmed, @"^[0-9a-fA-F]+$"))
                return false;
            byte[] bytes;
            try
            {
                bytes = Convert.FromBase64String(trimmed);
            }
            catch (FormatException)
            {
                return false;
            }
            // Triple DES works on 8-byte blocks.
            if (bytes.Length == 0 || bytes.Length % 8 != 0)
                return false;
            string plain = EncryptionDecryption.DecryptString(trimmed);
            if (string.IsNullOrEmpty(plain))
                return false;
            return !plain.Any(c => c == '\uFFFD' || (char.IsControl(c) && c != '\t'));
        }

        /// <summary>Base64 of the UTF-8 bytes of the text.</summary>
        public static string EncodeTo64(string toEncode)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(toEncode ?? string.Empty));
        }

        #endregion

        #region Messages and notification

        /// <summary>
        /// Puts a message coming from the licence library into the UI language when the language
        /// file holds a text for it, with the product names filled in.
        /// </summary>
        public static void GetMessage(ref string message)
        {
            try
            {
                if (string.IsNullOrEmpty(message))
                    return;
                string translated = I18n._(message.Trim());
                if (!string.IsNullOrEmpty(translated))
                    message = translated;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
            }
        }

        private static NotifyIcon _notifyIcon;
        private static readonly object _notifyLock = new object();

        /// <summary>
        /// Shows the message as a balloon of the product's tray icon, as information on success and
        /// as an error otherwise. Without a desktop the failure is only logged.
        /// </summary>
        public static void DisplayNotifyIcon(string message, bool success)
        {
            try
            {
                lock (_notifyLock)
                {
                    if (_notifyIcon == null)
                    {
                        _notifyIcon = new NotifyIcon(); GC.SuppressFinalize(_notifyIcon); // kept for the process: finalized at unload it would call a display already closed (Mono)
                        try
                        {
                            _notifyIcon.Icon = new Icon(LocalPath(OBSConst.ProductIco));
                        }
                        catch (Exception)
                        {
                            _notifyIcon.Icon = SystemIcons.Application;
                        }
                        _notifyIcon.Text = TrimTo(OBSConst.PRODUCT_NAME, 63);
                    }
                    _notifyIcon.Visible = true;
                    _notifyIcon.BalloonTipTitle = OBSConst.PRODUCT_NAME ?? string.Empty;
                    _notifyIcon.BalloonTipText = string.IsNullOrEmpty(message) ? " " : message;
                    _notifyIcon.BalloonTipIcon = success ? ToolTipIcon.Info : ToolTipIcon.Error;
                    _notifyIcon.ShowBalloonTip(5000);
                }
                if (success)
                    LogFileManager.Info(message, typeof(Utility));
                else
                    LogFileManager.Warn(message, typeof(Utility));
            }
            catch (Exception ex)
            {
                LogFileManager.Error(message, typeof(Utility), ex);
            }
        }

        #endregion

        #region Processes and services

        /// <summary>
        /// Runs a program without a window and waits for it. A bare name (OBSConst.OBSConversionUtilityExe)
        /// is looked for in the bin folder; under Mono on Linux a .exe is started through "mono".
        /// True when the program ends with exit code 0.
        /// </summary>
        public static bool ExecuteProcessHiddenAndWaitForExit(string fileName, string arguments)
        {
            try
            {
                ProcessStartInfo startInfo = BuildStartInfo(fileName, arguments);
                using (Process process = Process.Start(startInfo))
                {
                    if (process == null)
                        return false;
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                        LogFileManager.Error(string.Format("{0} {1} : exit code {2}", startInfo.FileName, startInfo.Arguments, process.ExitCode), typeof(Utility));
                    return process.ExitCode == 0;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(fileName + " " + arguments, typeof(Utility), ex);
                return false;
            }
        }

        /// <summary>
        /// Runs a batch file through its interpreter ("cmd.exe" gets "/c"), hidden, in the batch
        /// file's folder, and waits for it.
        /// </summary>
        public static bool ExecuteProcessHiddenAndWaitForExitBat(string interpreter, string batchFile)
        {
            try
            {
                string batch = LocalPath(batchFile);
                string arguments = Path.GetFileNameWithoutExtension(interpreter ?? string.Empty).Equals("cmd", StringComparison.OrdinalIgnoreCase)
                    ? "/c \"" + batch + "\""
                    : "\"" + batch + "\"";
                ProcessStartInfo startInfo = BuildStartInfo(interpreter, arguments); // a bare interpreter is looked for in the bin folder first (the cmd.exe stand-in is there)
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                string folder = Path.GetDirectoryName(batch);
                if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
                    startInfo.WorkingDirectory = folder;
                using (Process process = Process.Start(startInfo))
                {
                    if (process == null)
                        return false;
                    process.WaitForExit();
                    return process.ExitCode == 0;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(interpreter + " " + batchFile, typeof(Utility), ex);
                return false;
            }
        }

        private static ProcessStartInfo BuildStartInfo(string fileName, string arguments)
        {
            string program = LocalPath(fileName);
            if (!Path.IsPathRooted(program))
            {
                string inBin = LocalPath(OBSConst.BIN_FOLDER) ;
                inBin = Path.Combine(inBin, program);
                if (File.Exists(inBin))
                    program = inBin;
            }
            ProcessStartInfo startInfo;
            if (IsMonoOnUnix() && program.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                startInfo = new ProcessStartInfo("mono", "\"" + program + "\" " + arguments);
            else
                startInfo = new ProcessStartInfo(program, arguments);
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            string folder = Path.GetDirectoryName(program);
            if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
                startInfo.WorkingDirectory = folder;
            return startInfo;
        }

        /// <summary>Starts a Windows service if it is not running. False when it can't be.</summary>
        public static bool StartService(string serviceName)
        {
            try
            {
                using (ServiceController service = new ServiceController(serviceName))
                {
                    if (service.Status != ServiceControllerStatus.Running && service.Status != ServiceControllerStatus.StartPending)
                        service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(serviceName, typeof(Utility), ex);
                return false;
            }
        }

        /// <summary>Stops then starts a service, waiting at most timeoutMilliseconds for each step.</summary>
        public static bool RestartService(string serviceName, int timeoutMilliseconds)
        {
            try
            {
                using (ServiceController service = new ServiceController(serviceName))
                {
                    TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);
                    if (service.Status != ServiceControllerStatus.Stopped && service.Status != ServiceControllerStatus.StopPending)
                        service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(serviceName, typeof(Utility), ex);
                return false;
            }
        }

        #endregion

        #region Files and folders

        /// <summary>Deletes a file; true when it is gone (or was never there).</summary>
        public static bool DeleteFile(string filePath)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath))
                    return true;
                if (File.Exists(filePath))
                {
                    File.SetAttributes(filePath, FileAttributes.Normal);
                    File.Delete(filePath);
                }
                return !File.Exists(filePath);
            }
            catch (Exception ex)
            {
                LogFileManager.Error(filePath, typeof(Utility), ex);
                return false;
            }
        }

        public static bool DeleteFile(FileInfo file)
        {
            return file == null || DeleteFile(file.FullName);
        }

        /// <summary>Deletes the copy of the file set aside in the "Cancel" folder next to it.</summary>
        public static bool DeleteFileFromCancel(FileInfo file)
        {
            try
            {
                if (file == null)
                    return true;
                return DeleteFile(Path.Combine(Path.Combine(file.DirectoryName, "Cancel"), file.Name));
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
                return false;
            }
        }

        /// <summary>Deletes the configuration files directly inside a folder (subfolders stay).</summary>
        public static void DeleteOldConfigFiles(string folder)
        {
            try
            {
                if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                    return;
                foreach (FileInfo file in new DirectoryInfo(folder).GetFiles())
                    DeleteFile(file);
            }
            catch (Exception ex)
            {
                LogFileManager.Error(folder, typeof(Utility), ex);
            }
        }

        /// <summary>
        /// Removes from a model folder every file except the model's document and its XML.
        /// </summary>
        public static void DeleteOldFiles(string folder, string documentPath, string modelPath)
        {
            try
            {
                if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                    return;
                string keepDocument = string.IsNullOrEmpty(documentPath) ? null : Path.GetFileName(documentPath);
                string keepModel = string.IsNullOrEmpty(modelPath) ? null : Path.GetFileName(modelPath);
                foreach (FileInfo file in new DirectoryInfo(folder).GetFiles())
                {
                    if (string.Equals(file.Name, keepDocument, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(file.Name, keepModel, StringComparison.OrdinalIgnoreCase))
                        continue;
                    DeleteFile(file);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(folder, typeof(Utility), ex);
            }
        }

        /// <summary>Deletes a folder and all it holds; true when it is gone.</summary>
        public static bool DeleteDirectory(string folder)
        {
            try
            {
                if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
                    Directory.Delete(folder, true);
                return string.IsNullOrEmpty(folder) || !Directory.Exists(folder);
            }
            catch (Exception ex)
            {
                LogFileManager.Error(folder, typeof(Utility), ex);
                return false;
            }
        }

        /// <summary>Creates the folder (and its parents) when missing.</summary>
        public static bool CreateDirectory(string folder)
        {
            try
            {
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                return true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(folder, typeof(Utility), ex);
                return false;
            }
        }

        /// <summary>Same as CreateDirectory through DirectoryInfo; false when it can't be created.</summary>
        public static bool CreateDirectoryInfo(string folder)
        {
            try
            {
                DirectoryInfo directory = new DirectoryInfo(folder);
                if (!directory.Exists)
                    directory.Create();
                return true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(folder, typeof(Utility), ex);
                return false;
            }
        }

        /// <summary>Copies the file into the folder (created if needed), replacing a file of the same name.</summary>
        public static bool CopyFileWithOverrite(FileInfo file, string destinationFolder)
        {
            try
            {
                if (file == null || !file.Exists)
                    return false;
                CreateDirectory(destinationFolder);
                file.CopyTo(Path.Combine(destinationFolder, file.Name), true);
                return true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(destinationFolder, typeof(Utility), ex);
                return false;
            }
        }

        /// <summary>
        /// A full path that does not exist yet: the path itself when free, else the name with the
        /// first free number appended ("scan.pdf", "scan1.pdf", "scan2.pdf"...).
        /// </summary>
        public static string GetValidFileName(string filePath)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                    return filePath;
                string folder = Path.GetDirectoryName(filePath);
                string name = Path.GetFileNameWithoutExtension(filePath);
                string extension = Path.GetExtension(filePath);
                int i = 1;
                string candidate;
                do
                {
                    candidate = Path.Combine(folder, name + i + extension);
                    i++;
                }
                while (File.Exists(candidate));
                return candidate;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(filePath, typeof(Utility), ex);
                return filePath;
            }
        }

        /// <summary>The free output path to use for a conversion result (see GetValidFileName).</summary>
        public static string GetTheAppropriateFile(string filePath)
        {
            return GetValidFileName(filePath);
        }

        /// <summary>A free full path in the file's folder built on the file's name (see GetValidFileName).</summary>
        public static string GetFileName(FileInfo file)
        {
            return file == null ? string.Empty : GetValidFileName(file.FullName);
        }

        /// <summary>A file name (not a path) that is free in the folder, built on the given name.</summary>
        public static string GetNewFileName(string folder, string fileName)
        {
            return Path.GetFileName(GetValidFileName(Path.Combine(folder, fileName)));
        }

        /// <summary>The date the file was last written, or "" when it does not exist.</summary>
        public static string GetLastModificationDate(FileInfo file)
        {
            try
            {
                if (file != null && file.Exists)
                    return file.LastWriteTime.ToString(CultureInfo.CurrentCulture);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
            }
            return string.Empty;
        }

        /// <summary>True when the folder exists (a local folder or a reachable share).</summary>
        public static bool IsValidPath(string path)
        {
            try
            {
                if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(path.Trim()))
                    return false;
                if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                    return false;
                return Directory.Exists(path.Trim());
            }
            catch (Exception ex)
            {
                LogFileManager.Error(path, typeof(Utility), ex);
                return false;
            }
        }

        /// <summary>Post office mode: the XML and batch files exist and the mail object is given.</summary>
        public static bool IsValidPostOfficeConfig(string configXml, string configBat, string objectCourrier)
        {
            try
            {
                return !string.IsNullOrEmpty(configXml) && File.Exists(configXml.Trim())
                    && !string.IsNullOrEmpty(configBat) && File.Exists(configBat.Trim())
                    && !string.IsNullOrEmpty(objectCourrier) && objectCourrier.Trim().Length > 0;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
                return false;
            }
        }

        /// <summary>
        /// Writes the document's indexes (except SYS and OCR ones) to path + ".xml" as a DataIndex.
        /// </summary>
        public static void CreateXMLIndexFile(string path, Document doc)
        {
            try
            {
                DataIndex indexes = new DataIndex();
                if (doc != null && doc.Indexes != null)
                {
                    foreach (Index index in doc.Indexes)
                    {
                        string type = (index.Type ?? string.Empty).ToUpper();
                        if (type != "SYS" && type != "OCR")
                            indexes.Data.Add(new DataMelbeRoement { Id = index.Name, Value = index.Value });
                    }
                }
                ObjectXMLSerializer<DataIndex>.Save(indexes, path + ".xml");
            }
            catch (Exception ex)
            {
                LogFileManager.Error(path, typeof(Utility), ex);
            }
        }

        /// <summary>
        /// The path as typed in a dialog, with a "localhost"/loopback share named after this machine
        /// ("\\localhost\share" gives "\\HOST\share").
        /// </summary>
        public static string FormatPathWithHostName(string path)
        {
            if (string.IsNullOrEmpty(path) || !path.StartsWith(@"\\"))
                return path;
            int end = path.IndexOf('\\', 2);
            string host = end < 0 ? path.Substring(2) : path.Substring(2, end - 2);
            if (host.Equals("localhost", StringComparison.OrdinalIgnoreCase) || host == "127.0.0.1" || host == ".")
                return @"\\" + Environment.MachineName + (end < 0 ? string.Empty : path.Substring(end));
            return path;
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetGetConnection(string localName, StringBuilder remoteName, ref int length);

        /// <summary>
        /// The UNC form of a path on a mapped network drive ("Z:\docs" gives "\\srv\share\docs");
        /// any other path comes back unchanged.
        /// </summary>
        public static string GetUNCPath(string path)
        {
            try
            {
                if (string.IsNullOrEmpty(path) || path.StartsWith(@"\\") || path.Length < 2 || path[1] != ':')
                    return path;
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                    return path;
                StringBuilder remote = new StringBuilder(512);
                int length = remote.Capacity;
                if (WNetGetConnection(path.Substring(0, 2), remote, ref length) == 0)
                    return remote.ToString().TrimEnd('\\') + path.Substring(2);
            }
            catch (Exception ex)
            {
                LogFileManager.Error(path, typeof(Utility), ex);
            }
            return path;
        }

        #endregion

        #region Text checks

        /// <summary>The preference's replacement for characters refused in names ("_" when unset).</summary>
        public static string CaracterToReplaceIllegalChar
        {
            get
            {
                string value = null;
                try
                {
                    value = PreferencesManager.GetValueOfAttribute(OBSConst.PREF_OBS_INDEXVALUE_CARACTER_TOREPLACE_ILLEGALCARACTERS);
                }
                catch (Exception ex)
                {
                    LogFileManager.Error("", typeof(Utility), ex);
                }
                return value ?? OBSConst.PREF_OBS_CARACTER_TOREPLACE_ILLEGALCARACTERS_DEFAULT;
            }
        }

        /// <summary>
        /// Replaces the characters refused in a file name by replacement. For a folder pattern the
        /// level separator '/' is kept.
        /// </summary>
        public static string ReplaceIllegalChar(bool isFolder, string text, string replacement)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            StringBuilder result = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if ((isFolder && c == '/') || (Array.IndexOf(IllegalNameChars, c) < 0 && !char.IsControl(c)))
                    result.Append(c);
                else
                    result.Append(replacement ?? string.Empty);
            }
            return result.ToString();
        }

        /// <summary>True when the static text holds a character refused in a folder name.</summary>
        public static bool ContainSpecialChar(string text)
        {
            return !string.IsNullOrEmpty(text) && text.IndexOfAny(IllegalNameChars) >= 0;
        }

        /// <summary>True when the name holds a character refused in a file name (so the name is rejected).</summary>
        public static bool IsValidateString(string text)
        {
            return ContainSpecialChar(text);
        }

        /// <summary>True when the text is made of digits only.</summary>
        public static bool IsNumeric(string text)
        {
            return !string.IsNullOrEmpty(text) && text.All(char.IsDigit);
        }

        /// <summary>Removes the characters XML 1.0 does not allow (barcode contents may hold some).</summary>
        public static string DeleteInvalidXmlCharacters(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            StringBuilder result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (char.IsHighSurrogate(c) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]))
                {
                    result.Append(c).Append(text[i + 1]);
                    i++;
                }
                else if (c == 0x9 || c == 0xA || c == 0xD || (c >= 0x20 && c <= 0xD7FF) || (c >= 0xE000 && c <= 0xFFFD))
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// True when no index of another plugin already bears this name (case ignored).
        /// </summary>
        public static bool IsValidIndexName(string indexName, string pluginProducer)
        {
            try
            {
                if (string.IsNullOrEmpty(indexName) || PluginAPI.ListIndex == null)
                    return true;
                return !PluginAPI.ListIndex.Any(i => i != null && i.Name != null
                    && i.Name.Trim().Equals(indexName.Trim(), StringComparison.OrdinalIgnoreCase)
                    && !string.Equals(i.PluginProducer, pluginProducer, StringComparison.OrdinalIgnoreCase));
            }
            catch (Exception ex)
            {
                LogFileManager.Error(indexName, typeof(Utility), ex);
                return false;
            }
        }

        /// <summary>True when both lists hold the same items in the same order.</summary>
        public static bool CompareOrderedLists(List<string> first, List<string> second)
        {
            if (first == null || second == null)
                return (first == null || first.Count == 0) && (second == null || second.Count == 0);
            return first.SequenceEqual(second);
        }

        /// <summary>"Majuscule" gives upper case, "Minuscule" lower case, anything else leaves the name.</summary>
        public static string GetLowerUpperName(string name, string format)
        {
            if (string.IsNullOrEmpty(name))
                return name ?? string.Empty;
            switch ((format ?? string.Empty).ToUpper())
            {
                case "MAJUSCULE":
                    return name.ToUpper();
                case "MINUSCULE":
                    return name.ToLower();
                default:
                    return name;
            }
        }

        #endregion

        #region Values (dates, numbers, enums)

        /// <summary>
        /// Reads value in the given date format (letters J/D day, M month, A/Y year, e.g.
        /// "JJ/MM/AAAA", "YYYY-MM-DD", "DD.MM.(YY)YY") and gives it as "yyyy-MM-dd"; "" when the
        /// value is not a date in that format.
        /// </summary>
        public static string GetDateFromFormat(string format, string value)
        {
            try
            {
                if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(value.Trim()))
                    return string.Empty;
                List<string> formats = ToDotNetDateFormats(format);
                DateTime date;
                if (formats.Count > 0 && DateTime.TryParseExact(value.Trim(), formats.ToArray(), CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out date))
                    return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                LogFileManager.Error(format + " " + value, typeof(Utility), ex);
            }
            return string.Empty;
        }

        private static List<string> ToDotNetDateFormats(string format)
        {
            List<string> result = new List<string>();
            if (string.IsNullOrEmpty(format))
                return result;
            string upper = format.Trim().ToUpper();
            List<string> patterns = new List<string>();
            // "(YY)YY": the first two year digits are optional.
            if (upper.Contains("(YY)") || upper.Contains("(AA)"))
            {
                patterns.Add(upper.Replace("(YY)", "YY").Replace("(AA)", "AA"));
                patterns.Add(upper.Replace("(YY)", string.Empty).Replace("(AA)", string.Empty));
            }
            else
            {
                patterns.Add(upper);
            }
            foreach (string pattern in patterns)
            {
                StringBuilder exact = new StringBuilder();
                foreach (char c in pattern)
                {
                    switch (c)
                    {
                        case 'J':
                        case 'D':
                            exact.Append('d');
                            break;
                        case 'M':
                            exact.Append('M');
                            break;
                        case 'A':
                        case 'Y':
                            exact.Append('y');
                            break;
                        default:
                            exact.Append('\\').Append(c);
                            break;
                    }
                }
                string dotNet = exact.ToString();
                result.Add(dotNet);
                // Day and month may also come with a single digit when the pattern has separators.
                if (pattern.IndexOfAny(new[] { '/', '-', '.', ' ' }) >= 0)
                {
                    string loose = dotNet.Replace("dd", "d").Replace("MM", "M");
                    if (!result.Contains(loose))
                        result.Add(loose);
                }
            }
            return result;
        }

        /// <summary>
        /// A date coming from SQL (any usual form) rewritten as "yyyy-MM-dd"; left as it is when it
        /// is not a date.
        /// </summary>
        public static void ParseDate(ref string value)
        {
            try
            {
                if (string.IsNullOrEmpty(value))
                    return;
                DateTime date;
                string text = value.Trim();
                if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out date)
                    || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out date)
                    || DateTime.TryParse(text, CultureInfo.GetCultureInfo("fr-FR"), DateTimeStyles.AllowWhiteSpaces, out date))
                {
                    value = date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(value, typeof(Utility), ex);
            }
        }

        /// <summary>An integer value without spaces ("1 234" gives "1234"); "" when it is not a whole number.</summary>
        public static void ValidateNumber(ref string value)
        {
            try
            {
                if (value == null)
                {
                    value = string.Empty;
                    return;
                }
                string text = RemoveSpaces(value);
                long number;
                decimal dec;
                if (long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number))
                    value = number.ToString(CultureInfo.InvariantCulture);
                else if (TryParseDecimal(text, out dec) && dec == decimal.Truncate(dec))
                    value = decimal.Truncate(dec).ToString(CultureInfo.InvariantCulture);
                else
                    value = string.Empty;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(value, typeof(Utility), ex);
                value = string.Empty;
            }
        }

        /// <summary>
        /// A decimal value with '.' as separator and no spaces ("1 234,50" gives "1234.50"); "" when
        /// it is not a number.
        /// </summary>
        public static void ValidateDecimal(ref string value)
        {
            try
            {
                if (value == null)
                {
                    value = string.Empty;
                    return;
                }
                decimal number;
                if (TryParseDecimal(RemoveSpaces(value), out number))
                    value = number.ToString(CultureInfo.InvariantCulture);
                else
                    value = string.Empty;
            }
            catch (Exception ex)
            {
                LogFileManager.Error(value, typeof(Utility), ex);
                value = string.Empty;
            }
        }

        private static string RemoveSpaces(string text)
        {
            return new string(text.Where(c => !char.IsWhiteSpace(c) && c != '\u00A0' && c != '\u202F').ToArray());
        }

        private static bool TryParseDecimal(string text, out decimal number)
        {
            number = 0;
            if (string.IsNullOrEmpty(text) || !Regex.IsMatch(text, @"^[+-]?[0-9.,]*[0-9][0-9.,]*$"))
                return false;
            int lastDot = text.LastIndexOf('.');
            int lastComma = text.LastIndexOf(',');
            string normalized;
            if (lastDot >= 0 && lastComma >= 0)
            {
                // The separator that comes last is the decimal one, the other marks thousands.
                char thousands = lastDot > lastComma ? ',' : '.';
                normalized = text.Replace(thousands.ToString(), string.Empty).Replace(',', '.');
            }
            else
            {
                normalized = text.Replace(',', '.');
            }
            if (normalized.Count(c => c == '.') > 1)
                return false;
            return decimal.TryParse(normalized, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number);
        }

        /// <summary>
        /// The members of an enum for a combo box: Key is the text shown (its Description, else its
        /// name), Value the enum value.
        /// </summary>
        public static Dictionary<string, object> GetDictValues(Type enumType)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            try
            {
                foreach (object value in Enum.GetValues(enumType))
                {
                    string text = GetEnumDescription(enumType, value);
                    if (!values.ContainsKey(text))
                        values.Add(text, value);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(enumType == null ? "" : enumType.FullName, typeof(Utility), ex);
            }
            return values;
        }

        /// <summary>
        /// The enum value named (or numbered) by value, with the text GetDictValues shows for it;
        /// an empty pair when value names no member.
        /// </summary>
        public static KeyValuePair<object, string> GetValues(Type enumType, string value)
        {
            try
            {
                if (enumType != null && !string.IsNullOrEmpty(value))
                {
                    object member = Enum.Parse(enumType, value.Trim(), true);
                    if (Enum.IsDefined(enumType, member))
                        return new KeyValuePair<object, string>(member, GetEnumDescription(enumType, member));
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(value, typeof(Utility), ex);
            }
            return new KeyValuePair<object, string>();
        }

        private static string GetEnumDescription(Type enumType, object value)
        {
            string name = Enum.GetName(enumType, value) ?? value.ToString();
            FieldInfo field = enumType.GetField(name);
            if (field != null)
            {
                DescriptionAttribute description = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                if (description != null && !string.IsNullOrEmpty(description.Description))
                    return description.Description;
            }
            return name;
        }

        #endregion

        #region CSV

        /// <summary>The values of a CSV file (';' separated), one item per value, blanks skipped.</summary>
        public static List<string> GetCsvItems(string filePath)
        {
            return ReadCsv(filePath, new[] { ';' });
        }

        /// <summary>
        /// The values of a CSV file whose separator is found on its first line (';', ',' or tab).
        /// </summary>
        public static List<string> GetCsvItemsWithSeparator(string filePath)
        {
            try
            {
                string[] lines = ReadAllLines(filePath);
                string first = lines.FirstOrDefault(l => !string.IsNullOrEmpty(l) && l.Trim().Length > 0) ?? string.Empty;
                char separator = first.Contains(';') ? ';' : first.Contains('\t') ? '\t' : first.Contains(',') ? ',' : ';';
                return ReadCsv(filePath, new[] { separator });
            }
            catch (Exception ex)
            {
                LogFileManager.Error(filePath, typeof(Utility), ex);
                return new List<string>();
            }
        }

        /// <summary>Writes the list items to a CSV file, one item per line.</summary>
        public static void WriteItems(List<DBITEM> items, string filePath)
        {
            try
            {
                string folder = Path.GetDirectoryName(filePath);
                if (!string.IsNullOrEmpty(folder))
                    CreateDirectory(folder);
                using (StreamWriter writer = new StreamWriter(filePath, false, new UTF8Encoding(true)))
                {
                    if (items == null)
                        return;
                    foreach (DBITEM item in items)
                    {
                        if (item != null && item.NAME != null)
                            writer.WriteLine(item.NAME);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(filePath, typeof(Utility), ex);
            }
        }

        private static List<string> ReadCsv(string filePath, char[] separators)
        {
            List<string> items = new List<string>();
            try
            {
                foreach (string line in ReadAllLines(filePath))
                {
                    if (line == null)
                        continue;
                    foreach (string field in line.Split(separators))
                    {
                        string value = field.Trim();
                        if (value.Length > 1 && value.StartsWith("\"") && value.EndsWith("\""))
                            value = value.Substring(1, value.Length - 2).Replace("\"\"", "\"").Trim();
                        if (value.Length > 0)
                            items.Add(value);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(filePath, typeof(Utility), ex);
            }
            return items;
        }

        /// <summary>Reads a text file as UTF-8 (BOM or not), falling back to Windows-1252 for ANSI files.</summary>
        private static string[] ReadAllLines(string filePath)
        {
            byte[] bytes = File.ReadAllBytes(filePath);
            string text;
            try
            {
                text = new UTF8Encoding(false, true).GetString(bytes);
                if (text.Length > 0 && text[0] == '\uFEFF')
                    text = text.Substring(1);
            }
            catch (DecoderFallbackException)
            {
                text = Encoding.GetEncoding(1252).GetString(bytes);
            }
            return text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
        }

        #endregion

        #region Indexes and naming

        /// <summary>
        /// The plugins' indexes followed by the LAD model indexes, each name once (first wins).
        /// Never null.
        /// </summary>
        public static List<Index> GetAllIndexes(List<Index> listIndex, List<Index> listIndexLad = null)
        {
            List<Index> all = new List<Index>();
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (List<Index> source in new[] { listIndex, listIndexLad })
            {
                if (source == null)
                    continue;
                foreach (Index index in source)
                {
                    if (index == null || string.IsNullOrEmpty(index.Name))
                        continue;
                    if (names.Add(index.Name.Trim()))
                        all.Add(index);
                }
            }
            return all;
        }

        /// <summary>"name=value" of each index, separated by " ; ", for the logs.</summary>
        public static string GetDocumentIndexeToString(List<Index> indexes)
        {
            if (indexes == null)
                return string.Empty;
            return string.Join(" ; ", indexes.Where(i => i != null).Select(i => i.Name + "=" + i.Value));
        }

        /// <summary>
        /// The translated label of a stored system token (the token itself when the language file
        /// has no text for it), or null when text is no token.
        /// </summary>
        private static string SystemLabel(string token)
        {
            string id;
            switch ((token ?? string.Empty).Trim())
            {
                case TOKEN_DATE_DOC:
                case TOKEN_DATE_FOLDER:
                    id = "frmDocumentNaming.msg.Date";
                    break;
                case TOKEN_DATE2:
                    id = "frmDocumentNaming.msg.Date2";
                    break;
                case TOKEN_MONTH:
                    id = "frmDocumentNaming.msg.Mois";
                    break;
                case TOKEN_YEAR:
                    id = "frmDocumentNaming.msg.Annee";
                    break;
                case TOKEN_HOUR:
                    id = "frmDocumentNaming.msg.Hour";
                    break;
                default:
                    return null;
            }
            string label = I18n._(id);
            return string.IsNullOrEmpty(label) ? token.Trim() : label;
        }

        /// <summary>The value of a stored system token at the current time, or null when text is no token.</summary>
        private static string SystemValue(string token)
        {
            DateTime now = DateTime.Now;
            switch ((token ?? string.Empty).Trim())
            {
                case TOKEN_DATE_DOC:
                    return now.ToString("ddMMyyyy", CultureInfo.InvariantCulture);
                case TOKEN_DATE_FOLDER:
                    return now.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
                case TOKEN_DATE2:
                    return now.ToString("yyMMdd", CultureInfo.InvariantCulture);
                case TOKEN_MONTH:
                    return now.ToString("MM", CultureInfo.InvariantCulture);
                case TOKEN_YEAR:
                    return now.ToString("yyyy", CultureInfo.InvariantCulture);
                case TOKEN_HOUR:
                    return now.ToString("HHmmss", CultureInfo.InvariantCulture);
                default:
                    return null;
            }
        }

        private static bool IsSeparatorPart(string part)
        {
            return part.Length >= 2 && part.StartsWith("[") && part.EndsWith("]");
        }

        /// <summary>
        /// An item is kept in a naming list when it is a system label, static text (trailing space),
        /// a known index, or when no index is known (as the dialogs' ListNamingItems do).
        /// </summary>
        private static bool IsKeptItem(string item, List<Index> listIndex)
        {
            if (listIndex == null || listIndex.Count == 0 || item.EndsWith(" "))
                return true;
            return listIndex.Any(i => i != null && i.Name != null && i.Name.Trim() == item.Trim());
        }

        /// <summary>
        /// The items of a stored document naming ("Date SystèmeJJMMAAAA@[_]@Client@") as the naming
        /// dialog lists them: system tokens become their labels, separator parts are dropped.
        /// </summary>
        public static List<string> GetDocNamingItems(string namingValue, List<Index> listIndex)
        {
            List<string> items = new List<string>();
            if (string.IsNullOrEmpty(namingValue))
                return items;
            foreach (string part in namingValue.Split(DOC_PART_SEPARATOR))
            {
                if (part.Length == 0 || IsSeparatorPart(part))
                    continue;
                items.Add(SystemLabel(part) ?? part);
            }
            return items;
        }

        /// <summary>
        /// The name shown for a document naming: the items joined by its separator, in its letter
        /// case, as the document naming dialog previews it.
        /// </summary>
        public static string GetDocFormattedName(Naming naming, List<Index> listIndex)
        {
            try
            {
                if (naming == null || string.IsNullOrEmpty(naming.Value))
                    return string.Empty;
                string separator = naming.Separator ?? string.Empty;
                List<string> items = new List<string>();
                foreach (string part in naming.Value.Split(DOC_PART_SEPARATOR))
                {
                    if (part.Length == 0 || IsSeparatorPart(part))
                        continue;
                    string label = SystemLabel(part);
                    if (label != null)
                        items.Add(label);
                    else if (IsKeptItem(part, listIndex))
                        items.Add(part);
                }
                return GetLowerUpperName(string.Join(separator, items), naming.Format);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// The items of a stored folder naming ("Date SystèmeJJ-MM-AAAA/Nom#Date/Client /") as the
        /// folder naming dialog lists them. Each '#' group is put (with its labels) into
        /// concatIndex, which is rebuilt, and listed as its names joined with nothing.
        /// </summary>
        public static List<string> GetFolderNamingItems(string namingValue, ref List<string> concatIndex, List<Index> listIndex)
        {
            concatIndex = new List<string>();
            List<string> items = new List<string>();
            if (string.IsNullOrEmpty(namingValue))
                return items;
            foreach (string level in namingValue.Split(FOLDER_LEVEL_SEPARATOR))
            {
                if (level.Length == 0)
                    continue;
                if (level.IndexOf(FOLDER_GROUP_SEPARATOR) >= 0)
                {
                    List<string> names = level.Split(FOLDER_GROUP_SEPARATOR)
                        .Where(p => p.Length > 0)
                        .Select(p => SystemLabel(p) ?? p).ToList();
                    if (names.Count == 0)
                        continue;
                    concatIndex.Add(string.Join(FOLDER_GROUP_SEPARATOR.ToString(), names));
                    items.Add(string.Concat(names));
                }
                else
                {
                    items.Add(SystemLabel(level) ?? level);
                }
            }
            return items;
        }

        /// <summary>
        /// The path shown for a folder naming: one level per '/', a group's names joined by the
        /// naming separator, static text trimmed, in the naming's letter case.
        /// </summary>
        public static string GetFolderFormattedName(Naming naming, List<string> concatIndex, List<Index> listIndex)
        {
            try
            {
                if (naming == null || string.IsNullOrEmpty(naming.Value))
                    return string.Empty;
                string separator = naming.Separator ?? string.Empty;
                List<string> levels = new List<string>();
                foreach (string level in naming.Value.Split(FOLDER_LEVEL_SEPARATOR))
                {
                    if (level.Length == 0)
                        continue;
                    if (level.IndexOf(FOLDER_GROUP_SEPARATOR) >= 0)
                    {
                        List<string> names = level.Split(FOLDER_GROUP_SEPARATOR)
                            .Where(p => p.Length > 0)
                            .Select(p => SystemLabel(p) ?? p).ToList();
                        if (names.Count > 0)
                            levels.Add(string.Join(separator, names));
                        continue;
                    }
                    string label = SystemLabel(level);
                    if (label != null)
                        levels.Add(label);
                    else if (IsKeptItem(level, listIndex))
                        levels.Add(level.EndsWith(" ") ? level.Trim() : level);
                }
                return GetLowerUpperName(string.Join(FOLDER_LEVEL_SEPARATOR.ToString(), levels), naming.Format);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// The value of one naming part for a document: system tokens give the current date or time,
        /// static text (trailing space) itself, an index its value, anything else itself.
        /// </summary>
        private static string ResolveNamingPart(Document doc, string part)
        {
            string system = SystemValue(part);
            if (system != null)
                return system;
            if (part.EndsWith(" "))
                return part.Trim();
            if (doc != null && doc.Indexes != null)
            {
                Index index = doc.Indexes.FirstOrDefault(i => i != null && i.Name == part)
                    ?? doc.Indexes.FirstOrDefault(i => i != null && i.Name != null && i.Name.Trim().Equals(part.Trim(), StringComparison.OrdinalIgnoreCase));
                if (index != null)
                {
                    string value = index.Value ?? string.Empty;
                    // Dates keep their parts apart with '-' as GetIndexValue does: '/' can't be in a name.
                    if (index.Type == IndexAPI.INDEX_TYPE_DATE)
                        value = value.Replace("/", "-");
                    return value.Trim();
                }
            }
            return part.Trim();
        }

        /// <summary>
        /// The file name (no extension) a document gets from a document naming, e.g. "Client_0042";
        /// "" when there is no naming. A separator is written only between two non-empty values;
        /// refused characters are replaced by CaracterToReplaceIllegalChar.
        /// </summary>
        public static string RenameDocument(Document doc, Naming naming)
        {
            try
            {
                if (naming == null || string.IsNullOrEmpty(naming.Value))
                    return string.Empty;
                string replacement = CaracterToReplaceIllegalChar;
                StringBuilder name = new StringBuilder();
                string pendingSeparator = null;
                foreach (string part in naming.Value.Split(DOC_PART_SEPARATOR))
                {
                    if (part.Length == 0)
                        continue;
                    if (IsSeparatorPart(part))
                    {
                        pendingSeparator = part.Substring(1, part.Length - 2);
                        continue;
                    }
                    string value = ReplaceIllegalChar(false, ResolveNamingPart(doc, part), replacement);
                    if (string.IsNullOrEmpty(value))
                        continue;
                    if (name.Length > 0)
                        name.Append(pendingSeparator ?? naming.Separator ?? string.Empty);
                    name.Append(value);
                    pendingSeparator = null;
                }
                return GetLowerUpperName(name.ToString().Trim(), naming.Format);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// The sub-folder path a document gets from a folder naming, levels joined by '/', e.g.
        /// "2024/Client-Dupont"; "" when there is no naming. Empty levels are left out.
        /// </summary>
        public static string BuildSubDirectory(Document doc, Naming naming)
        {
            try
            {
                if (naming == null || string.IsNullOrEmpty(naming.Value))
                    return string.Empty;
                string replacement = CaracterToReplaceIllegalChar;
                string separator = naming.Separator ?? string.Empty;
                List<string> levels = new List<string>();
                foreach (string level in naming.Value.Split(FOLDER_LEVEL_SEPARATOR))
                {
                    if (level.Length == 0)
                        continue;
                    IEnumerable<string> parts = level.IndexOf(FOLDER_GROUP_SEPARATOR) >= 0
                        ? level.Split(FOLDER_GROUP_SEPARATOR).Where(p => p.Length > 0)
                        : new[] { level };
                    List<string> values = parts
                        .Select(p => ReplaceIllegalChar(false, ResolveNamingPart(doc, p), replacement))
                        .Where(v => !string.IsNullOrEmpty(v)).ToList();
                    // Windows refuses a folder name ending with a dot or a space.
                    string folder = string.Join(separator, values).Trim().TrimEnd('.', ' ');
                    if (folder.Length > 0)
                        levels.Add(GetLowerUpperName(folder, naming.Format));
                }
                return string.Join(FOLDER_LEVEL_SEPARATOR.ToString(), levels);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Before an output plugin archives the queue: for each PDF whose output asks for it
        /// (AddIndexesToKeywords), the selected indexes' values are added to the PDF keywords.
        /// </summary>
        public static void SaveIndexToKeyWords(DocumentQueue queue, Plugin plugin)
        {
            try
            {
                if (queue == null || queue.Queue == null || plugin == null || plugin.Outputs == null || plugin.Outputs.Count == 0)
                    return;
                foreach (Document doc in queue.Queue)
                {
                    try
                    {
                        if (doc == null || doc.File == null || !doc.File.Exists || !doc.File.Extension.Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                            continue;
                        Output output = !string.IsNullOrEmpty(doc.IdLadModel)
                            ? plugin.Outputs.FirstOrDefault(o => o != null && o.IdModel == doc.IdLadModel)
                            : plugin.Outputs.FirstOrDefault();
                        bool addToKeywords;
                        if (output == null || !bool.TryParse(output.AddIndexesToKeywords, out addToKeywords) || !addToKeywords)
                            continue;
                        List<string> selected = output.SelectedIndexes ?? new List<string>();
                        List<Index> indexes = (doc.Indexes ?? new List<Index>())
                            .Where(i => i != null && i.Name != null && selected.Any(s => s != null && s.Trim().Equals(i.Name.Trim(), StringComparison.OrdinalIgnoreCase)))
                            .Select(i => new Index(i.Name, i.Value ?? string.Empty, i.Type)).ToList();
                        if (indexes.Count == 0)
                            continue;
                        // The keyword buffer is shared: start from this file's own keywords only.
                        ITextSharpDocumentTools.KeyWords = string.Empty;
                        ITextSharpDocumentTools.SelectedIndexesToPDFKeywords = indexes;
                        ITextSharpDocumentTools.SetPdfDocumentProperties(doc.File);
                        doc.File.Refresh();
                    }
                    catch (Exception ex)
                    {
                        LogFileManager.Error(doc != null && doc.File != null ? doc.File.FullName : "", typeof(Utility), ex);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
            }
        }

        #endregion

        #region LAD models

        /// <summary>
        /// Every LAD model saved under OBSConst.MODELS_PATH (one folder per model id holding
        /// "&lt;Name&gt;.xml" and its sample document). Never null.
        /// </summary>
        public static List<Model> GetListOfLadModels()
        {
            List<Model> models = new List<Model>();
            try
            {
                if (!Directory.Exists(OBSConst.MODELS_PATH))
                    return models;
                foreach (DirectoryInfo folder in new DirectoryInfo(OBSConst.MODELS_PATH).GetDirectories())
                {
                    Model model = LoadModelOfFolder(folder);
                    if (model != null)
                        models.Add(model);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
            }
            return models;
        }

        private static Model LoadModelOfFolder(DirectoryInfo folder)
        {
            string path;
            return LoadModelOfFolder(folder, out path);
        }

        /// <summary>The model stored in a model folder: the XML file that reads as a Model (its id preferred).</summary>
        private static Model LoadModelOfFolder(DirectoryInfo folder, out string path)
        {
            path = null;
            Model found = null;
            foreach (FileInfo file in folder.GetFiles("*.xml"))
            {
                Model model;
                try
                {
                    model = ObjectXMLSerializer<Model>.Load(file.FullName);
                }
                catch (Exception)
                {
                    continue;
                }
                if (model == null || string.IsNullOrEmpty(model.Id))
                    continue;
                if (found == null || (model.Id == folder.Name && found.Id != folder.Name))
                {
                    found = model;
                    path = file.FullName;
                }
            }
            return found;
        }

        /// <summary>The LAD model of this id, or null.</summary>
        public static Model GetModelSettings(string idModel)
        {
            try
            {
                if (string.IsNullOrEmpty(idModel))
                    return null;
                string folder = Path.Combine(OBSConst.MODELS_PATH, idModel);
                if (Directory.Exists(folder))
                {
                    Model model = LoadModelOfFolder(new DirectoryInfo(folder));
                    if (model != null && model.Id == idModel)
                        return model;
                }
                return GetListOfLadModels().FirstOrDefault(m => m.Id == idModel);
            }
            catch (Exception ex)
            {
                LogFileManager.Error(idModel, typeof(Utility), ex);
                return null;
            }
        }

        /// <summary>
        /// The models a LAD configuration selects (its "TypeOfModel" value: model ids, or names,
        /// separated by ';' ',' '|' or '#'), in that order. Never null.
        /// </summary>
        public static List<Model> GetSelectedModels(string selectedModels)
        {
            List<Model> selected = new List<Model>();
            try
            {
                if (string.IsNullOrEmpty(selectedModels))
                    return selected;
                List<Model> all = GetListOfLadModels();
                foreach (string token in selectedModels.Split(new[] { ';', ',', '|', '#' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string key = token.Trim();
                    if (key.Length == 0)
                        continue;
                    Model model = all.FirstOrDefault(m => m.Id == key)
                        ?? all.FirstOrDefault(m => m.Name != null && m.Name.Equals(key, StringComparison.OrdinalIgnoreCase));
                    if (model != null && !selected.Contains(model))
                        selected.Add(model);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(selectedModels, typeof(Utility), ex);
            }
            return selected;
        }

        /// <summary>
        /// Marks the models as used by a running workflow (isStartable) or free again, and saves
        /// each one back in its own file. A null list does nothing.
        /// </summary>
        public static void SaveModelsSettings(bool isStartable, List<Model> models)
        {
            if (models == null)
                return;
            foreach (Model model in models)
            {
                try
                {
                    if (model == null || string.IsNullOrEmpty(model.Id))
                        continue;
                    string folder = Path.Combine(OBSConst.MODELS_PATH, model.Id);
                    string path = null;
                    if (Directory.Exists(folder))
                        LoadModelOfFolder(new DirectoryInfo(folder), out path);
                    if (path == null)
                        path = Path.Combine(folder, model.Name + ".xml");
                    model.IsStartable = isStartable;
                    ObjectXMLSerializer<Model>.Save(model, path);
                }
                catch (Exception ex)
                {
                    LogFileManager.Error(model == null ? "" : model.Id, typeof(Utility), ex);
                }
            }
        }

        /// <summary>
        /// False when another saved model has the same identifiers (same search mode, keyword,
        /// regex and zones), since a document could then not tell them apart.
        /// </summary>
        public static bool CheckModelValidIdentifiers(Model model)
        {
            try
            {
                if (model == null || model.Identifiers == null || model.Identifiers.Count == 0)
                    return true;
                foreach (Model other in GetListOfLadModels())
                {
                    if (other.Id == model.Id || other.Identifiers == null || other.Identifiers.Count != model.Identifiers.Count)
                        continue;
                    List<Identifier> remaining = new List<Identifier>(other.Identifiers);
                    bool same = true;
                    foreach (Identifier identifier in model.Identifiers)
                    {
                        Identifier match = remaining.FirstOrDefault(o => SameIdentifier(o, identifier));
                        if (match == null)
                        {
                            same = false;
                            break;
                        }
                        remaining.Remove(match);
                    }
                    if (same)
                        return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
                return true;
            }
        }

        private static bool SameIdentifier(Identifier a, Identifier b)
        {
            if (a == null || b == null)
                return a == b;
            return a.SearchMode == b.SearchMode
                && string.Equals((a.KeyWord ?? string.Empty).Trim(), (b.KeyWord ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase)
                && string.Equals(a.RegEx ?? string.Empty, b.RegEx ?? string.Empty)
                && SameZone(a.SearchZone, b.SearchZone);
        }

        private static bool SameZone(Zone a, Zone b)
        {
            if (Zone.IsNullOrEmpty(a) || Zone.IsNullOrEmpty(b))
                return Zone.IsNullOrEmpty(a) && Zone.IsNullOrEmpty(b);
            return a.Equals(b);
        }

        #endregion

        #region Workflow validation

        /// <summary>Ids of the models selected by the LAD plugin, or null when there is no LAD plugin.</summary>
        private static List<string> SelectedModelIds(Plugin plugLAD)
        {
            if (plugLAD == null || plugLAD.Config == null)
                return null;
            string value;
            plugLAD.Config.TryGetValue(OBSConst.TYPE_OF_MODEL, out value);
            return GetSelectedModels(value).Select(m => m.Id).ToList();
        }

        /// <summary>
        /// Index from SQL is configured when each of its indexes has a query for every selected LAD
        /// model (for the workflow as a whole, IdModel "", without LAD).
        /// </summary>
        public static void ValidateObsPluginProcessingSQL(Plugin plugIndexFromSQL, Plugin plugLAD)
        {
            try
            {
                if (plugIndexFromSQL == null)
                    return;
                List<string> modelIds = SelectedModelIds(plugLAD);
                if (modelIds == null || modelIds.Count == 0)
                    modelIds = new List<string> { string.Empty };
                List<Index> indexes = (plugIndexFromSQL.ListIndex ?? new List<Index>())
                    .Where(index => index.PluginProducer == plugIndexFromSQL.FriendlyName).ToList();
                plugIndexFromSQL.IsConfigured = indexes.All(index =>
                    index.Configurations != null
                    && modelIds.All(id => index.Configurations.Any(config => (config.IdModel ?? string.Empty) == id && !string.IsNullOrEmpty(config.Requete))));
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
            }
        }

        /// <summary>
        /// The portal output is valid again when it has an output for every selected LAD model (or a
        /// workflow output without LAD), unless one of its indexes comes from an unconfigured Index
        /// from SQL.
        /// </summary>
        public static void ValidateObsPluginOutputObPortal(Plugin plugOBPortal, Plugin plugLAD)
        {
            try
            {
                if (plugOBPortal == null || plugOBPortal.Outputs == null)
                    return;
                bool sqlInvalid = PluginAPI.PluginProcessingSQL != null && !PluginAPI.PluginProcessingSQL.IsConfigured;
                List<string> modelIds = SelectedModelIds(plugLAD);
                bool allValid = true;
                foreach (Output output in plugOBPortal.Outputs)
                {
                    PortalOutput portalOutput = output as PortalOutput;
                    bool usesSql = portalOutput != null && portalOutput.Indexes != null
                        && portalOutput.Indexes.Any(i => i != null && string.Equals(i.Type, IndexAPI.INDEX_TYPE_INDEX_FROM_SQL, StringComparison.OrdinalIgnoreCase));
                    bool forModel = modelIds == null || modelIds.Count == 0
                        ? string.IsNullOrEmpty(output.IdModel)
                        : modelIds.Contains(output.IdModel);
                    output.IsValide = forModel && !(usesSql && sqlInvalid);
                    if (forModel && !output.IsValide)
                        allValid = false;
                }
                bool covered = modelIds == null || modelIds.Count == 0
                    ? plugOBPortal.Outputs.Any(o => string.IsNullOrEmpty(o.IdModel))
                    : modelIds.All(id => plugOBPortal.Outputs.Any(o => o.IdModel == id));
                plugOBPortal.IsConfigured = covered && allValid;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
            }
        }

        /// <summary>
        /// The Windows folder output is valid again when every selected LAD model (or the workflow,
        /// without LAD) has an output with a root folder.
        /// </summary>
        public static void ValidateObsPluginOutputWindows(Plugin plugWindowsFolder, Plugin plugLAD)
        {
            try
            {
                if (plugWindowsFolder == null || plugWindowsFolder.Outputs == null)
                    return;
                List<string> modelIds = SelectedModelIds(plugLAD);
                foreach (Output output in plugWindowsFolder.Outputs)
                {
                    WindowsOutput windowsOutput = output as WindowsOutput;
                    bool forModel = modelIds == null || modelIds.Count == 0
                        ? string.IsNullOrEmpty(output.IdModel) || plugWindowsFolder.Outputs.Count == 1
                        : modelIds.Contains(output.IdModel);
                    output.IsValide = forModel && windowsOutput != null && !string.IsNullOrEmpty(windowsOutput.RootFolder);
                }
                plugWindowsFolder.IsConfigured = modelIds == null || modelIds.Count == 0
                    ? plugWindowsFolder.Outputs.Any(o => o.IsValide)
                    : modelIds.All(id => plugWindowsFolder.Outputs.Any(o => o.IdModel == id && o.IsValide));
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
            }
        }

        #endregion

        #region MFP, network, proxy, portal

        /// <summary>The MFPs configured in OBSConst.MFP_FOLDER (one "&lt;alias&gt;.setting" each), passwords decrypted.</summary>
        public static List<Mfp> LoadListMfp()
        {
            List<Mfp> listMfp = new List<Mfp>();
            try
            {
                if (!Directory.Exists(OBSConst.MFP_FOLDER))
                    return listMfp;
                foreach (FileInfo file in new DirectoryInfo(OBSConst.MFP_FOLDER).GetFiles("*.setting"))
                {
                    try
                    {
                        Mfp mfp = ObjectXMLSerializer<Mfp>.Load(file.FullName);
                        mfp.Password = DecryptString(mfp.Password);
                        mfp.PwdOpenAPI = DecryptString(mfp.PwdOpenAPI);
                        listMfp.Add(mfp);
                    }
                    catch (Exception ex)
                    {
                        LogFileManager.Error(file.FullName, typeof(Utility), ex);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
            }
            return listMfp;
        }

        /// <summary>True when at least one MFP is configured.</summary>
        public static bool ExistsConfiguredMfp()
        {
            try
            {
                return Directory.Exists(OBSConst.MFP_FOLDER) && new DirectoryInfo(OBSConst.MFP_FOLDER).GetFiles("*.setting").Length > 0;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
                return false;
            }
        }

        public static IPHostEntry DnsResolveName(string hostName)
        {
            return Dns.GetHostEntry(hostName);
        }

        /// <summary>
        /// The IPv4 address of the network card chosen in the preferences (NAMECARTE_IP), the
        /// address MFPs send to; this machine's first address when that card is not found.
        /// </summary>
        public static string IpAddress
        {
            get
            {
                try
                {
                    string address = GetCardAddress(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_NAMECARTE_IP));
                    if (!string.IsNullOrEmpty(address))
                        return address;
                }
                catch (Exception ex)
                {
                    LogFileManager.Error("", typeof(Utility), ex);
                }
                return OPI.Utils.getLocalIP();
            }
        }

        private static string GetCardAddress(string cardName)
        {
            if (string.IsNullOrEmpty(cardName))
                return null;
            NetworkInterface card = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(n => n.Name == cardName && n.OperationalStatus == OperationalStatus.Up);
            if (card == null)
                return null;
            UnicastIPAddressInformation address = card.GetIPProperties().UnicastAddresses
                .FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
            return address == null ? null : address.Address.ToString();
        }

        /// <summary>
        /// Checks that the network card chosen for the MFPs is still up. If not, autoSelect (the
        /// simplified editions) picks the first card that is up; otherwise the user is asked to
        /// choose one. True when a card is in use.
        /// </summary>
        public static bool CheckConfiguredIpAdress(bool autoSelect)
        {
            try
            {
                if (!string.IsNullOrEmpty(GetCardAddress(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_NAMECARTE_IP))))
                    return true;
                if (autoSelect)
                {
                    string first = OPI.Utils.GetInterfacesReseaux().FirstOrDefault(n => !string.IsNullOrEmpty(GetCardAddress(n)));
                    if (first != null)
                    {
                        PreferencesManager.SetAttributeValue(OBSConst.PREF_NAMECARTE_IP, first);
                        LogFileManager.Warn("Network card for the MFPs set to " + first, typeof(Utility));
                        return true;
                    }
                }
                LogFileManager.Warn("The network card chosen for the MFPs is not available", typeof(Utility));
                MessageBox.Show(I18n._("uctIpAdresses.msg.SelectIpAdress"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
            }
            return false;
        }

        /// <summary>The proxy set in the preferences (OPI.ProxyManager), or null when none is to be used.</summary>
        public static WebProxy GetProxyConfig()
        {
            try
            {
                bool useProxy;
                if (!bool.TryParse(ProxyManager.PROXY_USE, out useProxy) || !useProxy)
                    return null;
                if (ProxyManager.Proxy == null)
                    ProxyManager.Init();
                return ProxyManager.Proxy;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
                return null;
            }
        }

        /// <summary>Puts the configured proxy on the request (when one is to be used).</summary>
        public static void GetWebRequestProxy(ref HttpWebRequest request)
        {
            try
            {
                if (request == null)
                    return;
                WebProxy proxy = GetProxyConfig();
                if (proxy != null)
                    request.Proxy = proxy;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
            }
        }

        /// <summary>
        /// Checks an FTP server setting before connecting: a host name or address and a port
        /// between 1 and 65535.
        /// </summary>
        public static bool IsValidFtpServer(FTPclient ftpClient)
        {
            try
            {
                if (ftpClient == null || string.IsNullOrEmpty(ftpClient.Hostname))
                    return false;
                string host = ftpClient.Hostname.Trim();
                if (host.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase))
                    host = host.Substring(6);
                else if (host.StartsWith("ftps://", StringComparison.OrdinalIgnoreCase))
                    host = host.Substring(7);
                int slash = host.IndexOf('/');
                if (slash >= 0)
                    host = host.Substring(0, slash);
                if (host.Length == 0 || Uri.CheckHostName(host) == UriHostNameType.Unknown)
                    return false;
                int port;
                string portText = string.IsNullOrEmpty(ftpClient.Port) ? OBSConst.DEFAULT_FTP_PORT : ftpClient.Port;
                return int.TryParse(portText, out port) && port > 0 && port <= 65535;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
                return false;
            }
        }

        /// <summary>
        /// The DMS settings (OBSConst.DMS_SETTING_FILE), password decrypted; empty settings when
        /// the file is missing.
        /// </summary>
        public static SyviRioPortalSetting LoadSyviRioPortalSetting()
        {
            try
            {
                if (File.Exists(OBSConst.DMS_SETTING_FILE))
                {
                    SyviRioPortalSetting setting = ObjectXMLSerializer<SyviRioPortalSetting>.Load(OBSConst.DMS_SETTING_FILE);
                    if (setting != null)
                    {
                        if (IsPwdCrypted(setting.DbPwd))
                            setting.DbPwd = DecryptString(setting.DbPwd);
                        if (IsApiKeyCrypted(setting.DbApiKey))
                            setting.DbApiKey = DecryptString(setting.DbApiKey);
                        return setting;
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(OBSConst.DMS_SETTING_FILE, typeof(Utility), ex);
            }
            return new SyviRioPortalSetting();
        }

        /// <summary>The OCR languages enabled in the preferences ("langueocr", ';' separated).</summary>
        public static List<string> GetOcrListLanguagesFromPreference()
        {
            List<string> languages = new List<string>();
            try
            {
                string value = PreferencesManager.GetValueOfAttribute("langueocr");
                if (string.IsNullOrEmpty(value))
                    return languages;
                foreach (string language in value.Split(';'))
                {
                    string name = language.Trim();
                    if (name.Length > 0 && !languages.Contains(name))
                        languages.Add(name);
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", typeof(Utility), ex);
            }
            return languages;
        }

        #endregion

        #region Helpers

        private static bool IsMonoOnUnix()
        {
            return Type.GetType("Mono.Runtime") != null
                && (Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX);
        }

        /// <summary>On Linux, a path built with '\' (as OBSConst builds them) with '/' instead.</summary>
        private static string LocalPath(string path)
        {
            if (string.IsNullOrEmpty(path) || Path.DirectorySeparatorChar == '\\')
                return path;
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        private static string TrimTo(string text, int length)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            return text.Length <= length ? text : text.Substring(0, length);
        }

        #endregion
    }

    /// <summary>
    /// The encryption helpers of Utility as string extensions ("pwd.IsPwdCrypted()"). They are
    /// kept apart so that "using static DRADEZA.Utility" still gets Utility's plain static
    /// methods for unqualified calls (extension methods are not imported for those).
    /// </summary>
    public static class UtilityStringExtensions
    {
        public static string EncryptString(this string text)
        {
            return Utility.EncryptString(text);
        }

        public static string DecryptString(this string text)
        {
            return Utility.DecryptString(text);
        }

        public static bool IsPwdCrypted(this string pwd)
        {
            return Utility.IsPwdCrypted(pwd);
        }

        public static bool IsApiKeyCrypted(this string apiKey)
        {
            return Utility.IsApiKeyCrypted(apiKey);
        }
    }
}
