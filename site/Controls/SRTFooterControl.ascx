<%@ Control Language="C#" Inherits="Controls_SRTFooterControl" %>
<div class="logonfooter">
  <div class="logonpoweredby"><asp:Image ID="Image1" runat="server" ImageUrl="~/Images/applogo_sm_logon.gif" AlternateText="Cornerstone MFT" /></div>
  <div class="logoncopyright"><asp:Localize ID="CopyrightMessage" runat="server" Text="Copyright &copy; 2011 Example Vendor. All Rights Reserved." /></div>
</div>
