/*
 * Holds shared state and helpers. The product list, server address and one BackupTimer are static
 * fields that every caller shares. The helpers find this host's first IPv4 address, back a
 * database up and zip the result, pick the dongle or machine serial, and restart the dongle
 * service. Failures are caught and give a default, "" or false, instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceProcess;

namespace RenroVel
{
    public class Util
    {
        public static List<ProductInfo> Products = new List<ProductInfo>();
        public static string ServerIP = "";
        public static BackupTimer NetService = new BackupTimer();
        public static string VisitorCode
        {
            get { return Activation.GetVisitorCode(); }
        }

        public static string GetLocalIP(string DefaultIP)
        {
            try
            {
                // IPv6 addresses are skipped; when DNS fails or the host has no IPv4 address,
                // DefaultIP is returned.
                IPAddress ip = Dns.GetHostEntry(Dns.GetHostName()).AddressList
                    .FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetwork);
                if (ip != null)
                    return ip.ToString();
            }
            catch (Exception) { }
            return DefaultIP;
        }

        /// <summary>
        /// Backs the database up to path, then zips the .bak to path + ".zip" and returns that path;
        /// "" when the backup fails.
        /// </summary>
        public static string BackupFromDB(string DataBase, string path, string Con)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(Con))
                using (SqlCommand cmd = new SqlCommand("BACKUP DATABASE @db TO DISK = @path WITH INIT", cn))
                {
                    // A timeout of 0 means no limit, since a large backup can run past the default
                    // of 30 seconds.
                    cmd.CommandTimeout = 0;
                    // The database name and path go in as parameters, which BACKUP DATABASE
                    // accepts as variables. WITH INIT overwrites an earlier backup in the same
                    // file.
                    cmd.Parameters.AddWithValue("@db", DataBase);
                    cmd.Parameters.AddWithValue("@path", path);
                    cn.Open();
                    cmd.ExecuteNonQuery();
                }
                // Create mode fails when path + ".zip" already exists; the catch then returns ""
                // even though the .bak was written.
                using (ZipArchive zip = ZipFile.Open(path + ".zip", ZipArchiveMode.Create))
                    zip.CreateEntryFromFile(path, Path.GetFileName(path));
                return path + ".zip";
            }
            catch (Exception err)
            {
                DataAccess.Activation.WriteSystemLog(err);
                return "";
            }
        }

        public static string GetComputerOrDongleSerial(Dongle d)
        {
            // A dongle in use gives the dongle's serial; otherwise this machine's 8-character
            // serial is used.
            return d.UseDongle ? d.DongleSerial : Activation.GetComputerSerial();
        }

        public static bool RestartTinyService()
        {
            try
            {
                ServiceController s = new ServiceController(Rule.DongleService);
                s.Stop();
                // Each wait allows 5 seconds. A missing service, missing rights or a wait that
                // runs out throws, and the catch turns that into false.
                s.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(5));
                s.Start();
                s.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(5));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
