<%@ Page Language="C#" %>
<%@ Register TagPrefix="caml" Namespace="SPCAMLEditor.Web" Assembly="SPCAMLEditor.Web" %>
<html><body><caml:CamlRenderControl ID="CamlRender" runat="server" /></body></html>
