<%@ Application Codebehind="Global.asax.cs" Inherits="ElroVia.Global" Language="C#" %>
