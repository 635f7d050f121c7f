<%@ Application Inherits="obderio.MvcApplication" Language="C#" %>
