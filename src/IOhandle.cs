/*
 * Saves and loads a 256-byte block as a text file of decimal values separated by commas, at the
 * path given to the constructor.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace EscProgrammer
{
    //this class handles input and output to any file that is not an application settings file.
    class IOhandle
    {
        private string path;

        internal IOhandle(string filestr)
        {
            path = filestr;
        }

        /// <summary>
        /// Overwrites any existing file; data needs at least 256 entries, and the last value has no
        /// trailing comma.
        /// </summary>
        internal void write(byte[] data)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            using (StreamWriter sw = File.CreateText(path))
            {
                for (int i = 0; i < 255; i++)
                {
                    sw.Write(data[i].ToString() + ",");
                }
                sw.Write(data[255].ToString());
            }
        }

        /// <summary>
        /// Each value ends at a comma or at end of file; on any failure it logs, shows a message
        /// and returns the bytes parsed so far, with zeros after them.
        /// </summary>
        internal byte[] read()
        {
            byte[] data = new byte[256];
            try
            {
                using (StreamReader sr = File.OpenText(path))
                {
                    for (int i = 0; i < 256; i++)
                    {
                        int c = 0;
                        String s = "";
                        while ((c = sr.Read()) != ',')
                        {
                            if (c == -1)
                                break;
                            s += Convert.ToChar(c);
                        }
                        data[i] = Convert.ToByte(s);
                    }
                }
            }
            catch (Exception e)
            {
                new ClsErrorLog("IOHandle", null, null);
                MessageBox.Show("Cannot read configuration file. \r\n\r\n" + e.Message);
            }
            return data;
        }

    }
}
