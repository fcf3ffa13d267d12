/*
 * Keeps one flag, GACRegisterd, in an XML file in the process's current directory; GetConfig reads
 * it back with XmlSerializer and Save writes the whole object.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace SPCAMLEditor
{
  public class Config
  {
    private const string FILE_NAME = "SPCAMLEditor.config.xml";

    public bool GACRegisterd { get; set; }

    public static Config GetConfig()
    {
      string filePath = Path.Combine(Environment.CurrentDirectory, FILE_NAME);
      // With no file yet, a default Config comes back, with the flag false.
      if (!File.Exists(filePath))
        return new Config();

      using (FileStream stream = File.OpenRead(filePath))
        return (Config)new XmlSerializer(typeof(Config)).Deserialize(stream);
    }

    public void Save()
    {
      using (FileStream stream = File.Create(Path.Combine(Environment.CurrentDirectory, FILE_NAME)))
        new XmlSerializer(typeof(Config)).Serialize(stream, this);
    }
  }
}
