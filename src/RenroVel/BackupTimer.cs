/*
 * Runs a remotable backup and licensing server object. Start keeps the database name, folder
 * settings and connection string in static fields, deletes aged .bak files and starts a repeating
 * timer. Each tick calls GetBackupAtOnce, which names a backup after the database and the Persian
 * date and time, gets it made through Util.BackupFromDB and copies the resulting zip to up to two
 * mirror folders. Clients fetch those backups whole, in up to 100 MB chunks or in hundredths, but
 * only from the configured backup folders. Clients register their BIOS ids against the computer
 * count that CheckSerial allows, and can read program paths, versions, files and dongle data.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO;
using System.Linq;
using System.Timers;
using System.ServiceProcess;
using TINYLib;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;


namespace RenroVel
{
    public class BackupTimer : MarshalByRefObject
    {
        /// <summary>
        /// Fills the list and then removes, one per pass, the first product whose Key differs from
        /// APPKey, until only matching products remain. If none match, the list ends up empty.
        /// </summary>
        public static void ReadRenroVelProducts(string APPKey)
        {
            ReadRenroVelProducts();
            while (Util.Products.Any(x => x.Key != APPKey))
                Util.Products.Remove(Util.Products.First(x => x.Key != APPKey));
        }
        /// <summary>
        /// Appends rather than replaces, so each call adds every entry again to whatever
        /// Util.Products already holds.
        /// </summary>
        public static void ReadRenroVelProducts()
        {
            Util.Products.Add(new ProductInfo(1, "Chaharbagh1", 1, "نرم افزار حسابداری چهارباغ نگارش ساده – صندوق مکانیزه", "A1", "AC", false, 1));
            Util.Products.Add(new ProductInfo(2, "Chaharbagh2", 2, "نرم افزار حسابداری چهارباغ نگارش ویژه", "A2", "AC", false, 1));
            Util.Products.Add(new ProductInfo(3, "Chaharbagh3", 3, "نرم افزار حسابداری چهارباغ نگارش پیشرفته", "A3", "AC", false, 1));
            Util.Products.Add(new ProductInfo(4, "Chaharbagh4", 4, "نرم افزار حسابداری چهارباغ نگارش جامع", "A4", "AC", false, 1));

            Util.Products.Add(new ProductInfo(9, "Chaharbagh1", 1, "نرم افزار حسابداری چهارباغ نگارش ساده – صندوق مکانیزه", "A5", "AC", true, 1));
            Util.Products.Add(new ProductInfo(10, "Chaharbagh2", 2, "نرم افزار حسابداری چهارباغ نگارش ویژه", "A6", "AC", true, 1));
            Util.Products.Add(new ProductInfo(11, "Chaharbagh3", 3, "نرم افزار حسابداری چهارباغ نگارش پیشرفته", "A7", "AC", true, 1));
            Util.Products.Add(new ProductInfo(12, "Chaharbagh4", 4, "نرم افزار حسابداری چهارباغ نگارش جامع", "A8", "AC", true, 1));

            Util.Products.Add(new ProductInfo(21, "Chaharbagh21", 1, "نرم افزار حسابداری چهارباغ نگارش اقتصادی", "W1", "AC", false, 1));
            Util.Products.Add(new ProductInfo(22, "Chaharbagh22", 2, "نرم افزار حسابداری چهارباغ نگارش عمومی", "W2", "AC", false, 1));
            Util.Products.Add(new ProductInfo(23, "Chaharbagh23", 3, "نرم افزار حسابداری چهارباغ نگارش  پیشرفته", "W3", "AC", false, 1));
            Util.Products.Add(new ProductInfo(24, "Chaharbagh24", 4, "نرم افزار حسابداری چهارباغ نگارش فروشگاهی حرفه ای", "W4", "AC", false, 1));

            Util.Products.Add(new ProductInfo(5, "Duty", 1, "نرم افزار وجوهات شرعیه", "DU", "DU", false, 2));
            Util.Products.Add(new ProductInfo(7, "Loan", 1, "حسابداری قرض\u200Cالحسنه فامیلی چهارباغ", "LF", "LO", false, 3));


            Util.Products.Add(new ProductInfo(13, "Loan", 1, "حسابداری قرض\u200Cالحسنه فامیلی چهارباغ", "LF", "LO", true, 3));

            Util.Products.Add(new ProductInfo(15, "Peyk", 1, "آژانس", "PY", "PY", false, 5));

            Util.Products.Add(new ProductInfo(18, "AccountingPro", 4, "سامانه یکپارچه مالی-اداری آوید", "AP", "AP", false, 4));
            Util.Products.Add(new ProductInfo(20, "AccountingGold", 2, "نرم\u200Cافزار حسابداری طلا سیمازر", "AG", "AG", false, 6));
        }
        /// <summary>
        /// Sends one ping with a 32-byte zeroed payload and a one-second timeout. Any exception,
        /// such as an unresolvable host, counts as no connection.
        /// </summary>
        private static bool HasConnect(string host)
        {
            System.Net.NetworkInformation.Ping myPing = new System.Net.NetworkInformation.Ping();
            byte[] buffer = new byte[32];
            int timeout = 1000;
            System.Net.NetworkInformation.PingOptions pingOptions = new System.Net.NetworkInformation.PingOptions();
            try
            {
                System.Net.NetworkInformation.PingReply reply = myPing.Send(host, timeout, buffer, pingOptions);
                return reply.Status == System.Net.NetworkInformation.IPStatus.Success;
            }
            catch (Exception) { return false; }
        }
        /// <summary>
        /// These fields are static, so the settings from the latest Start call are shared by every
        /// instance, while DefaultPath is per instance.
        /// </summary>
        public static System.Timers.Timer timer1 = null;
        public static System.Timers.Timer tClientsCount = null;
        private static int thdIsRunning = 0;
        private static Thread thd;
        private static string path2 = "", path3 = "";
        private static bool EnableP2 = false, EnableP3 = false;
        private static string DataBase = "";
        private static string sqlCon = "";


        /// <summary>
        /// Calling Start again stops the previous timer and replaces it with a new one.
        /// </summary>
        public void Start(string xDatabaseName, double xInterval, string xDefaultPath,
            string xBackupPath2, string xBackupPath3,
            bool xEnablePath2, bool xEnablePath3, bool xEnableRemove, double RemoveInterval, string Con)
        {
            if (timer1 != null && timer1.Enabled)
                timer1.Stop();

            timer1 = new System.Timers.Timer();
            timer1.Elapsed -= new ElapsedEventHandler(timer1_Elapsed);
            timer1.Elapsed += new ElapsedEventHandler(timer1_Elapsed);

            DefaultPath = xDefaultPath;
            // The interval is given in minutes, so 30 becomes 1,800,000 ms. The timer repeats, and
            // the first backup runs only after one full interval.
            timer1.Interval = xInterval * 60 * 1000;

            path2 = xBackupPath2;
            path3 = xBackupPath3;
            EnableP2 = xEnablePath2;
            EnableP3 = xEnablePath3;
            DataBase = xDatabaseName;
            sqlCon = Con;


            // Pruning runs once per Start call, not on each tick. A file created 10 days ago with
            // RemoveInterval 7 has an expiry 3 days in the past, so it is deleted.
            if (xEnableRemove)
            {
                DirectoryInfo di = new DirectoryInfo(DefaultPath);
                if (di.Exists)
                    foreach (FileInfo fi in di.GetFiles("*.bak", SearchOption.TopDirectoryOnly))
                    {
                        DateTime dt = fi.CreationTime;
                        dt = dt.AddDays(RemoveInterval);
                        if (dt.CompareTo(DateTime.Now) < 0)
                        {
                            if (fi.Exists)
                                fi.Delete();
                        }
                    }
                // Mirror folders are pruned with the same age rule only when they are enabled.
                if (EnableP2)
                {
                    di = new DirectoryInfo(xBackupPath2);
                    if (di.Exists)
                        foreach (FileInfo fi in di.GetFiles("*.bak", SearchOption.TopDirectoryOnly))
                        {
                            DateTime dt = fi.CreationTime;
                            dt = dt.AddDays(RemoveInterval);
                            if (dt.CompareTo(DateTime.Now) < 0)
                            {
                                if (fi.Exists)
                                    fi.Delete();
                            }
                        }
                }
                if (EnableP3)
                {
                    di = new DirectoryInfo(xBackupPath3);
                    if (di.Exists)
                        foreach (FileInfo fi in di.GetFiles("*.bak", SearchOption.TopDirectoryOnly))
                        {
                            DateTime dt = fi.CreationTime;
                            dt = dt.AddDays(RemoveInterval);
                            if (dt.CompareTo(DateTime.Now) < 0)
                            {
                                if (fi.Exists)
                                    fi.Delete();
                            }
                        }
                }
            }
            timer1.Start();
        }
        /// <summary>
        /// Runs on a timer thread and uses the static settings together with this instance's
        /// DefaultPath.
        /// </summary>
        void timer1_Elapsed(object sender, ElapsedEventArgs e)
        {
            GetBackupAtOnce(DataBase, DefaultPath, path2, path3, EnableP2, EnableP3, sqlCon);
        }
        /// <summary>
        /// Makes a backup and returns the path of its zip, or an empty string when there is no
        /// default folder or BackupFromDB reports failure by returning an empty string.
        /// </summary>
        public static string GetBackupAtOnce(string xDatabaseName, string xDefaultPath,
             string xBackupPath2, string xBackupPath3,
            bool xEnablePath2, bool xEnablePath3, string Con)
        {
            // Failures while creating mirror folders are swallowed, and the existence checks below
            // then skip those copies. Creating the default folder is not guarded, so its failure
            // propagates.
            try
            {
                if (xEnablePath2 && !Directory.Exists(xBackupPath2) && xBackupPath2 != "")
                {
                    Directory.CreateDirectory(xBackupPath2);
                }
                if (xEnablePath3 && !Directory.Exists(xBackupPath3) && xBackupPath3 != "")
                {
                    Directory.CreateDirectory(xBackupPath3);
                }
            }
            catch (Exception) { }
            if (!Directory.Exists(xDefaultPath) && xDefaultPath != "")
                Directory.CreateDirectory(xDefaultPath);

            PersianCalendar p = new PersianCalendar();
            string Pdate = p.GetYear(DateTime.Now).ToString("0000") + p.GetMonth(DateTime.Now).ToString("00") + p.GetDayOfMonth(DateTime.Now).ToString("00");
            // Gives names like "Acc-yyyyMMdd-140509.bak", with the date in the Persian calendar.
            // Two backups in the same second get the same name.
            string fileName = xDatabaseName + "-" + Pdate + "-" + DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00") + DateTime.Now.Second.ToString("00") + ".bak";
            // The default folder is joined with no separator, so it must end with one. Mirror
            // folders get a backslash added.
            string path1 = Directory.Exists(xDefaultPath) ? xDefaultPath + fileName : "";
            string path2 = xEnablePath2 ? xBackupPath2 + "\\" + fileName : "";
            string path3 = xEnablePath3 ? xBackupPath3 + "\\" + fileName : "";
            if (path1 == "")
                return "";
            if (Util.BackupFromDB(xDatabaseName, path1, Con) == "")
                return "";
            // The code expects the zip to sit at the backup path plus ".zip", and copies it over
            // any file of the same name.
            if (path2 != "" && Directory.Exists(xBackupPath2))
                File.Copy(path1+".zip", path2+".zip", true);
            if (path3 != "" && Directory.Exists(xBackupPath3))
                File.Copy(path1 + ".zip", path3 + ".zip", true);

            return path1 + ".zip";
        }
        

        /// <summary>
        /// Unlike GetBackupAtOnce, this uses the path returned by BackupFromDB as both the copy
        /// source and the result. Its copies do not overwrite, so an existing mirror file of the
        /// same name raises an IOException.
        /// </summary>
        public string GetBackupAtServer(string xDatabaseName, string xDefaultPath,
            string xBackupPath2, string xBackupPath3,
           bool xEnablePath2, bool xEnablePath3, string Con)
        {
            try
            {
                if (xEnablePath2 && !Directory.Exists(xBackupPath2) && xBackupPath2 != "")
                {
                    Directory.CreateDirectory(xBackupPath2);
                }
                if (xEnablePath3 && !Directory.Exists(xBackupPath3) && xBackupPath3 != "")
                {
                    Directory.CreateDirectory(xBackupPath3);
                }
            }
            catch (Exception) { }
            if (!Directory.Exists(xDefaultPath) && xDefaultPath != "")
                Directory.CreateDirectory(xDefaultPath);

            PersianCalendar p = new PersianCalendar();
            string Pdate = p.GetYear(DateTime.Now).ToString("0000") + p.GetMonth(DateTime.Now).ToString("00") + p.GetDayOfMonth(DateTime.Now).ToString("00");
            string fileName = xDatabaseName + "-" + Pdate + "-" + DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00") + DateTime.Now.Second.ToString("00") + ".bak";
            string path1 = Directory.Exists(xDefaultPath) ? xDefaultPath + fileName : "";
            string path2 = xEnablePath2 ? xBackupPath2 + "\\" + fileName : "";
            string path3 = xEnablePath3 ? xBackupPath3 + "\\" + fileName : "";
            if (path1=="")
                return "";
            path1=Util.BackupFromDB(xDatabaseName, path1, Con);
            if (path1 == "")
                return "";
            if (path2 != "" && Directory.Exists(xBackupPath2))
                File.Copy(path1, path2 + ".zip");
            if (path3 != "" && Directory.Exists(xBackupPath3))
                File.Copy(path1, path3 + ".zip");
            return path1;
        }



        #region Client&Server

        public string DefaultPath = "";
        /// <summary>
        /// Maps upper-cased BIOS ids of connected clients to their host names. Its count is the
        /// number of seats in use.
        /// </summary>
        public Dictionary<string, string> BiosIds = new Dictionary<string, string>();
        private static ServiceController scDongle = new ServiceController(Rule.DongleService);
        public static string PrivateKey = "";

        public string GetExeVersionOnServer(string FileName, string ProgramGroup)
        {
            string AppPath = GetApplicationPath(ProgramGroup) + "\\" + FileName;
            if (File.Exists(AppPath))
                return System.Diagnostics.FileVersionInfo.GetVersionInfo(AppPath).FileVersion;
            else
                return "0";
        }
        public void Stop()
        {
            if (timer1 != null && timer1.Enabled)
                timer1.Stop();
        }

        /// <summary>
        /// Regedit.GetApplicationPath takes no argument, so the program group is set on the shared
        /// static first and must stay in this order.
        /// </summary>
        public string GetApplicationPath(string ProgramGroup)
        {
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
            // The file's full directory is compared, without trailing separators and
            // case-insensitively, to each folder. With DefaultPath "D:\Bak\", "D:\Bak\x.zip"
            // matches but "D:\Bak\old\x.zip" does not. The mirror folders come from the static
            // settings of the last Start.
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath)).TrimEnd('\\', '/');
            return new[] { DefaultPath, EnableP2 ? path2 : "", EnableP3 ? path3 : "" }.Any(x => !string.IsNullOrEmpty(x)
                && string.Equals(Path.GetFullPath(x).TrimEnd('\\', '/'), dir, StringComparison.OrdinalIgnoreCase));
        }
        /// <summary>
        /// Returns the chunk at offset and advances offset. A 250 MB file returns 100, 100 and then
        /// 50 MB, and after the last chunk offset becomes -1 to signal the end. A missing or
        /// disallowed file gives an empty array with offset and FileLength set to 0.
        /// </summary>
        public byte[] SendBackupFile(string FilePath, ref long offset, out long FileLength)
        {
            if (File.Exists(FilePath) && IsInBackupFolder(FilePath))
            {
                try
                {
                    using (FileStream fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
                    {
                        FileLength = fs.Length;
                        byte[] Buffer = new byte[Math.Min(fs.Length - offset, 100 * 1024 * 1024)];
                        if (offset < fs.Length)
                        {
                            // The stream was just opened at position 0, so seeking from Current
                            // here is the same as seeking from the start.
                            fs.Seek(offset, SeekOrigin.Current);
                            fs.Read(Buffer, 0, (int)Math.Min(fs.Length - offset, 100 * 1024 * 1024));
                        }
                        offset += Math.Min(fs.Length - offset, 100 * 1024 * 1024);
                        if (offset == fs.Length)
                            offset = -1;
                        return Buffer;
                    }
                }
                catch (FileNotFoundException) { }
            }
            offset = 0;
            FileLength = 0;
            return new byte[0];
        }
        /// <summary>
        /// Returns the whole file in one array, or null when it is missing or outside the backup
        /// folders.
        /// </summary>
        public byte[] SendBackupFile(string FilePath)
        {
            if (File.Exists(FilePath) && IsInBackupFolder(FilePath))
                return File.ReadAllBytes(FilePath);
            else
                return null;
        }
        public byte[] SendBackupFile(string FilePath, int Percent) // 1 <= Percent <= 100; slice 100 takes the rest
        {
            if (!File.Exists(FilePath) || !IsInBackupFolder(FilePath))
                return null;
            using (FileStream fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
            {
                // Each slice is Length/100 bytes using integer division, and slice 100 also
                // carries the remainder. A 1050-byte file gives slice 1 as bytes 0 to 9 and slice
                // 100 as bytes 990 to 1049, which is 60 bytes. Files under 100 bytes come back
                // whole in slice 100, and every other slice is empty.
                long startPos = fs.Length / 100 * (Percent - 1);
                byte[] ByteBuffer = new byte[Percent == 100 ? fs.Length - startPos : fs.Length / 100];
                fs.Seek(startPos, SeekOrigin.Begin);
                fs.Read(ByteBuffer, 0, ByteBuffer.Length);
                return ByteBuffer;
            }
        }

        /// <summary>
        /// A machine that is already registered is not counted twice. With 3 seats and 2
        /// registered, a new id gives 2+1&lt;=3, so it is allowed. int.Parse throws if CheckSerial
        /// returns a value that is not a number.
        /// </summary>
        public bool CanIEnter(string BiosId, string xProductKey)
        {
            int AllowClients = int.Parse(CheckSerial.GetComputerCount(xProductKey));
            int CurrentClients = BiosIds.Count;
            if (BiosIds.Keys.Any(x => x == BiosId.ToUpper()))
                CurrentClients--;
            return CurrentClients + 1 <= AllowClients;
        }
        /// <summary>
        /// Does not check the seat limit itself, so the limit holds only if CanIEnter is called
        /// first. Duplicate ids are ignored. The dictionary key is upper-cased, but CheckSerial
        /// receives the id as given.
        /// </summary>
        public void IAmEnter(string BiosId, string Hostname, string xProductKey)
        {
            if (!BiosIds.Keys.Any(x => x == BiosId.ToUpper()))
            {
                BiosIds.Add(BiosId.ToUpper(), Hostname);
                CheckSerial.SetComputerIDs(BiosId, Hostname, xProductKey);
            }
        }

        /// <summary>
        /// Removes the client by its upper-cased id, the same form IAmEnter stores.
        /// </summary>
        public void IAmWent(string BiosId, string hostName, string xProductKey)
        {
            if (BiosIds.Keys.Any(x => x.ToUpper() == BiosId.ToUpper()))
            {
                BiosIds.Remove(BiosId.ToUpper());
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

        public string GetACModules(string xProductKey)
        {
            return CheckSerial.GetActiveModules(xProductKey).ToUpper().ToString();
        }
        public string GetComputerSerialOfServer()
        {
            return Activation.GetComputerSerial();
        }


        #region Dongle
        /// <summary>
        /// Simple holder for three dongle values. Inside BackupTimer this nested name hides the
        /// namespace-level Dongle, which is why ReadDongle writes RenroVel.Dongle.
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

        private static int ReadDongleInServiceWithTinyService(ref Dongle d)
        {
            return 0;
        }
        /// <summary>
        /// Marks the dongle valid when its PK equals PrivateKey, ignoring case. It returns eight
        /// '$'-separated fields: serial, PI, kind, error code, use flag, activation, PK and
        /// validity. Readers depend on this order, and a '$' inside a field would shift every later
        /// field.
        /// </summary>
        public string ReadDongle(string xKey)
        {
            RenroVel.Dongle d = Regedit.GetDongle(xKey);
            d.IsValid = d.PK.ToUpper() == PrivateKey.ToUpper();
            return d.DongleSerial + "$" +  d.PI + "$" + d.DongleKind + "$" + d.ErrorCode + "$" + d.UseDongle +
                    "$" + d.IsActivated + "$" + d.PK + "$" + d.IsValid;
        }
        public void StopDongleTimerTemp()
        {
        }
        public void StartDongleTimerTemp()
        {
        }
        #endregion

        public string GetPrivateKey()
        {            return PrivateKey;        }

        public bool RestartTinyService()
        {
            return Util.RestartTinyService();
        }

        /// <summary>
        /// Searches only the top level of the program folder and returns full paths, which can
        /// include directories whose names fit a pattern. Distinct keeps a name that matches
        /// several patterns only once.
        /// </summary>
        public string[] GetAllFiles(string ProgramGroup)
        {
            string AppPath = GetApplicationPath(ProgramGroup);
            return "*.dll;*.exe;*.ico;*.mdb;*.sdf;*.exe.config;*.xml;*.png;*.jpg".Split(';')
                .SelectMany(pattern => System.IO.Directory.GetFileSystemEntries(AppPath, pattern)).Distinct().ToArray();
        }
        public string[] GetFiles(string ProgramGroup, string directoryName)
        {
            string AppPath = GetApplicationPath(ProgramGroup);
            // The folder name is appended with no separator, so directoryName must bring its own
            // leading one.
            return System.IO.Directory.GetFiles(AppPath + directoryName);
        }
        #endregion
    }
}
