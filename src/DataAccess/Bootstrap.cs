/*
 * Starts the Windows Forms app. It sets the rendering defaults before any window exists, loads
 * product data, sets Util.ServerIP from a local IP lookup, and then runs the activation form as
 * the main window until it closes.
 */
using System;
using System.Windows.Forms;


using RenroVel;

namespace DataAccess
{
    static class Bootstrap
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            RenroVel.BackupTimer.ReadRenroVelProducts();
            RenroVel.Util.ServerIP = RenroVel.Util.GetLocalIP(Resources.GetString(1));
            Application.Run(new RenroVel.frmActivate(Resources.GetString(16), 1));

        }
    }
}
