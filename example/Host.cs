/*
 * Runs CamlRender.aspx in an ASP.NET application domain rooted one folder above the base
 * directory, and returns the page output as a string; Main copies the given view file into that
 * folder's _layouts and requests it.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using Microsoft.SharePoint;
using SPCAMLEditor.Web;

namespace Example
{
    // Does SharePoint's part for the web part: a site with one list and one view, and CamlRender.aspx served by Mono's ASP.NET.
    public class Host : MarshalByRefObject
    {
        public static readonly Guid ListId = new Guid("6f1c1d52-3c1b-4a43-9d0e-0d6f4b0b1a01");
        public static readonly Guid ViewId = new Guid("6f1c1d52-3c1b-4a43-9d0e-0d6f4b0b1a02");

        public static readonly string Site = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));

        public static Host Create()
        {
            // Host derives from MarshalByRefObject because this call returns a proxy to an
            // instance in the new application domain, where Request then runs.
            return (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", Site);
        }

        public string Request(string query)
        {
            // Each request rebuilds the list, view and web and replaces SPContext.Current, so
            // requests share only files on disk.
            SPList list = new SPList { ID = ListId, Title = "Tasks" };
            list.Views[ViewId] = new SPView { ID = ViewId };
            SPWeb web = new SPWeb(HttpRuntime.AppDomainAppPath);
            web.Lists[ListId] = list;
            SPContext.Current = new SPContext { Web = web };
            CamlRenderPageSetup.Setup(web, Path.Combine(HttpRuntime.BinDirectory, "CamlRender.aspx"));

            StringWriter writer = new StringWriter();
            HttpRuntime.ProcessRequest(new SimpleWorkerRequest("CamlRender.aspx", query, writer));
            return writer.ToString();
        }

        static void Main(string[] args)
        {
            string file = Path.GetFileName(args[0]);
            Directory.CreateDirectory(Path.Combine(Site, "_layouts"));
            // Passing true overwrites a file of the same name from an earlier run.
            File.Copy(args[0], Path.Combine(Site, "_layouts", file), true);
            Console.WriteLine(Create().Request("List=" + ListId + "&ViewID=" + ViewId + "&ViewXmlFile=" + file));
        }
    }
}
