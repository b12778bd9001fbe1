/*
 * Runs scheduled database backups and serves licence, file and dongle information to remote
 * callers. Start saves the backup settings in static fields, can delete old backup files, and
 * starts a shared timer. Each tick calls GetBackupAtOnce, which writes a backup into the default
 * folder and copies it into the enabled extra folders. The SendBackupFile overloads return
 * finished backups whole, in 100 MiB chunks or in percent slices, and only from the configured
 * folders. CanIEnter, IAmEnter and IAmWent keep a per-instance table of connected machines and
 * check it against the licensed computer count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Threading;
using System.ServiceModel;
using System.Security.Principal;
using System.Timers;
using System.Management;
using System.Diagnostics;
using System.Globalization;

namespace RenroVel
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets a caller in another application domain or remoting
    /// channel hold a proxy to one instance instead of a copy, so BiosIds and DefaultPath live in
    /// the host process.
    /// </summary>
    public class BackupTimer : MarshalByRefObject
    {
        /// <summary>
        /// The timer is static, so one schedule is shared by every instance. Calling Start again
        /// stops the old timer and replaces it.
        /// </summary>
        public static System.Timers.Timer timer1 = null;
        public static System.Timers.Timer tClientsCount = null;
        private static int TryNum = 0;
        /// <summary>
        /// The backup settings below are static, but DefaultPath is an instance field. Timer ticks
        /// read the DefaultPath of the instance whose Start attached the handler.
        /// </summary>
        private static string BackupPath2 = "";
        private static string BackupPath3 = "";
        private static bool EnablePath2 = false;
        private static bool EnablePath3 = false;
        private static string DatabaseName = "";
        private static string Conn = "";

        public string DefaultPath = "";
        private static Thread DongleThread;
        /// <summary>
        /// Keys are machine ids in upper case and values are host names. The number of keys is the
        /// count of machines currently admitted.
        /// </summary>
        public Dictionary<string, string> BiosIds = new Dictionary<string, string>();
        private static ServiceController tiny = new ServiceController(Words.c2947);
        static public string PrivateKey = "";

        /// <summary>
        /// Loads the full product table, then removes every entry whose Key differs from APPKey,
        /// one at a time. Only products with that key are left.
        /// </summary>
        public static void ReadRenroVelProducts(string APPKey)
        {
            ReadRenroVelProducts();
            while (Util.Products.Any(p => p.Key != APPKey))
                Util.Products.Remove(Util.Products.First(p => p.Key != APPKey));
        }

        /// <summary>
        /// Adds each known product definition to Util.Products. The numeric ids 9 to 12 repeat 1 to
        /// 4 with the seventh argument set to true.
        /// </summary>
        public static void ReadRenroVelProducts()
        {
            Util.Products.Add(new ProductInfo(1, Words.c2959, 1, Words.c2970, Words.c373339369f573be50, Words.c2124, false, 1));
            Util.Products.Add(new ProductInfo(2, Words.c3150, 2, Words.c3557, Words.c2186, Words.c2124, false, 1));
            Util.Products.Add(new ProductInfo(3, Words.c4515, 3, Words.c32bfa1231363b077, Words.c2445, Words.c2124, false, 1));
            Util.Products.Add(new ProductInfo(4, Words.c58e661c724349338, 4, Words.c3414, Words.c2374, Words.c2124, false, 1));
            Util.Products.Add(new ProductInfo(9, Words.c2959, 1, Words.c2970, Words.c3677, Words.c2124, true, 1));
            Util.Products.Add(new ProductInfo(10, Words.c3150, 2, Words.c3557, Words.c3728, Words.c2124, true, 1));
            Util.Products.Add(new ProductInfo(11, Words.c4515, 3, Words.c32bfa1231363b077, Words.c3779, Words.c2124, true, 1));
            Util.Products.Add(new ProductInfo(12, Words.c58e661c724349338, 4, Words.c3414, Words.c3830, Words.c2124, true, 1));
            Util.Products.Add(new ProductInfo(21, Words.c56c2c11f28ccbaf9, 1, Words.c2f8beaa639950fccf, Words.cd281f4fd593ae8c, Words.c2124, false, 1));
            Util.Products.Add(new ProductInfo(22, Words.c178195fde0ed6820, 2, Words.c3f8231c5e1a87ad6, Words.c2232, Words.c2124, false, 1));
            Util.Products.Add(new ProductInfo(23, Words.cbbb77c4ba8d8bceb, 3, Words.c569c5b083fd43cbf, Words.c2547, Words.c2124, false, 1));
            Util.Products.Add(new ProductInfo(24, Words.c37c4e706e6bf2b85, 4, Words.c36c23e50ad0de03f, Words.ca180fce82855f2e7, Words.c2124, false, 1));
            Util.Products.Add(new ProductInfo(5, Words.c20ff3fa3500ed021, 1, Words.c212b0f22eb086519, Words.c2635, Words.c2635, false, 2));
            Util.Products.Add(new ProductInfo(7, Words.c260f4b5fa6d87d22, 1, Words.c26693b354149beff, Words.c284fb09f17eedc72, Words.c28f39cfce9d736b9, false, 3));
            Util.Products.Add(new ProductInfo(13, Words.c260f4b5fa6d87d22, 1, Words.c26693b354149beff, Words.c284fb09f17eedc72, Words.c28f39cfce9d736b9, true, 3));
            Util.Products.Add(new ProductInfo(15, Words.c27e5fee146ec16fb, 1, Words.c279dfbcab9ef93d2, Words.c2909ea100db85cf1, Words.c2909ea100db85cf1, false, 5));
            Util.Products.Add(new ProductInfo(18, Words.c2d9f29f2e1d37091, 4, Words.c2b019bb3b73aa20c, Words.c2f3e473bf0bb5a3b, Words.c2f3e473bf0bb5a3b, false, 4));
            Util.Products.Add(new ProductInfo(20, Words.c2a39327de69ac15b, 2, Words.c33f1ebf323ab8aeb, Words.c2c085ba9d1740f42, Words.c2c085ba9d1740f42, false, 6));
        }

        /// <summary>
        /// Sends one 32-byte echo request with a one-second timeout. Any exception, such as an
        /// unresolvable host, is reported as false instead of being thrown.
        /// </summary>
        private static bool ping(string host)
        {
            Ping pingSender = new Ping();
            byte[] buffer = new byte[32];
            int timeout = 1000; // Timeout: 1 second
            PingOptions options = new PingOptions();

            try
            {
                PingReply reply = pingSender.Send(host, timeout, buffer, options);
                return reply.Status == IPStatus.Success;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// xInterval is in minutes and RemoveInterval is in days. Old-file removal runs once here,
        /// before the timer starts, and not on each tick.
        /// </summary>
        public void Start(string xDatabaseName, double xInterval, string xDefaultPath, string xBackupPath2, string xBackupPath3,
                         bool xEnablePath2, bool xEnablePath3, bool xEnableRemove, double RemoveInterval, string Con)
        {
            if (timer1 != null)
                if (timer1.Enabled == true)
                    timer1.Stop();

            timer1 = new System.Timers.Timer();
            timer1.Elapsed -= new ElapsedEventHandler(OnTimedEvent);
            timer1.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            DefaultPath = xDefaultPath;
            // Converts minutes to milliseconds, so an interval of 30 gives 1,800,000 ms. The timer
            // keeps firing at this interval until it is stopped.
            timer1.Interval = xInterval * 60 * 1000;

            BackupPath2 = xBackupPath2;
            BackupPath3 = xBackupPath3;
            EnablePath2 = xEnablePath2;
            EnablePath3 = xEnablePath3;
            DatabaseName = xDatabaseName;
            Conn = Con;

            if (xEnableRemove)
            {
                DirectoryInfo di = new DirectoryInfo(DefaultPath);
                if (di.Exists)
                    foreach (FileInfo fi in di.GetFiles(Words.c2650b21bd7f4f73a, SearchOption.TopDirectoryOnly))
                    {
                        // A file is deleted once its creation time plus RemoveInterval days is
                        // earlier than now. For example, a file created 10 days ago with
                        // RemoveInterval 7 is 3 days past that limit and is removed.
                        DateTime d = fi.CreationTime;
                        d = d.AddDays(RemoveInterval);
                        if (d.CompareTo(DateTime.Now) < 0)
                        {
                            if (fi.Exists)
                                fi.Delete();
                        }
                    }

                // The extra folders are cleaned only when they are enabled, and only their top
                // level is searched.
                if (EnablePath2)
                {
                    di = new DirectoryInfo(xBackupPath2);
                    if (di.Exists)
                        foreach (FileInfo fi in di.GetFiles(Words.c2650b21bd7f4f73a, SearchOption.TopDirectoryOnly))
                        {
                            DateTime d = fi.CreationTime;
                            d = d.AddDays(RemoveInterval);
                            if (d.CompareTo(DateTime.Now) < 0)
                            {
                                if (fi.Exists)
                                    fi.Delete();
                            }
                        }
                }

                if (EnablePath3)
                {
                    di = new DirectoryInfo(xBackupPath3);
                    if (di.Exists)
                        foreach (FileInfo fi in di.GetFiles(Words.c2650b21bd7f4f73a, SearchOption.TopDirectoryOnly))
                        {
                            DateTime d = fi.CreationTime;
                            d = d.AddDays(RemoveInterval);
                            if (d.CompareTo(DateTime.Now) < 0)
                            {
                                if (fi.Exists)
                                    fi.Delete();
                            }
                        }
                }
            }

            // The timer starts only after cleanup finishes, so a tick cannot run while old files
            // are being deleted.
            timer1.Start();
        }

        /// <summary>
        /// Runs on a thread-pool thread at each interval. The path returned by the backup is
        /// discarded.
        /// </summary>
        private void OnTimedEvent(object o, System.Timers.ElapsedEventArgs e)
        {
            GetBackupAtOnce(DatabaseName, DefaultPath, BackupPath2, BackupPath3, EnablePath2, EnablePath3, Conn);
        }

        public static string GetBackupAtOnce(string xDatabaseName, string xDefaultPath, string xBackupPath2, string xBackupPath3,
                         bool xEnablePath2, bool xEnablePath3, string Con)
        {

            // Failures while creating the optional folders are swallowed, so a bad extra path only
            // skips that copy. Failures while creating the default folder below are not caught and
            // propagate to the caller.
            try
            {
                if (xEnablePath2 && !Directory.Exists(xBackupPath2) && xBackupPath2 != "")
                {
                    DirectoryInfo d2 = Directory.CreateDirectory(xBackupPath2);
                }
                if (xEnablePath3 && !Directory.Exists(xBackupPath3) && xBackupPath3 != "")
                {
                    DirectoryInfo d2 = Directory.CreateDirectory(xBackupPath3);
                }
            }
            catch
            {
            }


            if (!Directory.Exists(xDefaultPath) && xDefaultPath != "")
            {
                DirectoryInfo d = Directory.CreateDirectory(xDefaultPath);
            }

            PersianCalendar pc = new PersianCalendar();

            // Builds the date part from the Persian calendar year, month and day, followed by the
            // clock time. Each backup name therefore differs by the second it was taken.
            string currentPersian = pc.GetYear(DateTime.Now).ToString(Words.YearFormat) + pc.GetMonth(DateTime.Now).ToString(Words.NumberFormat) + pc.GetDayOfMonth(DateTime.Now).ToString(Words.NumberFormat);
            string fileName = xDatabaseName + Words.c3362 + currentPersian + Words.c3362 +
                System.DateTime.Now.Hour.ToString(Words.NumberFormat) + System.DateTime.Now.Minute.ToString(Words.NumberFormat) +
                System.DateTime.Now.Second.ToString(Words.NumberFormat) + Words.c134;

            // The default folder is joined without a separator, so xDefaultPath must already end
            // with one for the file to land inside it. The extra folders get a separator inserted.
            string path1 = Directory.Exists(xDefaultPath) ? xDefaultPath + fileName : "";
            string path2 = xEnablePath2 ? xBackupPath2 + Words.cbd3265a68ff75daf + fileName : "";
            string path3 = xEnablePath3 ? xBackupPath3 + Words.cbd3265a68ff75daf + fileName : "";

            if (path1 == "")
                return "";

            // An empty result from BackupFromDB means the backup failed. Nothing is copied and an
            // empty string is returned.
            if (Util.BackupFromDB(xDatabaseName, path1, Con) == "")
                return "";
            if (path2 != "" && Directory.Exists(xBackupPath2))
                System.IO.File.Copy(path1 + Words.c20b4, path2 + Words.c20b4, true);
            if (path3 != "" && Directory.Exists(xBackupPath3))
                System.IO.File.Copy(path1 + Words.c20b4, path3 + Words.c20b4, true);
            return path1 + Words.c20b4;
        }

        /// <summary>
        /// Works like GetBackupAtOnce, except that the path returned by BackupFromDB is used as the
        /// copy source and as the result.
        /// </summary>
        public string GetBackupAtServer(string xDatabaseName, string xDefaultPath, string xBackupPath2, string xBackupPath3,
                        bool xEnablePath2, bool xEnablePath3, string Con)
        {

            try
            {
                if (xEnablePath2 && !Directory.Exists(xBackupPath2) && xBackupPath2 != "")
                {
                    DirectoryInfo d2 = Directory.CreateDirectory(xBackupPath2);
                }
                if (xEnablePath3 && !Directory.Exists(xBackupPath3) && xBackupPath3 != "")
                {
                    Directory.CreateDirectory(xBackupPath3);
                }
            }
            catch
            {
            }


            if (!Directory.Exists(xDefaultPath) && xDefaultPath != "")
            {
                DirectoryInfo d = Directory.CreateDirectory(xDefaultPath);
            }

            PersianCalendar pc = new PersianCalendar();

            string currentPersian = pc.GetYear(DateTime.Now).ToString(Words.YearFormat) + pc.GetMonth(DateTime.Now).ToString(Words.NumberFormat) + pc.GetDayOfMonth(DateTime.Now).ToString(Words.NumberFormat);
            string fileName = xDatabaseName + Words.c3362 + currentPersian + Words.c3362 +
                System.DateTime.Now.Hour.ToString(Words.NumberFormat) + System.DateTime.Now.Minute.ToString(Words.NumberFormat) +
                System.DateTime.Now.Second.ToString(Words.NumberFormat) + Words.c134;

            string path1 = Directory.Exists(xDefaultPath) ? xDefaultPath + fileName : "";
            string path2 = xEnablePath2 ? xBackupPath2 + Words.cbd3265a68ff75daf + fileName : "";
            string path3 = xEnablePath3 ? xBackupPath3 + Words.cbd3265a68ff75daf + fileName : "";

            if (path1 == "")
                return "";

            path1 = Util.BackupFromDB(xDatabaseName, path1, Con);
            if (path1 == "")
                return path1;

            // These copies do not overwrite, so they throw if a file with the target name already
            // exists.
            if (path2 != "" && Directory.Exists(xBackupPath2))
                System.IO.File.Copy(path1, path2 + Words.c20b4);
            if (path3 != "" && Directory.Exists(xBackupPath3))
                System.IO.File.Copy(path1, path3 + Words.c20b4);
            return path1;
        }

        /// <summary>
        /// Returns the file version of a file in the program group's application folder. If the
        /// file is missing, a fixed fallback string is returned.
        /// </summary>
        public string GetExeVersionOnServer(string FileName, string ProgramGroup)
        {
            string path = GetApplicationPath(ProgramGroup) + Words.cbd3265a68ff75daf + FileName;
            if (File.Exists(path))
                return FileVersionInfo.GetVersionInfo(path).FileVersion;
            else
                return Words.c45ea07b162dcdab;
        }

        /// <summary>
        /// Only stops the shared timer. It stays allocated, and a later Start replaces it.
        /// </summary>
        public void Stop()
        {
            if (timer1 != null && timer1.Enabled == true)
                timer1.Stop();
        }

        public string GetApplicationPath(string ProgramGroup)
        {
            // The program group is passed to Regedit through static state, so it must be set
            // immediately before the lookup that reads it.
            Regedit.ProgramGroup = ProgramGroup;
            return Regedit.GetApplicationPath();
        }

        public string[] GetRegistryDBList(string ProgramGroup)
        {
            return Regedit.GetRegistryDBList(ProgramGroup);
        }

        // Only files that lie directly in a backup folder (DefaultPath, and the second and third when enabled) are sent.
        private bool IsInBackupFolder(string FilePath)
        {
            // Both sides are resolved to full paths, with trailing separators trimmed and case
            // ignored. A relative path or one containing ".." is therefore judged by where it
            // really points.
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath)).TrimEnd('\\', '/');
            return new[] { DefaultPath, EnablePath2 ? BackupPath2 : "", EnablePath3 ? BackupPath3 : "" }.Any(x => !string.IsNullOrEmpty(x)
                && string.Equals(Path.GetFullPath(x).TrimEnd('\\', '/'), dir, StringComparison.OrdinalIgnoreCase));
        }
        /// <summary>
        /// Returns up to 100 MiB (104,857,600 bytes) starting at offset and advances offset for the
        /// next call. When the end is reached, offset is set to -1. For a 250 MiB file, calls
        /// starting at 0 return 100, 100 and 50 MiB, and the third call sets offset to -1.
        /// </summary>
        public byte[] SendBackupFile(string FilePath, ref long offset, out long FileLength)
        {
            if (File.Exists(FilePath) && IsInBackupFolder(FilePath))
            {
                try
                {
                    using (FileStream sourceStream = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
                    {
                        FileLength = sourceStream.Length;
                        byte[] buff = new byte[(int)Math.Min(sourceStream.Length - offset, 100 * 1024 * 1024)];
                        if (offset < sourceStream.Length)
                        {
                            // The stream is freshly opened at position 0, so seeking from Current
                            // here is the same as seeking from the start.
                            sourceStream.Seek(offset, SeekOrigin.Current);
                            sourceStream.Read(buff, 0, (int)Math.Min(sourceStream.Length - offset, 100 * 1024 * 1024));
                        }
                        offset += Math.Min(sourceStream.Length - offset, 100 * 1024 * 1024);
                        if (offset == sourceStream.Length)
                            offset = -1;
                        return buff;
                    }
                }
                catch (FileNotFoundException)
                {
                }
            }

            // A missing file or one outside the backup folders gives an empty array with offset
            // and FileLength both set to 0.
            offset = 0;
            FileLength = 0;
            return new byte[0];
        }
        /// <summary>
        /// Returns the whole file in one array, or null when the file is missing or outside the
        /// backup folders.
        /// </summary>
        public byte[] SendBackupFile(string FilePath)
        {
            if (File.Exists(FilePath) && IsInBackupFolder(FilePath))
                return File.ReadAllBytes(FilePath);
            else
                return null;
        }

        /// <summary>
        /// Percent selects one hundredth of the file, numbered from 1. Slice 100 also takes the
        /// remainder left by integer division. For a 1050-byte file, Percent 1 gives bytes 0 to 9,
        /// and Percent 100 starts at 990 and returns 60 bytes.
        /// </summary>
        public byte[] SendBackupFile(string FilePath, int Percent)
        {
            if (!File.Exists(FilePath) || !IsInBackupFolder(FilePath))
                return null;

            using (FileStream sourceStream = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
            {
                long ml = (sourceStream.Length / 100) * (Percent - 1);
                byte[] buff = new byte[Percent == 100 ? sourceStream.Length - ml : sourceStream.Length / 100];
                sourceStream.Seek(ml, SeekOrigin.Begin);
                sourceStream.Read(buff, 0, buff.Length);

                return buff;
            }
        }

        /// <summary>
        /// Admits a machine when the count of machines already admitted, not counting this machine,
        /// plus one stays within the licence count. With a licence for 3 and 3 entries that include
        /// this id, 2 + 1 &lt;= 3 gives true. A new id gives 4 &lt;= 3, which is false. int.Parse
        /// throws if the licence count is not numeric.
        /// </summary>
        public bool CanIEnter(string BiosId, string xProductKey)
        {
            int licenseCount = int.Parse(CheckSerial.GetComputerCount(xProductKey));
            int currentUserCount = BiosIds.Count;
            if (BiosIds.Keys.Any(p => p == BiosId.ToUpper()))
                currentUserCount--;
            return currentUserCount + 1 <= licenseCount;
        }

        /// <summary>
        /// Records a machine only once, keyed in upper case, and registers it through CheckSerial
        /// with the id as given.
        /// </summary>
        public void IAmEnter(string BiosId, string Hostname, string xProductKey)
        {
            if (!BiosIds.Keys.Any(p => p == BiosId.ToUpper()))
            {
                BiosIds.Add(BiosId.ToUpper(), Hostname);
                CheckSerial.SetComputerIDs(BiosId, Hostname, xProductKey);
            }
        }

        /// <summary>
        /// Removes a machine from the table and unregisters it. Unknown ids are ignored.
        /// </summary>
        public void IAmWent(string BiosId, string hostName, string xProductKey)
        {
            if (BiosIds.Keys.Any(p => p.ToUpper() == BiosId.ToUpper()))
            {
                bool b = BiosIds.Remove(BiosId.ToUpper());
                CheckSerial.RemoveComputerIDs(BiosId, hostName, xProductKey);
            }
        }

        public int GetComputerCount(string xProductKey)
        {
            return int.Parse(CheckSerial.GetComputerCount(xProductKey));
        }

        public int GetCompanyCount(string xProductKey)
        {
            return int.Parse(CheckSerial.GetCompanyCount(xProductKey));
        }

        /// <summary>
        /// Returns the active module list for the product key in upper case.
        /// </summary>
        public string GetACModules(string xProductKey)
        {
            return CheckSerial.GetActiveModules(xProductKey).ToUpper().ToString();
        }

        public string GetComputerSerialOfServer()
        {
            return Activation.GetComputerSerial();
        }

        /// <summary>
        /// Holds whether a dongle and serial are needed, the dongle serial and the edition.
        /// </summary>
        public class Dongle
        {
            public bool NeedDongleAndSerial;
            public string DongleSerial;
            public int DongleEdition;

            public Dongle(bool needDongleAndSerial, string dongleSerial, int dongleEdition)
            {
                NeedDongleAndSerial = needDongleAndSerial;
                DongleSerial = dongleSerial;
                DongleEdition = dongleEdition;
            }
        }

        private static int CheckDongle(ref Dongle d)
        {
            return 0;
        }

        /// <summary>
        /// Reads dongle data for the key and marks it valid when its product key matches
        /// PrivateKey, ignoring case. It returns eight fields joined by one separator in this
        /// order: serial, product info, kind, error code, use flag, activation flag, product key
        /// and validity. Callers must split them in that same order.
        /// </summary>
        public string ReadDongle(string xKey)
        {
            var d = Regedit.GetDongle(xKey);
            d.IsValid = d.ProductKey.ToUpper() == PrivateKey.ToUpper();
            return d.DongleSerial + Words.c76 + d.ProductInfo + Words.c76 + d.DongleKind + Words.c76 + d.ErrorCode + Words.c76 + d.UseDongle.ToString() + Words.c76 + d.IsActivated.ToString() + Words.c76 + d.ProductKey + Words.c76 + d.IsValid.ToString();
        }

        public void StopDongleTimerTemp()
        {
        }

        public void StartDongleTimerTemp()
        {
        }

        public string GetPrivateKey()
        {
            return PrivateKey;
        }


        public bool RestartTinyService()
        {
            return Util.RestartTinyService();
        }

        /// <summary>
        /// Lists files and folders in the program group's application folder that match a fixed
        /// pattern, without searching subfolders.
        /// </summary>
        public string[] GetAllFiles(string ProgramGroup)
        {
            string path = GetApplicationPath(ProgramGroup);
            return Directory.GetFileSystemEntries(path, Words.c31ea8b05dd60a018);
        }

        public string[] GetFiles(string ProgramGroup,string directoryName)
        {
            string path = GetApplicationPath(ProgramGroup);
            // directoryName is appended to the application path as is, so it must supply any
            // separator the joined path needs.
            return Directory.GetFiles(path + directoryName);
        }
    }
}
