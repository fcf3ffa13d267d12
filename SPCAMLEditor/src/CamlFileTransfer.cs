/*
 * Runs a local install.cmd once, recording that in Config, and saves or reloads view XML through
 * one fixed temp file in the SharePoint LAYOUTS folder.
 */
using System;
using System.Xml;
using System.IO;

namespace SPCAMLEditor
{
  public class CamlFileTransfer
  {
    private const string FILE_PATH = @"C:\Program Files\Common Files\Microsoft Shared\web server extensions\12\TEMPLATE\LAYOUTS\";

    public static void RegisterGAC()
    {
      Config config = Config.GetConfig();

      if (config.GACRegisterd)
        return;

      string installCmdPath = Path.Combine(Environment.CurrentDirectory, "install.cmd");
      if (File.Exists(installCmdPath))
      {
        System.Diagnostics.Process.Start(installCmdPath);
        // Set when the script starts, not when it finishes; a missing script leaves it unset, so
        // the next call checks again.
        config.GACRegisterd = true;
        config.Save();
      }
    }

    public static void SaveViewXml(XmlDocument xml)
    {
      const string filePath = FILE_PATH + "SPCamlEditorTemp.xml";
      xml.Save(filePath);
    }

    public static string GetViewXml()
    {
      const string filePath = FILE_PATH + "SPCamlEditorTemp.xml";

      XmlDocument xml = new XmlDocument();
      // Throws if SaveViewXml has not yet written the file.
      xml.Load(filePath);

      return xml.InnerXml;
    }
  }
}
