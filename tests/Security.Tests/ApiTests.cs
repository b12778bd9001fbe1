/*
 * xUnit tests of the public calls of BackupTimer and of the registry store, run on temporary
 * folders and registry keys set up by the Env base class. NoServer is passed wherever a connection
 * string is needed, so each database backup fails. The tests cover reading a key's products,
 * removing old .bak files, making backup folders, serving backup files whole, in percent slices
 * and in 100 MB pieces, counting seats by BIOS id, reading a program group's values, and reading
 * the stored dongle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using RenroVel;
using Xunit;

namespace Security.Tests
{
    /// <summary>The public calls that the other programs make.</summary>
    public class ApiTests : Env
    {
        /// <summary>
        /// Both the creation time and the write time are set 10 days back, so the file counts as
        /// old whichever time the cleanup checks.
        /// </summary>
        static string OldBak(string folder, string name)
        {
            string f = Path.Combine(folder, name);
            File.WriteAllText(f, "bak");
            File.SetCreationTime(f, DateTime.Now.AddDays(-10));
            File.SetLastWriteTime(f, DateTime.Now.AddDays(-10));
            return f;
        }

        [Fact]
        public void ReadRenroVelProducts_KeepsOnlyThatKeysProducts()
        {
            // Util.Products is a static list, so it holds only the products from this last read.
            BackupTimer.ReadRenroVelProducts("LO");
            Assert.Equal(new[] { 7, 13 }, Util.Products.Select(p => p.xInt));
            Assert.All(Util.Products, p => Assert.Equal("Loan", p.EngName));
        }

        [Fact]
        public void Start_RemovesOldBakFilesInTheEnabledFoldersAndStop_StopsTheTimer()
        {
            string d1 = NewFolder(), d2 = NewFolder(), d3 = NewFolder();
            string old1 = OldBak(d1, "a.bak"), old2 = OldBak(d2, "b.bak"), old3 = OldBak(d3, "c.bak"), other = OldBak(d1, "a.txt");
            string fresh = Path.Combine(d1, "new.bak");
            File.WriteAllText(fresh, "bak");
            BackupTimer b = new BackupTimer();
            // d1 ends with a slash and d2 does not, so both forms of folder path are exercised.
            b.Start("Acc", 60, d1 + "/", d2, d3, true, false, true, 5, NoServer);
            try
            {
                Assert.True(BackupTimer.timer1.Enabled);
                // Only old .bak files are deleted: a.txt of the same age and the fresh new.bak
                // remain, and so does old3 in d3.
                Assert.False(File.Exists(old1));
                Assert.False(File.Exists(old2));
                Assert.True(File.Exists(old3));
                Assert.True(File.Exists(other));
                Assert.True(File.Exists(fresh));
            }
            finally { b.Stop(); }
            // timer1 is static, so Stop on any instance stops the timer that every BackupTimer
            // shares.
            Assert.False(BackupTimer.timer1.Enabled);

            // On a first run the folders are not there yet: the timer starts all the same.
            b.Start("Acc", 60, Path.Combine(d1, "new") + "/", Path.Combine(d1, "new2"), d3, true, false, true, 5, NoServer);
            Assert.True(BackupTimer.timer1.Enabled);
            b.Stop();
        }

        [Fact]
        public void GetBackupAtOnceAndAtServer_MakeTheFoldersAndReturnEmptyWhenTheBackupFails()
        {
            string d1 = Path.Combine(NewFolder(), "default") + "/", d2 = Path.Combine(NewFolder(), "second");
            // The backup fails on NoServer and "" comes back, but both folders are made before
            // that, and nothing is copied into d2.
            Assert.Equal("", BackupTimer.GetBackupAtOnce("Acc", d1, d2, "", true, false, NoServer));
            Assert.True(Directory.Exists(d1));
            Assert.True(Directory.Exists(d2));
            Assert.Empty(Directory.GetFiles(d2));
            Assert.Equal("", new BackupTimer().GetBackupAtServer("Acc", d1, d2, "", true, false, NoServer));
            Assert.Empty(Directory.GetFiles(d2));
        }

        [Fact]
        public void SendBackupFile_WholeFileAndPercentSlicesFromTheBackupFoldersOnly()
        {
            string d1 = NewFolder(), d2 = NewFolder(), f = Path.Combine(d1, "x.zip"), other = Path.Combine(NewFolder(), "x.zip");
            // 1050 bytes whose values are i mod 256, so a wrong slice offset shows up as different
            // bytes.
            byte[] data = Enumerable.Range(0, 1050).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(f, data);
            File.WriteAllBytes(Path.Combine(d2, "x.zip"), data);
            File.WriteAllBytes(other, data);
            BackupTimer b = new BackupTimer();
            // Start records d1 and d2 as the backup folders; only files inside them are served.
            b.Start("Acc", 60, d1 + "/", d2, "", true, false, false, 5, NoServer);
            b.Stop();
            Assert.Equal(data, b.SendBackupFile(f));
            Assert.Equal(data, b.SendBackupFile(Path.Combine(d2, "x.zip")));
            // 1050 bytes over 100 slices is 10 bytes each by integer division, so slice 3 starts
            // at (3 - 1) * 10 = 20.
            Assert.Equal(data.Skip(20).Take(10), b.SendBackupFile(f, 3));
            // The slices put back together give the whole file, so slice 100 holds the rest: 1050
            // - 990 = 60 bytes.
            Assert.Equal(data, Enumerable.Range(1, 100).SelectMany(p => b.SendBackupFile(f, p)));
            Assert.Null(b.SendBackupFile(f + ".missing"));
            Assert.Null(b.SendBackupFile(f + ".missing", 3));
            // other has the same name and content but sits outside the backup folders, so it gives
            // null.
            Assert.Null(b.SendBackupFile(other));
            Assert.Null(b.SendBackupFile(other, 3));
        }

        [Fact]
        public void SendBackupFile_InPiecesOf100MBThenOffsetMinusOne()
        {
            string f = Path.Combine(NewFolder(), "big.zip");
            // 100 * 1024 * 1024 = 104857600 bytes in each piece.
            const int piece = 100 * 1024 * 1024;
            using (FileStream fs = new FileStream(f, FileMode.Create))
            {
                // SetLength fills the file with zeros; only the last ten bytes, 1 to 10, follow
                // the first piece.
                fs.SetLength(piece + 10);
                fs.Seek(piece, SeekOrigin.Begin);
                fs.Write(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, 0, 10);
            }
            // Setting DefaultPath directly lets this folder be served without calling Start.
            BackupTimer b = new BackupTimer { DefaultPath = Path.GetDirectoryName(f) };
            long offset = 0, length;
            // The first call returns one full piece, moves offset to the end of it and sets length
            // to the file's size.
            Assert.Equal(piece, b.SendBackupFile(f, ref offset, out length).Length);
            Assert.Equal(piece, offset);
            Assert.Equal(piece + 10, length);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, b.SendBackupFile(f, ref offset, out length));
            // Once the last piece has been read, offset becomes -1 to mark the end.
            Assert.Equal(-1, offset);

            offset = 5;
            // A missing file gives an empty array, with offset and length set to 0.
            Assert.Empty(b.SendBackupFile(f + ".missing", ref offset, out length));
            Assert.Equal(0, offset);
            Assert.Equal(0, length);
            offset = 0;
            // A new BackupTimer has no DefaultPath set, so the same file gives an empty array.
            Assert.Empty(new BackupTimer().SendBackupFile(f, ref offset, out length));
        }

        [Fact]
        public void Seats_CanIEnterCountsKnownAndUnknownBiosIds()
        {
            // Two seats are allowed for key AC.
            CheckSerial.SetComputerCount("2", "AC");
            BackupTimer b = new BackupTimer();
            Assert.True(b.CanIEnter("bios1", "AC"));
            b.IAmEnter("bios1", "host1", "AC");
            b.IAmEnter("bios2", "host2", "AC");
            Assert.False(b.CanIEnter("bios3", "AC"));
            // BIOS ids are compared without regard to case, so BIOS1 matches the bios1 already
            // entered.
            Assert.True(b.CanIEnter("BIOS1", "AC"));
            // Each entry is stored under CpuIDs, named by host, with the BIOS id as its value.
            Assert.Equal("bios2", Registry.LocalMachine.OpenSubKey(@"software\TeltevelActivation\AC\CpuIDs").GetValue("host2"));

            // Leaving frees the seat, so bios3 may now enter, and removes the host's value.
            b.IAmWent("bios2", "host2", "AC");
            Assert.True(b.CanIEnter("bios3", "AC"));
            Assert.Null(Registry.LocalMachine.OpenSubKey(@"software\TeltevelActivation\AC\CpuIDs").GetValue("host2"));
            // GetComputerCount gives the number of seats allowed, not the number of computers
            // entered.
            Assert.Equal(2, b.GetComputerCount("AC"));
        }

        [Fact]
        public void Seats_CompanyCountAndModulesComeFromTheStore()
        {
            BackupTimer b = new BackupTimer();
            // With no count stored, the computer count is 1.
            Assert.Equal(1, b.GetComputerCount("AC"));
            CheckSerial.SetCompanyCount("3", "AC");
            CheckSerial.SetActiveModules("ab;cd", "AC");
            Assert.Equal(3, b.GetCompanyCount("AC"));
            // The modules come back in upper case.
            Assert.Equal("AB;CD", b.GetACModules("AC"));
        }

        [Fact]
        public void ProgramGroup_PathDatabasesVersionAndFiles()
        {
            string app = NewFolder();
            Directory.CreateDirectory(Path.Combine(app, "Reports"));
            File.WriteAllText(Path.Combine(app, "Reports", "r1.xml"), "");
            File.WriteAllText(Path.Combine(app, "a.dll"), "");
            File.WriteAllText(Path.Combine(app, "b.txt"), "");
            string exe = typeof(BackupTimer).Assembly.Location;
            // The test assembly is copied as Security.exe so there is a file with a version to
            // read.
            File.Copy(exe, Path.Combine(app, "Security.exe"));
            RegistryKey k = Registry.LocalMachine.CreateSubKey(@"software\RenroVel\Acc");
            k.SetValue("Path", app);
            k.SetValue("DBList", new[] { "Acc1400", "Acc1401" });

            BackupTimer b = new BackupTimer();
            Assert.Equal(app, b.GetApplicationPath("Acc"));
            Assert.Equal(new[] { "Acc1400", "Acc1401" }, b.GetRegistryDBList("Acc"));
            Assert.Empty(b.GetRegistryDBList("Other"));
            Assert.Equal(System.Diagnostics.FileVersionInfo.GetVersionInfo(exe).FileVersion, b.GetExeVersionOnServer("Security.exe", "Acc"));
            // A file that is not in the program's folder gives "0".
            Assert.Equal("0", b.GetExeVersionOnServer("missing.exe", "Acc"));
            // Only Security.exe and a.dll are expected: b.txt and the file in Reports are left
            // out. Sorting ordinally makes the comparison independent of the order files are
            // returned.
            Assert.Equal(new[] { "Security.exe", "a.dll" }, b.GetAllFiles("Acc").Select(Path.GetFileName).OrderBy(x => x, StringComparer.Ordinal));
            // The subfolder is named relative to the program's path, with a leading slash.
            Assert.Equal(new[] { "r1.xml" }, b.GetFiles("Acc", "/Reports").Select(Path.GetFileName));
        }

        [Fact]
        public void ReadDongle_GivesTheStoredDongleThatGetDongleParses()
        {
            RegistryKey k = Registry.LocalMachine.CreateSubKey(@"software\TeltevelActivation\AC\Dongle");
            k.SetValue("Serial", "TK-4455");
            k.SetValue("Kind", "TinyHID");
            k.SetValue("PI", "P1");
            k.SetValue("PK", "KEY1");
            BackupTimer.PrivateKey = "key1";
            Assert.Equal("key1", Util.NetService.GetPrivateKey());
            // The fields are joined with "$"; the test fixes serial, PI, kind and error code first
            // and PK seventh.
            Assert.Equal("TK-4455$P1$TinyHID$0$True$False$KEY1$True", Util.NetService.ReadDongle("AC"));

            Dongle d = frmActivate.GetDongle("AC");
            Assert.Equal("TK-4455", d.DongleSerial);
            Assert.Equal("TinyHID", d.DongleKind);
            Assert.True(d.UseDongle && d.IsValid);
            // No registration is stored for AC, so the dongle is valid but not activated.
            Assert.False(d.IsActivated);

            BackupTimer.PrivateKey = "other";
            // Key DU has no Dongle entry, so it gives the empty dongle: not in use, PK "", not
            // valid.
            Dongle none = frmActivate.GetDongle("DU");
            Assert.False(none.UseDongle);
            Assert.Equal("", none.PK);
            Assert.False(none.IsValid);
        }

        [Fact]
        public void RestartTinyService_IsFalseWhereServicesCannotBeControlled()
        {
            // Where the service cannot be stopped and started, the exception is caught and the
            // result is false.
            Assert.False(new BackupTimer().RestartTinyService());
        }

        [Fact]
        public void ComputerSerialOfServer_IsKeptInTheStore()
        {
            // The first call makes the serial and stores it, so the store holds the same 8
            // characters.
            string s = new BackupTimer().GetComputerSerialOfServer();
            Assert.Equal(8, s.Length);
            Assert.Equal(s, CheckSerial.GetComputerSerial());
            // The value is stored with a dash and read back as 8 characters without it, which
            // Activation.GetComputerSerial then reuses as it is.
            CheckSerial.SetComputerSerial("1234-ABCD");
            Assert.Equal("1234ABCD", Activation.GetComputerSerial());
        }
    }
}
