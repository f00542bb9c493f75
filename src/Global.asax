<%@ Application Codebehind="Global.asax.cs" Inherits="sybevan.MvcApplication" Language="C#" %>
