<%@ Page Language="C#" ContentType="text/css" EnableViewState="false" %>
body { font-family: Arial, sans-serif; font-size: 13px; margin: 0; }
.srtcls_header { height: 91px; background-repeat: no-repeat; }
.dataentry { margin: 20px; }
.logonfooter { padding: 8px; font-size: 11px; }
.errormessage { color: #C00000; }
.RadWindow { position: fixed; top: 10%; left: 20%; width: 60%; height: 60%; background: #FFFFFF; border: 1px solid #808080; }
.rtbItem { display: inline-block; padding: 2px 6px; }
.rtbDisabled { color: #A0A0A0; }
