<%@ Control Language="C#" Inherits="StyleSheetJs" %>
<link href="<%= ResolveUrl("~/StyleSheet.css.aspx") %>" type="text/css" rel="stylesheet" />
<style type="text/css">
.srtcls_header { background-image: url('<%= WriteBrandedLogoFile(SRTBranding.Get(SRTBranding.Keys.Brand_LogoImage, "", Preview)) %>'); }
body { background-color: <%= SRTBranding.Get(SRTBranding.Keys.Brand_Background, "#FFFFFF", Preview) %>; }
.logonfooter { background-color: <%= SRTBranding.Get(SRTBranding.Keys.Brand_FooterBackground, "#FFFFFF", Preview) %>; }
</style>
