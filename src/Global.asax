<%@ Application Codebehind="Global.asax.cs" Inherits="CAS.MvcApplication" Language="C#" %>
