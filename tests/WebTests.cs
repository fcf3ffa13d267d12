/*
 * Sends requests through one shared example Host and checks the rendered page with a view file,
 * without one and with bad arguments, plus page setup replacing CamlRender.aspx on disk and a view
 * XML round trip.
 */
using System;
using System.IO;
using System.Xml;
using Example;
using Microsoft.SharePoint;
using SPCAMLEditor.Web;
using Xunit;

public class WebTests
{
    static readonly Host host = Host.Create();
    static readonly string list = "List=" + Host.ListId + "&ViewID=" + Host.ViewId;

    [Theory]
    [InlineData("cdata.xml")]
    [InlineData("inline.xml")]
    public void RendersViewXmlFileXsl(string file)
    {
        Assert.Contains("Rendered View</body>", host.Request(list + "&ViewXmlFile=" + file));
    }

    [Fact]
    public void RendersListWithoutViewXmlFile()
    {
        // Without a view file the expected body is the list's title, Tasks.
        Assert.Contains("<body>Tasks</body>", host.Request(list));
    }

    [Fact]
    public void ShowsArgumentErrors()
    {
        // Without List the page is expected to show an ArgumentNullException.
        Assert.Contains("System.ArgumentNullException", host.Request("ViewID=" + Host.ViewId));
        // A path leaving _layouts through ../ is expected to be refused with this message.
        Assert.Contains("The view file must be located in the layouts folder.", host.Request(list + "&ViewXmlFile=../x.xml"));
    }

    [Fact]
    public void SetupReplacesPage()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "CamlRender.aspx"), "old");
        File.WriteAllText(Path.Combine(dir, "new.aspx"), "new");
        // The web's root folder is the temporary directory, so the replaced page is checked
        // directly there.
        CamlRenderPageSetup.Setup(new SPWeb(dir), Path.Combine(dir, "new.aspx"));
        Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "CamlRender.aspx")));
    }

    [Fact]
    public void ViewXmlRoundTrip()
    {
        XmlDocument xml = new XmlDocument();
        xml.LoadXml("<View><ViewFields><FieldRef Name=\"Title\" /></ViewFields></View>");
        CamlFileTransfer.SaveViewXml(xml);
        Assert.Equal(xml.InnerXml, CamlFileTransfer.GetViewXml());
    }
}
