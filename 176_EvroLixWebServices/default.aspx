<%@ Page Language="C#" Inherits="EvroLix.WebServices.Default" %>
<html>
<head><title>Web Services</title></head>
<frameset id="topFrameset" rows="0,*">
  <frame name="topFrame" src="about:blank" />
  <frame name="reportFrame" src="empty.aspx" />
</frameset>
</html>
