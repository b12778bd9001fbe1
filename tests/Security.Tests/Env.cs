/*
 * Gives every test class the same fresh start. The static constructor makes one temporary folder
 * per run and points MONO_REGISTRY_PATH inside it. Each test's constructor deletes the two
 * registry trees the program writes, detaches the key file and resets the program's static fields.
 * Tests never run in parallel because they all share that registry, the key-file variable and
 * those statics. Ui runs the activation window on an STA thread, reaches its fields and handlers
 * by reflection, and uses a timer to read and close the message boxes the handlers open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using RenroVel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    /// <summary>
    /// A registry of the tests' own (Mono keeps it in MONO_REGISTRY_PATH), no key attached, and the
    /// program's static state as a fresh start has it.
    /// </summary>
    public abstract class Env : IDisposable
    {
        /// <summary>A connection string to a SQL Server that is not there.</summary>
        protected const string NoServer = "Data Source=localhost;Initial Catalog=Pay;User ID=sa;Password=none;Connect Timeout=2";

        /// <summary>
        /// Unique per run through the GUID; it holds the registry and the key file.
        /// </summary>
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "security-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Runs once before the first derived test's constructor, so the registry variable is set
        /// before any test touches Registry.
        /// </summary>
        static Env()
        {
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
        }

        protected Env()
        {
            // CreateSubKey opens or creates 'software'; DeleteSubKeyTree with false does not throw
            // when the tree is absent, so the first test of a run starts like the later ones.
            Registry.LocalMachine.CreateSubKey("software").DeleteSubKeyTree("TeltevelActivation", false);
            Registry.LocalMachine.CreateSubKey("software").DeleteSubKeyTree("RenroVel", false);
            // Setting the variable to null removes it, so no key is attached until a test calls
            // AttachKey.
            Environment.SetEnvironmentVariable("TINY_KEY_FILE", null);
            Util.Products.Clear();
            frmActivate.DongleSerial = "";
            frmActivate.WithDongle = true;
            TinyDongle.Password = TinyDongle.PasswordNew = "";
            BackupTimer.PrivateKey = "";
        }

        public void Dispose()
        {
            // Also detaches the key after each test, so a key attached by one test cannot reach
            // code that runs before the next constructor.
            Environment.SetEnvironmentVariable("TINY_KEY_FILE", null);
        }

        /// <summary>Attaches the stand-in hardware key with these fields.</summary>
        protected static string AttachKey(string serial, string password, string data = "", string version = "")
        {
            // The same path is rewritten on every call, so the last AttachKey in a test decides
            // the key; an empty version is written as a bare "Version=".
            string file = Path.Combine(Dir, "key.txt");
            File.WriteAllLines(file, new[] { "Version=" + version, "Serial=" + serial, "Password=" + password, "Data=" + data, "NTUser=0" });
            Environment.SetEnvironmentVariable("TINY_KEY_FILE", file);
            return file;
        }

        protected static string NewFolder()
        {
            string d = Path.Combine(Dir, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }
    }

    /// <summary>Drives the activation window on a thread of its own, as the program does.</summary>
    public static class Ui
    {
        public static void Run(Action<frmActivate> test)
        {
            Exception error = null;
            // Every exception thrown on the window's thread, failed assertions included, is kept
            // and rethrown after Join wrapped as "UI test failed", so it fails this test instead
            // of escaping on another thread.
            Thread t = new Thread(() =>
            {
                frmActivate f = null;
                try
                {
                    // As DataAccess.Bootstrap.Main builds it.
                    BackupTimer.ReadRenroVelProducts();
                    Util.ServerIP = Util.GetLocalIP(DataAccess.Resources.GetString(1));
                    f = new frmActivate(DataAccess.Resources.GetString(16), 1);
                    // The hidden strings make every mask a literal number; the tests type into plain boxes.
                    foreach (MaskedTextBox m in Controls<MaskedTextBox>(f))
                        m.Mask = "";
                    // Show creates the form's handle and its controls before the test body uses
                    // them.
                    f.Show();
                    test(f);
                }
                catch (Exception e) { error = e; }
                finally
                {
                    // The form is disposed on the same thread that created it, whether or not the
                    // test failed.
                    if (f != null) f.Dispose();
                }
            });
            // WinForms controls and modal message boxes need a single-threaded apartment.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null)
                throw new Exception("UI test failed", error);
        }

        /// <summary>
        /// Walks the whole control tree depth first, yielding each parent before its children; the
        /// cast through object lets the generic T stand for any control type.
        /// </summary>
        public static IEnumerable<T> Controls<T>(Control c)
        {
            foreach (Control child in c.Controls)
            {
                if (child is T)
                    yield return (T)(object)child;
                foreach (T t in Controls<T>(child))
                    yield return t;
            }
        }

        public static T Get<T>(frmActivate f, string name)
        {
            // Reads an instance field of the window by name, private or public; if no field has
            // that name this throws NullReferenceException, and if its type is not T it throws
            // InvalidCastException.
            return (T)typeof(frmActivate).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(f);
        }

        public static void Set(frmActivate f, string textBox, string text)
        {
            Get<Control>(f, textBox).Text = text;
        }

        /// <summary>Runs a handler of the window; returns the texts of the message boxes it showed, each closed.</summary>
        public static List<string> Click(frmActivate f, string handler)
        {
            // A 50 ms WinForms timer keeps ticking inside the modal message box's own message
            // loop, reads each box's private msgbox_text field and closes the box, so the handler
            // can return.
            List<string> shown = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // ToList copies OpenForms first, because closing a box changes that collection
                // while it is being walked.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList())
                {
                    shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            try
            {
                // The handler must be a private instance method taking (object, EventArgs); it
                // gets the form as sender, and an exception it throws is rethrown without the
                // TargetInvocationException wrapper.
                typeof(frmActivate).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(f, new object[] { f, EventArgs.Empty });
            }
            catch (TargetInvocationException e) { throw e.InnerException; }
            finally { timer.Stop(); timer.Dispose(); }
            // The timer stops in finally, so a box still open when the handler returns is not
            // collected.
            return shown;
        }
    }
}
