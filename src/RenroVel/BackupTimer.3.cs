/*
 * Runs a scheduled SQL Server backup and serves the results to remote callers; the class derives
 * from MarshalByRefObject so one instance can be called across an application-domain or remoting
 * boundary. Start saves the backup settings, mostly into static fields, optionally purges old
 * files and starts a timer whose ticks call GetBackupAtOnce to write a Persian-dated .bak file and
 * copy it to the optional second and third folders. The SendBackupFile overloads then hand out
 * files from those same folders, whole or in slices, so Start must have run on the instance first.
 * The class also counts client machines per product key against the limit reported by CheckSerial,
 * reports dongle and licence data, and fills the Util.Products catalogue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Timers;

namespace RenroVel
{
    /// <summary>
    /// Most settings are static and so shared by every instance, while DefaultPath and BiosIds
    /// belong to one instance.
    /// </summary>
    public class BackupTimer : MarshalByRefObject
    {
        private static Thread thd;
        public string DefaultPath = "";

        public BackupTimer()
        {
        }

        /// <summary>
        /// Shared by all instances, so a Start call on any instance stops and replaces the timer
        /// another instance started.
        /// </summary>
        public static System.Timers.Timer timer1 = null;
        public static System.Timers.Timer tClientsCount = null;
        private static int thdIsRunning = 0;
        private static string path2 = "";
        private static string path3 = "";
        private static bool EnableP2 = false;
        private static bool EnableP3 = false;
        private static string DataBase = "";
        private static string sqlCon = "";

        private static ServiceController scDongle = new ServiceController("TinyService");
        /// <summary>
        /// Keys are upper-cased BIOS ids and values are host names; this is the in-memory seat list
        /// that CanIEnter counts.
        /// </summary>
        public Dictionary<string, string> BiosIds = new Dictionary<string, string>();
        /// <summary>
        /// Compared case-insensitively with a dongle's PK in ReadDongle and handed out as is by
        /// GetPrivateKey.
        /// </summary>
        public static string PrivateKey = "";

        /// <summary>
        /// Loads the full catalogue and then removes, one per pass, the first entry whose Key
        /// differs from APPKey, until only matching entries remain or the collection is empty.
        /// </summary>
        public static void ReadRenroVelProducts(string APPKey)
        {
            ReadRenroVelProducts();

            while (Util.Products.Any(x => x.Key != APPKey))
                Util.Products.Remove(Util.Products.First(x => x.Key != APPKey));
        }


        /// <summary>
        /// Appends entries without clearing Util.Products first, so each call adds the whole set
        /// again. Ids 1–4, 9–12 and 21–24 describe the same four date controls and differ only in
        /// id and in the boolean flag, which is true for 9–12.
        /// </summary>
        public static void ReadRenroVelProducts()
        {
            //NamayeshgahLib                                                                              
            Util.Products.Add(new ProductInfo(1,
                "TDateView", 1,
                "DateView", @"SOFTWARE\RenroVel\DateView",
                "کتابخانه نمایش تاریخ شمسی", false, 1));

            Util.Products.Add(new ProductInfo(2,
                "TDateEdit", 2,
                "DateEdit", @"SOFTWARE\RenroVel\DateEdit",
                "کتابخانه دریافت تاریخ شمسی", false, 1));

            Util.Products.Add(new ProductInfo(3,
                "TDateLookUpEdit", 3,
                "DateLookUpEdit", @"SOFTWARE\RenroVel\DateLookUpEdit",
                "کتابخانه دریافت تاریخ شمسی از جدول شمسی", false, 1));

            Util.Products.Add(new ProductInfo(4,
                "TDateLabel", 4,
                "DateLabel", @"SOFTWARE\RenroVel\DateLabel",
                "کتابخانه نمایش تاریخ و ساعت شمسی", false, 1));

            Util.Products.Add(new ProductInfo(9,
                "TDateView", 1,
                "DateView", @"SOFTWARE\RenroVel\DateView",
                "کتابخانه نمایش تاریخ شمسی", true, 1));

            Util.Products.Add(new ProductInfo(10,
                "TDateEdit", 2,
                "DateEdit", @"SOFTWARE\RenroVel\DateEdit",
                "کتابخانه دریافت تاریخ شمسی", true, 1));

            Util.Products.Add(new ProductInfo(11,
                "TDateLookUpEdit", 3,
                "DateLookUpEdit", @"SOFTWARE\RenroVel\DateLookUpEdit",
                "کتابخانه دریافت تاریخ شمسی از جدول شمسی", true, 1));

            Util.Products.Add(new ProductInfo(12,
                "TDateLabel", 4,
                "DateLabel", @"SOFTWARE\RenroVel\DateLabel",
                "کتابخانه نمایش تاریخ و ساعت شمسی", true, 1));

            Util.Products.Add(new ProductInfo(21,
                "TDateView", 1,
                "DateView", @"SOFTWARE\RenroVel\DateView",
                "کتابخانه نمایش تاریخ شمسی", false, 1));

            Util.Products.Add(new ProductInfo(22,
                "TDateEdit", 2,
                "DateEdit", @"SOFTWARE\RenroVel\DateEdit",
                "کتابخانه دریافت تاریخ شمسی", false, 1));

            Util.Products.Add(new ProductInfo(23,
                "TDateLookUpEdit", 3,
                "DateLookUpEdit", @"SOFTWARE\RenroVel\DateLookUpEdit",
                "کتابخانه دریافت تاریخ شمسی از جدول شمسی", false, 1));

            Util.Products.Add(new ProductInfo(24,
                "TDateLabel", 4,
                "DateLabel", @"SOFTWARE\RenroVel\DateLabel",
                "کتابخانه نمایش تاریخ و ساعت شمسی", false, 1));

            //DatePicker
            Util.Products.Add(new ProductInfo(5, "Teltevel.Shamsi.DatePicker", 1, "DatePicker", @"SOFTWARE\RenroVel\DatePicker", "پک تقویمی mirolin", false, 2));

            //TeltevelNamayeshgah
            Util.Products.Add(new ProductInfo(7, "DevExpress.XtraBars", 1, "TeltevelNamayeshgah", @"SOFTWARE\RenroVel\TeltevelNamayeshgah", "پک نمایشگاهی mirolin", false, 3));
            Util.Products.Add(new ProductInfo(13, "DevExpress.XtraBars", 1, "TeltevelNamayeshgah", @"SOFTWARE\RenroVel\TeltevelNamayeshgah", "پک نمایشگاهی mirolin", true, 3));

            //ExtendedCalender
            Util.Products.Add(new ProductInfo(15, "SHChKpack", 1, "ExtendedCalender", @"SOFTWARE\RenroVel\ExtendedCalender", "کتابخانه تقویم فارسا پلاس", false, 5));
            //ParsaSuite
            Util.Products.Add(new ProductInfo(18, "DevExpress.XtraBars", 4, "ParsaSuite", @"SOFTWARE\RenroVel\ParsaSuite", "پک پارسا سوئیت mirolin", false, 4));
            Util.Products.Add(new ProductInfo(20, "DevExpress.XtraBars", 2, "TeltevelPak", @"SOFTWARE\RenroVel\TeltevelPak", "پک mirolin", false, 6));
        }

        /// <summary>
        /// Sends one ICMP echo with a 32-byte zeroed payload and a 1000 ms timeout; any exception,
        /// such as an unresolvable host, is reported as false, like a failed reply.
        /// </summary>
        private static bool HasConnect(string host)
        {
            System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping();
            byte[] data = new byte[32];
            int timeout = 1000;
            System.Net.NetworkInformation.PingOptions options = new System.Net.NetworkInformation.PingOptions();
            try
            {
                System.Net.NetworkInformation.PingReply reply = pingSender.Send(host, timeout, data, options);
                return reply.Status == System.Net.NetworkInformation.IPStatus.Success;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// شروع به زمانبندی جهت ایجاد گزارش پشتیبان تهیه می نماید
        /// </summary>
        public void Start(string xDatabaseName, double xInterval, string xDefaultPath, string xBackupPath2, string xBackupPath3, bool xEnablePath2, bool xEnablePath3, bool xEnableRemove, double RemoveInterval, string Con)
        {
            //این قسمت کار زمانبده را شروع می نماید
            if (timer1 != null && timer1.Enabled)
                //اگر در حال اجرا باشد کار زمانبر را متوقف می نماید
                timer1.Stop();

            // A new timer is built on every call; the old one is only stopped, never disposed.
            timer1 = new System.Timers.Timer();

            //رویداد مرتبط با بیداد شدن زمانبر را مشخص می نماید
            timer1.Elapsed -= new ElapsedEventHandler(timer1_Elapsed);
            // The handler is bound to this instance, so each tick uses this instance's DefaultPath
            // together with whatever static paths and flags the most recent Start wrote.
            timer1.Elapsed += new ElapsedEventHandler(timer1_Elapsed);

            // DefaultPath is later joined to the file name without a separator, so it must end
            // with one. The interval is given in minutes, so 30 becomes 1,800,000 ms.
            this.DefaultPath = xDefaultPath;
            //تعداد دقایق زمانبندی را مشخص می نماید
            timer1.Interval = xInterval * 60000;

            //مسیر فایل پشتیبان دوم را مشخص می کند
            path2 = xBackupPath2;
            //مسیر فایل پشتیبان سوم را مشخص می کند
            path3 = xBackupPath3;
            //اگر محل ذخیره سازی فایل پشتیبان دوم فعال باشد
            EnableP2 = xEnablePath2;
            //اگر مسیر محل ذخیره سازی فایل پشتیبان سوم فعال باشد
            EnableP3 = xEnablePath3;

            //نام دیتابیس
            DataBase = xDatabaseName;
            // Passed unchanged to Util.BackupFromDB on every tick.
            sqlCon = Con;

            // The purge runs once per Start, not on every tick. It looks only at files directly in
            // each folder, of any extension. An exception from Delete leaves Start before
            // timer1.Start, so the timer is then not running.
            if (xEnableRemove)
            {
                //============================================مسیر پشتیبان پیش فرض
                DirectoryInfo di = new DirectoryInfo(this.DefaultPath);
                DateTime MyCreationTimeX;
                //در صورتی که کد زیر فعال باشد فایل هایی که تاریخ تشکیلشان بیشتر از تعداد روزهای مشخص شده باشد حذف خواهند شد
                if (di.Exists)
                    foreach (FileInfo f in di.GetFiles("*.*", SearchOption.TopDirectoryOnly))
                    {
                        // A file expires once creation time plus RemoveInterval days lies before
                        // now. With RemoveInterval 7, a file created ten days ago is deleted and
                        // one created five days ago is kept.
                        MyCreationTimeX = f.CreationTime;
                        MyCreationTimeX = MyCreationTimeX.AddDays(RemoveInterval);
                        if (MyCreationTimeX.CompareTo(DateTime.Now) < 0)
                        {
                            // Exists is checked again right before deleting, because the list was
                            // read earlier.
                            if (f.Exists) f.Delete();
                        }
                    }
                // The second and third folders are purged only when enabled, by the same rule as
                // the default folder.
                if (EnableP2)
                {
                    di = new DirectoryInfo(xBackupPath2);
                    if (di.Exists)
                        foreach (FileInfo f in di.GetFiles("*.*", SearchOption.TopDirectoryOnly))
                        {
                            MyCreationTimeX = f.CreationTime;
                            MyCreationTimeX = MyCreationTimeX.AddDays(RemoveInterval);
                            if (MyCreationTimeX.CompareTo(DateTime.Now) < 0)
                            {
                                if (f.Exists) f.Delete();
                            }
                        }
                }

                if (EnableP3)
                {
                    di = new DirectoryInfo(xBackupPath3);
                    if (di.Exists)
                        foreach (FileInfo f in di.GetFiles("*.*", SearchOption.TopDirectoryOnly))
                        {
                            MyCreationTimeX = f.CreationTime;
                            MyCreationTimeX = MyCreationTimeX.AddDays(RemoveInterval);
                            if (MyCreationTimeX.CompareTo(DateTime.Now) < 0)
                            {
                                if (f.Exists) f.Delete();
                            }
                        }
                }
            }
            //کار زمانبر را شروع می نماید
            timer1.Start();
        }

        /// <summary>
        /// The returned path is discarded, so an empty result, meaning no backup was made, leaves
        /// no trace here.
        /// </summary>
        private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            //این قسمت در زمان بیدأر شدن زمانبر اجرا خواهد شد
            //ساخت تصویری موقت از دیتابیس به همراه نام و فرمت مشخص شده
            string X = GetBackupAtOnce(DataBase, DefaultPath, path2, path3, EnableP2, EnableP3, sqlCon);
        }

        /// <summary>
        /// Creates missing folders, backs up into the default folder and copies the file to the
        /// enabled extra folders, overwriting files of the same name. Returns the default-folder
        /// path, or "" when that folder does not exist or the backup reports failure. Creation
        /// errors for the extra folders are ignored, but an error creating the default folder
        /// propagates.
        /// </summary>
        public static string GetBackupAtOnce(string xDatabaseName, string xDefaultPath, string xBackupPath2, string xBackupPath3, bool xEnablePath2, bool xEnablePath3, string Con)
        {
            try
            {
                if (xEnablePath2 && !System.IO.Directory.Exists(xBackupPath2) && xBackupPath2 != "") Directory.CreateDirectory(xBackupPath2);
                if (xEnablePath3 && !System.IO.Directory.Exists(xBackupPath3) && xBackupPath3 != "") Directory.CreateDirectory(xBackupPath3);
            }
            catch
            {
            }

            if (!System.IO.Directory.Exists(xDefaultPath) && xDefaultPath != "") System.IO.Directory.CreateDirectory(xDefaultPath);

            System.Globalization.PersianCalendar pc = new System.Globalization.PersianCalendar();
            // Persian year, then month and day zero-padded to two digits each, so month 7 becomes
            // "07" and the stamp always has eight digits for a four-digit year.
            string MyDateTime = pc.GetYear(DateTime.Now) + pc.GetMonth(DateTime.Now).ToString("0#") + pc.GetDayOfMonth(DateTime.Now).ToString("0#");

            // Yields name_yyyymmdd_HHmmss.bak; two backups in the same second get the same name.
            string MyFileName = xDatabaseName + "_" + MyDateTime + "_" + DateTime.Now.Hour.ToString("0#") + DateTime.Now.Minute.ToString("0#") + DateTime.Now.Second.ToString("0#") + ".bak";

            // The default path gets no separator added, unlike the extra paths, which get a
            // backslash. An empty or still-missing default folder yields "" and no backup.
            string MyDestFile1 = System.IO.Directory.Exists(xDefaultPath) ? xDefaultPath + MyFileName : "";
            string MyDestFile2 = xEnablePath2 ? xBackupPath2 + @"\" + MyFileName : "";
            string MyDestFile3 = xEnablePath3 ? xBackupPath3 + @"\" + MyFileName : "";

            if (MyDestFile1 != "")
            {
                // An empty return from BackupFromDB is treated as failure, and no copies are made.
                if (Util.BackupFromDB(xDatabaseName, MyDestFile1, Con) == "") return "";

                // Copies are taken from the file just written to the default folder, and only into
                // folders that exist now.
                if (MyDestFile2 != "")
                    if (System.IO.Directory.Exists(xBackupPath2))
                        System.IO.File.Copy(MyDestFile1 + "", MyDestFile2 + "", true);

                if (MyDestFile3 != "")
                    if (System.IO.Directory.Exists(xBackupPath3))
                        System.IO.File.Copy(MyDestFile1 + "", MyDestFile3 + "", true);

                return MyDestFile1 + "";
            }

            return "";

        }
        /// <summary>
        /// Same steps as GetBackupAtOnce, except that the path returned by BackupFromDB is used
        /// both as the copy source and as the result. Copies are made without overwrite, so an
        /// existing target of the same name makes File.Copy throw.
        /// </summary>
        public string GetBackupAtServer(string xDatabaseName, string xDefaultPath, string xBackupPath2, string xBackupPath3, bool xEnablePath2, bool xEnablePath3, string Con)
        {
            try
            {
                if (xEnablePath2 && !System.IO.Directory.Exists(xBackupPath2) && xBackupPath2 != "") System.IO.Directory.CreateDirectory(xBackupPath2);
                if (xEnablePath3 && !System.IO.Directory.Exists(xBackupPath3) && xBackupPath3 != "") System.IO.Directory.CreateDirectory(xBackupPath3);
            }
            catch
            {
            }

            if (!System.IO.Directory.Exists(xDefaultPath) && xDefaultPath != "") System.IO.Directory.CreateDirectory(xDefaultPath);
            System.Globalization.PersianCalendar pc = new System.Globalization.PersianCalendar();
            string MyDateTime = pc.GetYear(DateTime.Now) + pc.GetMonth(DateTime.Now).ToString("0#") + pc.GetDayOfMonth(DateTime.Now).ToString("0#");

            string MyFileName = xDatabaseName + "_" + MyDateTime + "_" + DateTime.Now.Hour.ToString("0#") + DateTime.Now.Minute.ToString("0#") + DateTime.Now.Second.ToString("0#") + ".bak";

            string MyDestFile1 = System.IO.Directory.Exists(xDefaultPath) ? xDefaultPath + MyFileName : "";
            string MyDestFile2 = xEnablePath2 ? xBackupPath2 + @"\" + MyFileName : "";
            string MyDestFile3 = xEnablePath3 ? xBackupPath3 + @"\" + MyFileName : "";

            // No usable default folder means no backup and an empty result.
            if (MyDestFile1 == "") return "";
            else
            {
                MyDestFile1 = Util.BackupFromDB(xDatabaseName, MyDestFile1, Con);

                // An empty result from BackupFromDB ends the call before any copy.
                if (MyDestFile1 == "") return MyDestFile1;
                else
                {
                    if (MyDestFile2 != "")
                        if (System.IO.Directory.Exists(xBackupPath2))
                            System.IO.File.Copy(MyDestFile1, MyDestFile2 + "");

                    if (MyDestFile3 != "")
                        if (System.IO.Directory.Exists(xBackupPath3))
                            System.IO.File.Copy(MyDestFile1, MyDestFile3 + "");

                    return MyDestFile1;
                }
            }
        }

        /// <summary>
        /// Reads the file-version resource of an executable in the program group's install folder,
        /// or returns "" when the file is absent.
        /// </summary>
        public string GetExeVersionOnServer(string FileName, string ProgramGroup)
        {
            string MyPath = GetApplicationPath(ProgramGroup) + @"\" + FileName;
            if (File.Exists(MyPath)) return System.Diagnostics.FileVersionInfo.GetVersionInfo(MyPath).FileVersion;
            else return "";
        }

        //برای متوقف نمودن کار زمانبر
        public void Stop()
        {
            // Only pauses the timer; the stored settings stay, and Start must be called to resume.
            if (timer1 != null && timer1.Enabled)
                timer1.Stop();
        }

        /// <summary>
        /// آدرس مسیر نصب نرم افزار را در اختیار فرخوان قرار می دهد
        /// </summary>
        /// <returns>مسیر نصبی نرم افزار را در قالب یک رشته متنی باز می گرداند</returns>
        //آدرس فایل نصب برنامه سرویس را به صورت از راه دور تعیین می نماید
        public string GetApplicationPath(string ProgramGroup)
        {
            // The group reaches Regedit through a static property, so it has to be set immediately
            // before the lookup.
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
            // Both sides are made absolute and stripped of trailing separators before a
            // case-insensitive comparison. With DefaultPath "D:\Bak\", the file "D:\Bak\a.bak"
            // matches but "D:\Bak\old\a.bak" does not. Relative paths resolve against the
            // process's current directory.
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath)).TrimEnd('\\', '/');
            return new[] { this.DefaultPath, EnableP2 ? path2 : "", EnableP3 ? path3 : "" }.Any(x => !string.IsNullOrEmpty(x)
                && string.Equals(Path.GetFullPath(x).TrimEnd('\\', '/'), dir, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Chunked download: the caller starts with offset 0 and passes back the updated offset
        /// until it becomes -1. Each call returns at most 100 MB (104,857,600 bytes). A 250 MB file
        /// gives chunks of 100, 100 and 50 MB, with offset ending at -1. A missing or disallowed
        /// file gives an empty array, with offset and FileLength set to 0.
        /// </summary>
        public byte[] SendBackupFile(string FilePath, ref long offset, out long FileLength)
        {
            if (System.IO.File.Exists(FilePath) && IsInBackupFolder(FilePath))
            {
                try
                {
                    using (System.IO.FileStream fileStream = new System.IO.FileStream(FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        FileLength = fileStream.Length;
                        // The buffer holds only the bytes left after offset, capped at 100 MB.
                        byte[] buffer = new byte[(int)Math.Min((fileStream.Length - offset), 100 * 1024 * 1024)];
                        if (offset < fileStream.Length)
                        {
                            // The stream was just opened at position 0, so seeking from Current
                            // lands on the absolute offset.
                            fileStream.Seek(offset, System.IO.SeekOrigin.Current);
                            fileStream.Read(buffer, 0, (int)Math.Min(fileStream.Length - offset, 100 * 1024 * 1024));
                        }
                        // Advances by the same amount that was read. Reaching the end, which an
                        // empty file does on its first call, sets the end marker -1.
                        offset += Math.Min(fileStream.Length - offset, 100 * 1024 * 1024);
                        if (offset == fileStream.Length)
                            offset = -1;

                        return buffer;
                    }
                }
                catch (FileNotFoundException)
                {
                }
            }
            offset = 0;
            FileLength = 0;
            return new byte[0];
        }

        /// <summary>
        /// Returns null, not an empty array, when the file is missing or outside the backup
        /// folders.
        /// </summary>
        public byte[] SendBackupFile(string FilePath)
        {
            if (File.Exists(FilePath) && IsInBackupFolder(FilePath))
            {
                return File.ReadAllBytes(FilePath);
            }
            return null;
        }

        /// <summary>
        /// Percent runs from 1 to 100. Each slice is Length/100 bytes starting at (Percent-1)
        /// slices, and slice 100 takes the remainder. For 1,050 bytes, slices are 10 bytes, so
        /// Percent 1 reads bytes 0–9 and Percent 100 reads 60 bytes from 990. Files under 100 bytes
        /// return everything at Percent 100 and nothing before.
        /// </summary>
        public byte[] SendBackupFile(string FilePath, int Percent)
        {
            if (!File.Exists(FilePath) || !IsInBackupFolder(FilePath)) return null;

            using (System.IO.FileStream fileStream = new System.IO.FileStream(FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                long pos = (fileStream.Length / 100) * (Percent - 1);
                byte[] buffer = new byte[Percent == 100 ? fileStream.Length - pos : fileStream.Length / 100];
                fileStream.Seek(pos, System.IO.SeekOrigin.Begin);
                fileStream.Read(buffer, 0, buffer.Length);
                return buffer;
            }
        }


        /// <summary>
        /// Seat check against the limit from CheckSerial; int.Parse throws if that value is not a
        /// number. A machine already in BiosIds is not counted twice. With a limit of 3 and three
        /// machines registered, a new machine gets 3+1 &gt; 3 and is refused, while a registered
        /// one gets 2+1 and is allowed.
        /// </summary>
        public bool CanIEnter(string BiosId, string xProductKey)
        {
            int _ComputerCount = int.Parse(CheckSerial.GetComputerCount(xProductKey));
            int _CurrentCount = BiosIds.Count;

            if (BiosIds.Keys.Any(x => x == BiosId.ToUpper()))
                _CurrentCount--;

            if (_CurrentCount + 1 > _ComputerCount)
                return false;
            else
                return true;
        }
        /// <summary>
        /// Registers under the upper-cased id but passes the id as received to CheckSerial. The
        /// limit is checked only in CanIEnter, not here.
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
        /// CheckSerial is told only when the machine was actually registered, so repeated or
        /// unknown leaves change nothing.
        /// </summary>
        public void IAmWent(string BiosId, string hostName, string xProductKey)
        {
            if (BiosIds.Keys.Any(x => x.ToUpper() == BiosId.ToUpper()))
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

        public string GetACModules(string xProductKey)
        {
            // The module list is upper-cased before it is returned.
            return CheckSerial.GetActiveModules(xProductKey).ToUpper().ToString();
        }

        public string GetComputerSerialOfServer()
        {
            return Activation.GetComputerSerial();
        }

        private static int ReadDongleInServiceWithTinyService(ref Dongle d)
        {
            return 0;
        }

        /// <summary>
        /// Returns, joined by "|", the serial, PI, kind, error code, use flag, activation flag, PK
        /// and validity; booleans appear as "True" or "False". RenroVel.Dongle is written out in
        /// full because inside this class the bare name Dongle means the nested class below.
        /// </summary>
        public string ReadDongle(string xKey)
        {
            RenroVel.Dongle Dt = Regedit.GetDongle(xKey);
            // The dongle counts as valid when its PK equals PrivateKey, ignoring case.
            Dt.IsValid = Dt.PK.ToUpper() == PrivateKey.ToUpper();
            return Dt.DongleSerial + "|" +
                   Dt.PI + "|" +
                   Dt.DongleKind + "|" +
                   Dt.ErrorCode + "|" +
                   Dt.UseDongle + "|" +
                   Dt.IsActivated + "|" +
                   Dt.PK + "|" +
                   Dt.IsValid;
        }

        public void StopDongleTimerTemp()
        {
        }

        public void StartDongleTimerTemp()
        {
        }

        public string GetPrivateKey() //گرفتن کلید خصوصی از سرور برای امنیت بیشتر
        {
            return PrivateKey;
        }

        public bool RestartTinyService()
        {
            return Util.RestartTinyService();
        }

        /// <summary>
        /// Lists entries in the install folder whose names match *.exe, at top level only.
        /// </summary>
        public string[] GetAllFiles(string ProgramGroup)
        {
            string path = GetApplicationPath(ProgramGroup);
            return Directory.GetFileSystemEntries(path, "*.exe");
        }
        /// <summary>
        /// directoryName is appended directly to the install path, so it must carry its own leading
        /// separator unless that path already ends with one.
        /// </summary>
        public string[] GetFiles(string ProgramGroup, string directoryName)
        {
            string path = GetApplicationPath(ProgramGroup);
            return Directory.GetFiles(path + directoryName);
        }

        /// <summary>
        /// Holds a dongle requirement, serial and edition; the edition defaults to -1 and the other
        /// fields to false and "", though the only constructor sets all three.
        /// </summary>
        public class Dongle
        {
            public bool NeedDongleAndSerial = false;
            public string DongleSerial = "";
            public int DongleEdition = -1;

            public Dongle(bool needDongleAndSerial, string dongleSerial, int dongleEdition)
            {
                NeedDongleAndSerial = needDongleAndSerial;
                DongleSerial = dongleSerial;
                DongleEdition = dongleEdition;
            }
        }
    }
}
