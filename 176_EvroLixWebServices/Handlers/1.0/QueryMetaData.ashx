<%@ WebHandler Language="C#" Class="EvroLix.WebServices.Handlers.QueryMetaDataHandler" %>
