/*
 * Turns XmlSerializer output into indented XML, either returned as a string or written to a file
 * the user picks in a save dialog. Both paths go through LoadXml, which serializes into an
 * XmlDocument and rewrites its declaration to utf-8 so the header matches the UTF-8 writers used
 * afterwards. FormatXml and SaveXmlFile then write that document with indentation.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace CRMAdminDashboard
{
    public class HelperBase
    {
        /// <summary>
        /// fileName stays empty when the user cancels the dialog, so callers log their success line
        /// only when it is set.
        /// </summary>
        protected void SaveXmlFile(XmlSerializer serializer, object serializableObject, out string fileName)
        {
            // Show save dialog
            fileName = string.Empty;
            SaveFileDialog sf = new SaveFileDialog();
            sf.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            sf.OverwritePrompt = true;
            if (sf.ShowDialog() == DialogResult.OK)
            {
                // Save file
                FileStream fs = null;
                try
                {
                    // The document is built before the file is opened, so a serialization failure
                    // throws before FileMode.Create can truncate the chosen file.
                    XmlDocument xmlDoc = LoadXml(serializer, serializableObject);

                    fs = new FileStream(sf.FileName, FileMode.Create);
                    XmlTextWriter xmlWriter = new XmlTextWriter(fs, Encoding.UTF8);
                    xmlWriter.Formatting = Formatting.Indented;
                    xmlDoc.WriteContentTo(xmlWriter);
                    // Flush pushes the writer's buffered output into fs before the finally block
                    // closes the stream; the writer itself is never closed.
                    xmlWriter.Flush();

                    fileName = sf.FileName;
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Reparses an existing XML string only to reindent it; malformed input makes
        /// XmlDocument.LoadXml throw XmlException.
        /// </summary>
        protected string IndentXml(string xmlString)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlString);
            return FormatXml(xmlDoc);
        }

        protected string IndentXml(XmlSerializer serializer, object serializableObject)
        {
            XmlDocument xmlDoc = LoadXml(serializer, serializableObject);
            return FormatXml(xmlDoc);
        }

        private XmlDocument LoadXml(XmlSerializer serializer, object serializableObject)
        {
            using (StringWriter sw = new StringWriter())
            {
                // StringWriter reports UTF-16 as its encoding, so the serializer writes a utf-16
                // declaration, which is replaced below.
                serializer.Serialize(sw, serializableObject);
                sw.Flush();
                
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(sw.ToString());

                // Replace UTF-16 with UTF-8
                if (xmlDoc.FirstChild.GetType() == typeof(XmlDeclaration))
                {
                    XmlDeclaration decl = (XmlDeclaration) xmlDoc.FirstChild;
                    decl.Encoding = "utf-8";
                }
                return xmlDoc;
            }
        }

        private string FormatXml(XmlDocument xmlDoc)
        {
            MemoryStream ms = null;
            XmlTextWriter xmlMS = null;
            try
            {
                ms = new MemoryStream();
                xmlMS = new XmlTextWriter(ms, Encoding.UTF8);
                xmlMS.Formatting = Formatting.Indented;
                xmlDoc.WriteContentTo(xmlMS);

                xmlMS.Flush();
                ms.Flush();
                // Rewinds the stream so the reader starts at the first byte written; left at the
                // end, ReadToEnd would return an empty string.
                ms.Position = 0;

                StreamReader reader = new StreamReader(ms);
                return reader.ReadToEnd();
            }
            finally
            {
                if (ms != null)
                {
                    ms.Close();
                }
                if (xmlMS != null)
                {
                    xmlMS.Close();
                }
            }
        }
    }
}
