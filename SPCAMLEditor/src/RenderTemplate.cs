/*
 * Builds preview HTML for a site by loading a local template once, with ~sitecollection replaced
 * by the site URL. Each body then has its /_layouts/ paths made absolute before it fills the
 * {content} placeholder.
 */
using System;
using System.IO;
using Microsoft.SharePoint;

namespace SPCAMLEditor
{
  class RenderTemplate
  {
    private const string BASE_IMAGE_FOLDER_URL = "/_layouts/";
    private const string CONTENT_TAG_NAME = "{content}";

    private string _html;
    private SPSite _site;

    private RenderTemplate(string html, SPSite site)
    {
      this._html = html;
      this._site = site;
    }

    public static RenderTemplate GetRenderTemplate(SPSite site)
    {
      string filePath = Path.Combine(Environment.CurrentDirectory, "CamlRenderTemplate.htm");
      string html = File.ReadAllText(filePath);
      html = html.Replace("~sitecollection", site.Url);
      return new RenderTemplate(html, site);
    }

    public string BuildHtml(string body)
    {
      string formatedBody = ProcessImagesPath(body);
      return this._html.Replace(CONTENT_TAG_NAME, formatedBody);
    }

    public string ProcessImagesPath(string body)
    {
      // With site URL S, "/_layouts/a.gif" becomes "S/_layouts/a.gif"; every occurrence in the
      // body is replaced, not only image paths.
      string rootImagesFolder = this._site.Url + BASE_IMAGE_FOLDER_URL;
      return body.Replace(BASE_IMAGE_FOLDER_URL, rootImagesFolder);
    }
  }
}
