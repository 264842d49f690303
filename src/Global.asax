<%@ Application Codebehind="Global.asax.cs" Inherits="RendaVex.MvcApplication" Language="C#" %>
