/*
 * Command-line run: args[0] is the site URL, args[1] is a view XML file that is saved and printed
 * back, and args[2] is an HTML file rendered through the site's template.
 */
using System;
using System.IO;
using System.Xml;
using Microsoft.SharePoint;

namespace SPCAMLEditor
{
  class Program
  {
    static void Main(string[] args)
    {
      CamlFileTransfer.RegisterGAC();

      XmlDocument xml = new XmlDocument();
      xml.Load(args[1]);
      CamlFileTransfer.SaveViewXml(xml);
      Console.WriteLine(CamlFileTransfer.GetViewXml());

      using (SPSite site = new SPSite(args[0]))
        Console.WriteLine(RenderTemplate.GetRenderTemplate(site).BuildHtml(File.ReadAllText(args[2])));
    }
  }
}
