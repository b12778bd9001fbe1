using System;
using System.IO;

namespace DataAccess
{
    public class Activation
    {
        /// <summary>Appends the error to Security.log in the temporary folder; never throws.</summary>
        public static void WriteSystemLog(Exception err)
        {
            try
            {
                File.AppendAllText(Path.Combine(Path.GetTempPath(), "Security.log"), DateTime.Now + " " + err + Environment.NewLine);
            }
            catch (Exception) { }
        }
    }
}
