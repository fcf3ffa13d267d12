/*
 * Builds a SharePoint list view web part from query-string values and adds it as this control's
 * child. CreateChildControls requires List, optionally takes ViewID and ViewXmlFile, and looks up
 * the list in the current web. If a view file is named, SetViewXml loads it from under the layouts
 * folder and copies its XML and its Xsl element into the part.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;

using Microsoft.SharePoint;
using Microsoft.SharePoint.WebPartPages;

namespace SPCAMLEditor.Web
{
    public class CamlRenderControl : Control
    {

        #region Private Fields

        XsltListViewWebPart ContentList;
                
        #endregion

        #region Overrides

        protected override void CreateChildControls()
        {
            // Throws ArgumentNullException when List is missing or empty; a non-GUID value makes
            // new Guid throw FormatException.
            string list = CheckQueryString("List");
            string view = Page.Request.QueryString["ViewID"];
            string viewXmlFile = Page.Request.QueryString["ViewXmlFile"];

            SPWeb web = SPContext.Current.Web;
            SPList SPList = web.Lists[new Guid(list)];

            ContentList = new XsltListViewWebPart();
            ContentList.ID = ID + "ContentList";
            ContentList.Title = SPList.Title;
            // The "B" format wraps the GUID in braces, and the result is uppercased.
            ContentList.ListName = SPList.ID.ToString("B").ToUpper();
            ContentList.ListId = SPList.ID;

            if (!string.IsNullOrEmpty(view))
            {
                SPView SPView = SPList.Views[new Guid(view)];
                ContentList.ViewGuid = SPView.ID.ToString("B").ToUpper();
            }

            if (!string.IsNullOrEmpty(viewXmlFile))
            {
                ContentList.ListId = SPList.ID;
                ContentList.ListName = SPList.ID.ToString("B");
                // Turns off XSL caching before the view XML and XSL from the file are assigned.
                ContentList.CacheXslStorage = false;
                ContentList.CacheXslTimeOut = 1;

                SetViewXml(ContentList, viewXmlFile);
            }

            ContentList.ChromeType = PartChromeType.None;
            this.Controls.Add(ContentList);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }


        public void SetViewXml(XsltListViewWebPart wp, string viewXmlFile)
        {
            string basePath = Path.GetFullPath(System.Web.HttpContext.Current.Server.MapPath("~/_layouts/"));
            // A trailing separator keeps the prefix check from matching a sibling folder such as
            // "layoutsX".
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;

            string strFilePath = Path.GetFullPath(System.Web.HttpContext.Current.Server.MapPath("~/_layouts/" + viewXmlFile));
            // A value like "..\web.config" normalizes outside basePath and throws
            // ArgumentException.
            if (!strFilePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("The view file must be located in the layouts folder.", "viewXmlFile");
            XmlDocument xdDoc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched during Load.
            xdDoc.XmlResolver = null;
            xdDoc.Load(strFilePath);

            string xsl = "";
            // Looks only at a direct child of the root; if it is absent or empty, xsl stays "".
            XmlNode nd = xdDoc.DocumentElement.SelectSingleNode("Xsl");
            if (nd != null)
                if (nd.ChildNodes.Count > 0)
                {
                    // InnerText gives the raw text of a CDATA stylesheet, while InnerXml keeps
                    // inline element markup.
                    if (nd.FirstChild.NodeType == XmlNodeType.CDATA)
                        xsl = nd.InnerText;
                    else
                        xsl = nd.InnerXml;
                }

            wp.XmlDefinition = xdDoc.InnerXml;
            wp.Xsl = xsl;
        }

        #endregion

        #region Private Methods

        private string CheckQueryString(string key)
        {
            if (string.IsNullOrEmpty(Page.Request.QueryString[key]))
                throw new ArgumentNullException(key);

            return Page.Request.QueryString[key];
        }

        #endregion
    }
}
