/*
 * Collects identifying details of the local machine: the MAC address of the preferred network
 * adapter, the OS caption and the machine name. The two WMI lookups catch every exception, return
 * an empty string and put the exception text in the out parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;

namespace Evnevo.DSAM.Mgrs
{
    public class PCInfoMgr
    {
        /// <summary>
        /// MACアドレス取得処理
        /// </summary>
        /// <param name="strRet">エラーが発生した場合のエラー内容を格納</param>
        /// <returns>MACアドレス(取得に失敗した場合は空文字)</returns>
        public static string GetPriorityMACAddress(out string strRet)
        {
            // -1 marks that no candidate has been chosen yet.
            long metric = -1;
            string mac = string.Empty;
            strRet = string.Empty;

            try
            {
                // MACアドレスとIPプロトコル優先度をチェック
                Dictionary<string, long> macList = new Dictionary<string, long>();
                // WMI lists IP-enabled adapters. Their MAC text loses its colons so it matches
                // PhysicalAddress.ToString, which prints twelve hex digits without separators. A
                // later adapter with the same MAC overwrites an earlier one.
                foreach (var objMO in new ManagementObjectSearcher("Select IPConnectionMetric, MacAddress from Win32_NetworkAdapterConfiguration where IPEnabled=TRUE").Get())
                {
                    macList[objMO["MacAddress"].ToString().Replace(":", "")] = long.Parse(objMO["IPConnectionMetric"].ToString());
                }

                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.OperationalStatus == OperationalStatus.Up
                        && nic.NetworkInterfaceType != NetworkInterfaceType.Tunnel
                        && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    {
                        string nicMac = nic.GetPhysicalAddress().ToString();
                        long nicMetric;
                        // A MAC missing from the WMI list leaves nicMetric at 0, so it is skipped
                        // like a zero metric.
                        macList.TryGetValue(nicMac, out nicMetric);
                        if (nicMetric > 0)
                        {
                            // The lowest metric wins, and on a tie the first interface found is
                            // kept.
                            if (metric == -1 || nicMetric < metric)
                            {
                                metric = nicMetric;
                                // Each insert shifts later positions by one, so dashes at 2, 5, 8,
                                // 11 and 14 split the twelve digits into six dash-separated pairs.
                                mac = nicMac.Insert(2, "-").Insert(5, "-").Insert(8, "-").Insert(11, "-").Insert(14, "-");
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                strRet = e.ToString();
                mac = string.Empty;
            }

            return mac;
        }

        /// <summary>
        /// Os情報を取得
        /// </summary>
        public static string GetOSInfo(out string strRet)
        {
            string sRet = string.Empty;
            strRet = string.Empty;
            try
            {
                var mgmtClass = new ManagementObjectSearcher(
                    "SELECT Caption FROM Win32_OperatingSystem");
                // With no result, FirstOrDefault yields null and ToString throws. The catch turns
                // that into an empty return with the error text.
                sRet = mgmtClass.Get().OfType<ManagementObject>().Select(
                    x => x.GetPropertyValue("Caption")).FirstOrDefault().ToString();
            }
            catch (Exception e)
            {
                strRet = e.ToString();
            }
            return sRet;
        }

        /// <summary>
        /// Pc名を取得
        /// </summary>
        public static string GetPCName()
        {
            return System.Environment.MachineName;
        }
    }
}
