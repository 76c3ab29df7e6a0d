<%@ WebService Language="C#" Class="EvroLix.WebServices.SessionCount" %>
