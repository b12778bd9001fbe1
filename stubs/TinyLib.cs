// Stand-in for the hardware key's COM object (TINYLib.Tiny) and its ActiveX control (AxTINYLib.AxTiny).
// The key is a device that is not on this machine. This stand-in keeps one key's state in the file named
// by the environment variable TINY_KEY_FILE, one "Name=value" line a field: Version (the driver's, 4.7.4
// when not given), Serial, Password, Data (the data partition) and NTUser. No file means no key is attached
// (error 1, LockNotFound); a wrong password gives error 2. Only the members that the program calls are here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TINYLib
{
    public class Tiny
    {
        private const int LockNotFound = 1, BadPassword = 2;
        private bool initialize, loggedIn;
        private string userPassWord = "";

        private static string KeyFile
        {
            get
            {
                string f = Environment.GetEnvironmentVariable("TINY_KEY_FILE");
                return string.IsNullOrEmpty(f) || !File.Exists(f) ? null : f;
            }
        }
        private static Dictionary<string, string> ReadKey()
        {
            return File.ReadAllLines(KeyFile).Where(l => l.Contains("="))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
        }
        private static string Field(string name)
        {
            if (KeyFile == null) return "";
            string v;
            return ReadKey().TryGetValue(name, out v) ? v : "";
        }

        public int TinyErrCode { get; private set; }
        public string Version
        {
            get
            {
                string v = Field("Version");
                return v == "" ? "4.7.4" : v;
            }
        }
        public bool NetWorkINIT { get; set; }
        public string UserPassWord
        {
            get { return userPassWord; }
            set { userPassWord = value ?? ""; }
        }
        public bool Initialize
        {
            get { return initialize; }
            set
            {
                initialize = value;
                loggedIn = false;
                TinyErrCode = value && KeyFile == null ? LockNotFound : 0;
            }
        }
        /// <summary>Setting it logs in with UserPassWord.</summary>
        public bool ShowTinyInfo
        {
            get { return loggedIn; }
            set
            {
                loggedIn = KeyFile != null && Field("Password") == userPassWord;
                TinyErrCode = KeyFile == null ? LockNotFound : loggedIn ? 0 : BadPassword;
            }
        }
        public string DataPartition { get { return loggedIn ? Field("Data") : ""; } }
        /// <summary>Finds the key that answers to the given password or serial.</summary>
        public void FirstTinyHID(string pass)
        {
            if (KeyFile == null) TinyErrCode = LockNotFound;
            else TinyErrCode = pass == Field("Password") || pass == Field("Serial") ? 0 : BadPassword;
        }
        public string GetSerialNumberHID()
        {
            return TinyErrCode == 0 ? Field("Serial") : "";
        }
        public int NTUser
        {
            get
            {
                int n;
                int.TryParse(Field("NTUser"), out n);
                return n;
            }
            set
            {
                if (KeyFile == null) { TinyErrCode = LockNotFound; return; }
                var key = ReadKey();
                key["NTUser"] = value.ToString();
                File.WriteAllLines(KeyFile, key.Select(p => p.Key + "=" + p.Value));
            }
        }
    }
}

namespace AxTINYLib
{
    public class AxTiny : Control, ISupportInitialize
    {
        private readonly TINYLib.Tiny tiny = new TINYLib.Tiny();

        public AxHost.State OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }

        public int TinyErrCode { get { return tiny.TinyErrCode; } }
        public string Version { get { return tiny.Version; } }
        public bool NetWorkINIT { get { return tiny.NetWorkINIT; } set { tiny.NetWorkINIT = value; } }
        public string UserPassWord { get { return tiny.UserPassWord; } set { tiny.UserPassWord = value; } }
        public bool Initialize { get { return tiny.Initialize; } set { tiny.Initialize = value; } }
        public bool ShowTinyInfo { get { return tiny.ShowTinyInfo; } set { tiny.ShowTinyInfo = value; } }
        public string DataPartition { get { return tiny.DataPartition; } }
        public void FirstTinyHID(string pass) { tiny.FirstTinyHID(pass); }
        public string GetSerialNumberHID() { return tiny.GetSerialNumberHID(); }
        public int NTUser { get { return tiny.NTUser; } set { tiny.NTUser = value; } }
    }
}
