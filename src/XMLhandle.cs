using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace EscProgrammer
{
    //this class reads a saved profile from an XML file, validated against the profile schema.
    class XMLhandle
    {
        private string fileName;
        private string schemaName;
        internal DataDef data;

        internal XMLhandle(string fileName, string schemaName)
        {
            this.fileName = fileName;
            this.schemaName = schemaName;
        }

        /// <summary>
        /// Reads the profile into data.Profile. A file that cannot be read or fails the schema
        /// leaves data as it was.
        /// </summary>
        internal void GetConfig()
        {
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.ValidationType = ValidationType.Schema;
                settings.Schemas.Add(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, schemaName));
                XmlSerializer serializer = new XmlSerializer(typeof(DataDef.ProfileDef), new XmlRootAttribute("Profile"));
                using (XmlReader reader = XmlReader.Create(fileName, settings))
                {
                    data.Profile = (DataDef.ProfileDef)serializer.Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                new ClsErrorLog("XMLhandle", null, e);
                MessageBox.Show("Cannot read profile file. \r\n\r\n" + e.Message);
            }
        }
    }
}
