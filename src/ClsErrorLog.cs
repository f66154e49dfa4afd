using System;
using System.IO;
using System.Windows.Forms;

namespace EscProgrammer
{
    //this class appends one line for each error to ErrorLog.txt in the program's folder.
    class ClsErrorLog
    {
        internal ClsErrorLog(string source, object sender, Exception ex)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + source;
            if (sender != null)
                line += "\t" + sender.GetType().Name;
            if (ex != null)
                line += "\t" + ex.Message;
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ErrorLog.txt"), line + Environment.NewLine);
        }
    }
}
