/*
 * Reads identifiers of the local Windows machine through WMI queries: a logical disk's volume
 * serial, the first IP-enabled adapter's MAC address, the first processor's ID and the machine
 * name. Each method catches any exception, logs it and returns null. Callers should treat null as
 * a failed lookup, distinct from the empty string some methods return when nothing matched.
 */
using System;
using System.Management;

namespace OPI
{
    public static class MachineInfos
    {
        /// <summary>
        ///Retrieve Volume serial
        /// </summary>
        public static String GetVolumeSerial(string strDriveLetter)
        {
            try
            {
                // An empty or null letter falls back to C. The letter sits between quotes in the
                // WMI object path, so "D" becomes win32_logicaldisk.deviceid="D:".
                if (strDriveLetter == "" || strDriveLetter == null) { strDriveLetter = "C"; }
                ManagementObject disk = new ManagementObject(@"win32_logicaldisk.deviceid=""" + strDriveLetter + @":""");
                disk.Get();
                return disk["VolumeSerialNumber"].ToString();
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(MachineInfos), ex);
                return null;
            }
        }

        /// <summary>
        /// Retrieve address MAC 
        /// </summary>
        public static string GetMACAddress()
        {
            try
            {
                ManagementClass managementClass = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();
                string MAC = String.Empty;
                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    // Only the first adapter whose IPEnabled is true supplies the MAC; later
                    // adapters are skipped but still disposed. If no adapter qualifies, the result
                    // is an empty string, not null.
                    if (MAC == String.Empty)
                    {
                        if ((bool)managementObject["IPEnabled"] == true)
                            MAC = managementObject["MacAddress"].ToString();
                    }
                    managementObject.Dispose();
                }
                // Colons are stripped, so "00:1A:2B:3C:4D:5E" becomes "001A2B3C4D5E".
                MAC = MAC.Replace(":", "");
                return MAC;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(MachineInfos), ex);
                return null;
            }
        }

        /// <summary>
        /// Retrieve CPU Id
        /// </summary>
        public static string GetCPUId()
        {
            try
            {
                string cpuInfo = String.Empty;
                string log = string.Empty;
                ManagementClass managementClass = new ManagementClass("Win32_Processor");
                ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();

                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    // Only the first processor's ProcessorId is kept, so on a machine with several
                    // processors the others are ignored. With no instances the method returns an
                    // empty string.
                    if (cpuInfo == String.Empty)
                    {
                        cpuInfo = managementObject.Properties["ProcessorId"].Value.ToString();
                    }
                }

                return cpuInfo;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(MachineInfos), ex);
                return null;
            }
        }

        /// <summary>
        /// Retrieve machine name
        /// </summary>
        public static string GetMachineName()
        {
            try
            {
                return System.Environment.MachineName;
            }
            catch (Exception ex)
            {
                OPI.LogFileManager.Error("", typeof(MachineInfos), ex);
                return null;
            }
        }

    }
}
