/*
 * Reads machine details on Windows. The MAC address comes from parsing ipconfig output run through
 * ExecuteInCmd, and local IP addresses come from DNS lookups of the host name. Disk model,
 * processor id, system type, OS name, memory size and board serial come from WMI. Shared folder
 * paths come from the registry, and printer names from the installed printer list. Each WMI getter
 * walks every instance of one class; most keep the last value read, the board serial keeps the
 * first, and any exception returns "unknown". The methods keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Net;
using System.Web;
using Microsoft.Win32;

namespace CommUtils
{
    public class SysHelper
    {
        /// <summary>
        /// 通过ipconfig获取MAC地址
        /// </summary>
        /// <returns></returns>
        public string GetMacByIpConfig()
        {
            // Physical Address values are collected in output order; later lines may clear this
            // list or return from it early.
            List<string> macAddresses = new List<string>();

            // chcp 437 runs first so that ipconfig prints the English labels the StartsWith checks
            // below compare against.
            string output = ExecuteInCmd("chcp 437&&ipconfig/all");
            // Splitting on both CR and LF and dropping empty entries gives one trimmed string per
            // output line.
            foreach (string line in output.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()))
            {
                if (!string.IsNullOrEmpty(line))
                {
                    if (line.StartsWith("Physical Address"))
                    {
                        // The value is taken from index 36 onward, which relies on ipconfig's
                        // fixed-width, dot-padded label column.
                        macAddresses.Add(line.Substring(36));
                    }
                    else if (line.StartsWith("DNS Servers") && line.Length > 36 && line.Substring(36).Contains("::"))
                    {
                        // If there are any ipv6 DNS servers then DNS servers is a new network adapter and we should start over from scratch. (To support systems with issues around ipv6 DNS servers)
                        macAddresses.Clear();
                    }
                    else if (macAddresses.Count > 0 && line.StartsWith("NetBIOS") && line.Contains("Enabled"))
                    {
                        // If we are running in a system that has netbios running you will get a different output from ipconfig /all
                        // In this case we will return the last found mac address
                        return macAddresses.Last();
                    }
                }
            }

            // If no enabled NetBIOS line follows a MAC, the first collected address is returned,
            // or null when none was found.
            return macAddresses.FirstOrDefault();
        }
        /// <summary>
        /// 执行dos命令，返回输出内容
        /// </summary>
        /// <param name="cmdline"></param>
        /// <returns></returns>
        public static string ExecuteInCmd(string cmdline)
        {
            using (var process = new Process())
            {
                // The command is written to cmd's standard input rather than passed as an
                // argument. The appended "&exit" makes cmd quit afterwards, which lets ReadToEnd
                // reach the end of the output.
                process.StartInfo.FileName = "cmd.exe";
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.CreateNoWindow = true;
                process.Start();
                process.StandardInput.AutoFlush = true;
                process.StandardInput.WriteLine(cmdline + "&exit");
                // Because cmd runs interactively on redirected input, the returned text also holds
                // its banner and prompt lines, so callers pick out the lines they need by prefix.
                string output = process.StandardOutput.ReadToEnd();

                process.WaitForExit();
                process.Close();

                return output;
            }
        }

        /// <summary>
        /// 获取Ipv4客户端地址
        /// </summary>
        /// <returns></returns>
        [Obsolete]
        public string GetClientLocalIPv4Address()
        {
            string result = string.Empty;
            try
            {
                // Only the first address in the host entry is returned. An empty list or a failed
                // lookup lands in the catch and gives "unknown".
                IPHostEntry ipHostEntry = Dns.Resolve(Dns.GetHostName());
                IPAddress IpAddr = ipHostEntry.AddressList[0];
                result = IpAddr.ToString();
                return result;
            }
            catch
            {
                return "unknown";
            }

        }
        /// <summary>
        /// 获取客户端地址列表集合
        /// </summary>
        /// <returns></returns>
        [Obsolete]
        public List<string> GetClientLocalIPv4AddressList()
        {
            List<string> ipList = new List<string>();
            try
            {
                IPHostEntry ipHostEntry = Dns.Resolve(Dns.GetHostName());
                foreach (IPAddress IpAddr in ipHostEntry.AddressList)
                {
                    // Duplicates are skipped by comparing string forms, and first-seen order is
                    // kept.
                    if (ipList.Contains(IpAddr.ToString()) == false)
                    {
                        ipList.Add(IpAddr.ToString());
                    }
                }
            }
            catch (Exception exc)
            {
                // Failures reach the caller here, unlike the single-address method, which returns
                // "unknown".
                throw exc;
            }
            return ipList;
        }
        /// <summary>
        /// 获取硬盘ID
        /// </summary>
        /// <returns></returns>
        public string GetDiskID()
        {
            try
            {
                string result = string.Empty;
                ManagementClass mngClass = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection mngCollection = mngClass.GetInstances();
                // Win32_DiskDrive has one instance per disk, and result is overwritten on each
                // pass. With several disks the last model enumerated is returned, with none the
                // result is an empty string, and a null Model makes ToString throw, which returns
                // "unknown".
                foreach (ManagementObject mng in mngCollection)
                {
                    result = mng.Properties["Model"].Value.ToString();
                }
                mngCollection.Dispose();
                mngClass.Dispose();

                return result;
            }
            catch
            {
                return "unknown";
            }

        }
        /// <summary>
        /// 获取CPUID
        /// </summary>
        /// <returns></returns>
        public string GetCpuID()
        {
            try
            {
                string result = string.Empty;
                ManagementClass mngClass = new ManagementClass("Win32_Processor");
                ManagementObjectCollection mngCollection = mngClass.GetInstances();
                foreach (ManagementObject mng in mngCollection)
                {
                    // The same last-instance rule applies, so with several processors only the
                    // last ProcessorId enumerated is kept.
                    result = mng.Properties["ProcessorId"].Value.ToString();
                }
                mngCollection.Dispose();
                mngClass.Dispose();

                return result;
            }
            catch
            {
                return "unknown";
            }

        }
        /// <summary>
        /// 获取系统类型
        /// </summary>
        /// <returns></returns>
        public string GetSystemType()
        {
            try
            {
                string result = string.Empty;
                ManagementClass mngClass = new ManagementClass("Win32_ComputerSystem");
                ManagementObjectCollection mngCollection = mngClass.GetInstances();
                foreach (ManagementObject mng in mngCollection)
                {
                    // The indexer reads the property value, a string such as "x64-based PC".
                    result = mng["SystemType"].ToString();
                }
                mngCollection.Dispose();
                mngClass.Dispose();

                return result;
            }
            catch
            {
                return "unknown";
            }

        }
        /// <summary>
        /// 获取系统名称
        /// </summary>
        /// <returns></returns>
        public string GetSystemName()
        {
            try
            {
                string result = string.Empty;
                // The returned value comes from the Caption query below whenever that query yields
                // a row; the PartComponent value read here is kept only if it yields none.
                ManagementObjectSearcher mos = new ManagementObjectSearcher("root\\CIMV2", "SELECT PartComponent FROM Win32_SystemOperatingSystem");
                foreach (ManagementObject mo in mos.Get())
                {
                    result = mo["PartComponent"].ToString();
                }
                mos.Dispose();

                mos = new ManagementObjectSearcher("root\\CIMV2", "SELECT Caption FROM Win32_OperatingSystem");

                foreach (ManagementObject mo in mos.Get())
                {
                    result = mo["Caption"].ToString();
                }
                mos.Dispose();
                return result;
            }
            catch
            {
                return "unknown";
            }

        }

        /// <summary>
        /// 获取物理内存大小
        /// </summary>
        /// <returns></returns>
        public string GetTotalPhysicalMemory()
        {
            try
            {
                string result = string.Empty;
                ManagementClass mngClass = new ManagementClass("Win32_ComputerSystem");
                ManagementObjectCollection mngCollection = mngClass.GetInstances();
                foreach (ManagementObject mng in mngCollection)
                {
                    // TotalPhysicalMemory is a byte count returned as a decimal string, e.g.
                    // "17179869184" for 16 GiB.
                    result = mng["TotalPhysicalMemory"].ToString();
                }
                mngCollection.Dispose();
                mngClass.Dispose();

                return result;
            }
            catch
            {
                return "unknown";
            }

        }
        /// <summary>
        /// 获取主板ID
        /// </summary>
        /// <returns></returns>
        public string GetMotherBoardID()
        {
            try
            {
                ManagementClass mngClass = new ManagementClass("Win32_BaseBoard");
                ManagementObjectCollection mngCollection = mngClass.GetInstances();
                String strID = null;
                foreach (ManagementObject mng in mngCollection)
                {
                    strID = mng.Properties["SerialNumber"].Value.ToString();
                    // Only the first board is read; strID stays null and is returned as null when
                    // there is no instance.
                    break;
                }
                mngCollection.Dispose();
                mngClass.Dispose();

                return strID;
            }
            catch
            {
                return "unknown";
            }

        }



        /// <summary>
        /// 获取所有用户的桌面文件夹路径
        /// </summary>
        /// <returns></returns>
        public string GetAllUsersDesktopFolderPath()
        {

            // Registry key names are case-insensitive, so this lowercase path opens the Shell
            // Folders key under HKLM. Nothing here catches errors, so a missing key or value makes
            // this line throw.
            RegistryKey root = OpenRegistryPath(Registry.LocalMachine, "/software/microsoft/windows/currentversion/explorer/shell folders");
            string str = root.GetValue("Common Desktop").ToString();
            root.Close();
            return str;
        }
        private static RegistryKey OpenRegistryPath(RegistryKey root, string s)
        {
            // The leading "/" is dropped and a trailing "/" is added so that every segment,
            // including the last, ends in a separator. Each pass opens one segment read-only and
            // removes it; "/a/b" becomes "a/b/", opens a, then b, and stops when the string is
            // empty. If a segment is missing, OpenSubKey returns null and the next pass throws.
            // Each key opened on the way is closed once the next one is open.
            RegistryKey start = root;
            s = s.Remove(0, 1) + "/";
            while (s.IndexOf("/") != -1)
            {
                RegistryKey parent = root;
                root = root.OpenSubKey(s.Substring(0, s.IndexOf("/")));
                if (parent != start) parent.Close();
                s = s.Remove(0, s.IndexOf("/") + 1);
            }
            return root;
        }
        /// <summary>
        /// 取所有用户的启动文件夹路径
        /// </summary>
        /// <returns></returns>
        public string GetAllUsersStartupFolderPath()
        {
            RegistryKey root = OpenRegistryPath(Registry.LocalMachine, "/software/microsoft/windows/currentversion/explorer/shell folders");
            // "Common Startup" holds the all-users startup folder path. It is read the same way as
            // the desktop path and fails the same way if absent.
            string str = root.GetValue("Common Startup").ToString();
            root.Close();
            return str;
        }

        /// <summary>
        /// 获取Ipv6客户端地址
        /// </summary>
        /// <returns></returns>
        public string GetClientLocalIPv6Address()
        {
            string result = string.Empty;
            try
            {
                IPHostEntry ipHostEntry = Dns.GetHostEntry(Dns.GetHostName());
                // The first IPv6 address of the host entry is returned; none, or a failure,
                // returns "unknown".
                IPAddress IpAddr = ipHostEntry.AddressList.First(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6);
                result = IpAddr.ToString();
                return result;
            }
            catch
            {
                return "unknown";
            }

        }
        /// <summary>
        /// 获取打印机队列集合
        /// </summary>
        /// <returns></returns>
        public List<string> GetLocalPrinters()
        {
            List<string> listPrinters = new List<string>();
            // These are the printer names installed on this machine. The Contains check keeps each
            // name once in enumeration order, and the list is empty when no printer exists.
            foreach (string fPrinterName in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                if (listPrinters.Contains(fPrinterName) == false)
                {
                    listPrinters.Add(fPrinterName);
                }
            }
            return listPrinters;
        }

    }
}
