<%@ Application Inherits="EvroLix.WebServices.Global" %>
