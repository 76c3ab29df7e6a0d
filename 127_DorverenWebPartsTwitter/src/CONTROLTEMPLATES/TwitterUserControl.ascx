<%@ Control Language="C#" Inherits="Dorveren.WebParts.Twitter.TwitterUserControl, Dorveren.WebParts.Twitter" %>
<asp:UpdatePanel ID="twitterUpdatePanel" runat="server"><ContentTemplate>
<div class="dorveren-twitter"><span id="hyTabFollowing" runat="server"></span><span id="hyTabTweet" runat="server"></span></div>
</ContentTemplate></asp:UpdatePanel>
