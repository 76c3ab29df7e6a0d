<%@ Application Inherits="EvroLix.WebServiceDispatcher.Global" %>
