<%@ WebService Language="C#" Class="WebXmlDataUpdate" %>
