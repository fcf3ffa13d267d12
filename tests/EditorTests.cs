/*
 * xUnit tests of GAC registration guarded by the saved config flag, a view XML round trip and the
 * preview page; parallel runs are off because the tests change the process's current directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;
using Microsoft.SharePoint;
using SPCAMLEditor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EditorTests
{
    [Fact]
    public void RegisterGACRunsInstallCmdOnce()
    {
        // A fresh temporary working directory, so no config file or install.cmd exists yet.
        Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        CamlFileTransfer.RegisterGAC();
        Assert.False(Config.GetConfig().GACRegisterd);

        File.WriteAllText("install.cmd", "#!/bin/sh\necho ran >> ran.txt\n");
        Process.Start("chmod", "+x install.cmd").WaitForExit();
        CamlFileTransfer.RegisterGAC();
        // Polls at most 100 times at 100 ms, about ten seconds, until the script has written
        // ran.txt.
        for (int i = 0; i < 100 && !File.Exists("ran.txt"); i++)
            Thread.Sleep(100);
        Assert.True(Config.GetConfig().GACRegisterd);

        CamlFileTransfer.RegisterGAC();
        Thread.Sleep(1000);
        // One line proves the third call skipped the script once the flag was saved.
        Assert.Single(File.ReadAllLines("ran.txt"));
    }

    [Fact]
    public void ViewXmlRoundTrip()
    {
        XmlDocument xml = new XmlDocument();
        xml.LoadXml("<View><Query><OrderBy><FieldRef Name=\"Title\" /></OrderBy></Query></View>");
        CamlFileTransfer.SaveViewXml(xml);
        Assert.Equal(xml.InnerXml, CamlFileTransfer.GetViewXml());
    }

    [Fact]
    public void PreviewPageFromShippedTemplate()
    {
        Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        string html = RenderTemplate.GetRenderTemplate(new SPSite("http://sp")).BuildHtml("<img src=\"/_layouts/a.png\"/>");
        Assert.Contains("href=\"http://sp/_layouts/", html);
        Assert.Contains("<body><img src=\"http://sp/_layouts/a.png\"/></body>", html);
    }
}
