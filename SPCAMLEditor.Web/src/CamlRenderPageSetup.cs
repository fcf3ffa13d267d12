/*
 * Replaces CamlRender.aspx in a site's root folder with bytes read from a local file.
 */
using Microsoft.SharePoint;
using System.IO;

namespace SPCAMLEditor.Web
{
    public class CamlRenderPageSetup
    {
        private const string FILE_NAME = @"CamlRender.aspx";
        public static void Setup(SPWeb web, string file)
        {
            // Reading first means a missing file throws before the existing page is deleted.
            byte[] content = File.ReadAllBytes(file);
            if (web.RootFolder.Files[FILE_NAME] != null)
            {
                web.RootFolder.Files.Delete(FILE_NAME);
            }
            web.RootFolder.Files.Add(FILE_NAME, content);
        }
    }
}
