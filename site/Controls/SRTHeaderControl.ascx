<%@ Control Language="C#" Inherits="Controls_SRTHeaderControl" %>
<div class="srtcls_header"></div>
