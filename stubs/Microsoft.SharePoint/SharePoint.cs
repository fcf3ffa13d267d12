// A plain stand-in for SharePoint's server object model: only the members that
// SP CAML Editor and its example call. A web's root folder is a real folder on disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Xml.Xsl;

namespace Microsoft.SharePoint
{
    public class SPSite : IDisposable
    {
        /// <summary>
        /// Only stores the URL; SharePoint's SPSite opens the site and throws FileNotFoundException
        /// when no site exists at that URL.
        /// </summary>
        public SPSite(string url) { Url = url; }
        public string Url { get; }
        /// <summary>
        /// Does nothing, unlike SharePoint, where Dispose releases the site's resources.
        /// </summary>
        public void Dispose() { }
    }

    public class SPContext
    {
        public static SPContext Current { get; set; }
        public SPWeb Web { get; set; }
    }

    public class SPWeb
    {
        public SPWeb(string rootFolder) { RootFolder = new SPFolder { Files = new SPFileCollection(rootFolder) }; }
        public Dictionary<Guid, SPList> Lists { get; } = new Dictionary<Guid, SPList>();
        public SPFolder RootFolder { get; }
    }

    public class SPFolder
    {
        public SPFileCollection Files { get; set; }
    }

    public class SPFileCollection
    {
        private readonly string folder;
        public SPFileCollection(string folder) { this.folder = folder; }
        public string this[string name] => File.Exists(Path.Combine(folder, name)) ? Path.Combine(folder, name) : null;
        public void Delete(string name) { File.Delete(Path.Combine(folder, name)); }
        public void Add(string name, byte[] content) { File.WriteAllBytes(Path.Combine(folder, name), content); }
    }

    public class SPList
    {
        public Guid ID { get; set; }
        public string Title { get; set; }
        public Dictionary<Guid, SPView> Views { get; } = new Dictionary<Guid, SPView>();
    }

    public class SPView
    {
        public Guid ID { get; set; }
    }
}

namespace Microsoft.SharePoint.WebPartPages
{
    public class XsltListViewWebPart : WebPart
    {
        public string ListName { get; set; }
        public Guid ListId { get; set; }
        public string ViewGuid { get; set; }
        public bool CacheXslStorage { get; set; }
        public int CacheXslTimeOut { get; set; }
        public string XmlDefinition { get; set; }
        public string Xsl { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Xsl))
            {
                writer.Write(Title);
                return;
            }
            XslCompiledTransform transform = new XslCompiledTransform();
            transform.Load(XmlReader.Create(new StringReader(Xsl)));
            transform.Transform(XmlReader.Create(new StringReader(XmlDefinition)), null, writer);
        }
    }
}
