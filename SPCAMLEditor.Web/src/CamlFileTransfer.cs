/*
 * Saves an XML document to one fixed temporary file in the SharePoint LAYOUTS folder and reads it
 * back as markup text; every call shares that file, so a save must come before a read.
 */
using Microsoft.SharePoint;
using System.Xml;

namespace SPCAMLEditor.Web
{
    public class CamlFileTransfer
    {
        private const string FILE_PATH = "C:\\Program Files\\Common Files\\Microsoft Shared\\web server extensions\\12\\TEMPLATE\\LAYOUTS\\";

        public static void SaveViewXml(XmlDocument xml)
        {
            string filePath = FILE_PATH + "SPCamlEditorTemp.xml";
            xml.Save(filePath);
        }
        public static string GetViewXml()
        {
            string filePath = FILE_PATH + "SPCamlEditorTemp.xml";
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading fetches no external resources such as DTDs or entities.
            doc.XmlResolver = null;
            doc.Load(filePath);
            return doc.InnerXml;
        }
    }
}
