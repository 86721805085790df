/*
 * Static helpers that query Windows directly on every call: the registry under HKEY_LOCAL_MACHINE,
 * the service control manager, the process list, DNS, the network interfaces and a single HTTP
 * request. The methods share no state and can be called in any order. The service and URL checks
 * turn any exception into false. The service checks first log the exception through
 * LogFileManager.Error with the service name, so callers only ever see a yes or a no.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace OPI
{
    /// <summary>
    /// Machine helpers: install folder from the registry, services, instances, network.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// The root folder the installer wrote under HKLM\SOFTWARE\{product} (value "RootFolder"),
        /// or "" when there is none.
        /// </summary>
        public static string GetRootFolderFromRegKey(string product)
        {
            // OpenSubKey gives null when the key is missing, and the next line turns that into an
            // empty result rather than an exception.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\" + product))
            {
                object value = key == null ? null : key.GetValue("RootFolder");
                // Trailing backslashes and slashes are trimmed so callers can append their own
                // separator: a stored "C:\App\" comes back as "C:\App".
                return value == null ? "" : value.ToString().TrimEnd('\\', '/');
            }
        }

        /// <summary>
        /// Only the presence of the key counts and none of its values are read; the path is
        /// relative to HKEY_LOCAL_MACHINE.
        /// </summary>
        public static bool IsInstalledProduct(string registryKey)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(registryKey))
            {
                return key != null;
            }
        }

        public static bool IsServiceInstalled(string serviceName)
        {
            try
            {
                // The comparison ignores case, so "spooler" matches "Spooler"; only the service
                // name is compared, not the display name.
                return ServiceController.GetServices().Any(s => s.ServiceName.Equals(serviceName, StringComparison.OrdinalIgnoreCase));
            }
            catch (Exception ex)
            {
                LogFileManager.Error(serviceName, typeof(Utils), ex);
                return false;
            }
        }

        public static bool CanStartService(string serviceName)
        {
            try
            {
                using (ServiceController service = new ServiceController(serviceName))
                {
                    // A service that is already running is left as it is and counts as success.
                    if (service.Status != ServiceControllerStatus.Running)
                    {
                        service.Start();
                        // WaitForStatus throws when the service is not Running within 30 seconds,
                        // so a slow start lands in the catch block and gives false even though the
                        // start request was sent.
                        service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(serviceName, typeof(Utils), ex);
                return false;
            }
        }

        public static bool CanStopService(string serviceName)
        {
            try
            {
                using (ServiceController service = new ServiceController(serviceName))
                {
                    // The same pattern applies here: a service that is already stopped is success,
                    // and a stop that takes longer than 30 seconds is reported as false.
                    if (service.Status != ServiceControllerStatus.Stopped)
                    {
                        service.Stop();
                        service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error(serviceName, typeof(Utils), ex);
                return false;
            }
        }

        /// <summary>True when another process of that name runs besides this one.</summary>
        public static bool IsMoreThanInstance(string processName)
        {
            // The current process id is excluded so the running instance does not count itself.
            int current = Process.GetCurrentProcess().Id;
            return Process.GetProcesses().Count(p =>
            {
                // Only the process name is upper-cased, so processName must be passed in upper
                // case to ever match. A process that exits while it is being read throws, and the
                // catch counts it as no match.
                try { return p.Id != current && p.ProcessName.ToUpper() == processName; }
                catch { return false; }
            }) > 0;
        }

        public static string getLocalIP()
        {
            // Takes the first IPv4 address the host name resolves to; IPv6 addresses are skipped.
            IPAddress address = Dns.GetHostEntry(Dns.GetHostName()).AddressList.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            return address == null ? IPAddress.Loopback.ToString() : address.ToString();
        }

        /// <summary>Names of the network interfaces that are up.</summary>
        public static List<string> GetInterfacesReseaux()
        {
            // Returns interface names, not addresses, and an empty list when no interface is up.
            return NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up).Select(n => n.Name).ToList();
        }

        public static string DeleteSpecialCaracters(string text)
        {
            // Keeps only ASCII letters, digits, space, underscore and hyphen, and null gives "".
            // For example, "Café #1" becomes "Caf 1".
            return Regex.Replace(text ?? "", @"[^A-Za-z0-9 _-]", "");
        }

        /// <summary>True when the address answers a HEAD request without error.</summary>
        public static bool CheckThisUrl(Uri url)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "HEAD";
                // The timeout is in milliseconds, so 5 seconds.
                request.Timeout = 5000;
                // Error status codes make GetResponse throw a WebException, which the catch turns
                // into false, as it does for a timeout or an unreachable host.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    // Only 200 counts, so any other success code also gives false.
                    return response.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
