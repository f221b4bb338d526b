<%@ Page Language="C#" Inherits="PropertiesDialog" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Properties</title>
  <link href="StyleSheet.css.aspx" type="text/css" rel="stylesheet" />
  <script type="text/javascript" src="Scripts/RadWindow.js"></script>
</head>
<body>
  <form id="form1" runat="server">
    <asp:Label ID="InjectScript" runat="server" />
    <asp:Localize ID="PropertyMessage" runat="server" Visible="false" Text="Properties" />
    <asp:Localize ID="NameField" runat="server" Visible="false" Text="Name" />
    <asp:Localize ID="AttributeField" runat="server" Visible="false" Text="Type" />
    <asp:Localize ID="LastModifiedField" runat="server" Visible="false" Text="Modified" />
    <asp:Localize ID="FileSizeField" runat="server" Visible="false" Text="Size" />
    <asp:Localize ID="PermissionsField" runat="server" Visible="false" Text="Permissions" />
    <div class="dataentry">
      <telerik:RadGrid ID="PropertyGrid" runat="server" OnNeedDataSource="PropertyGrid_NeedDataSource">
        <MasterTableView>
          <Columns>
            <telerik:GridTemplateColumn UniqueName="Name">
              <ItemTemplate><asp:Label ID="PropertyName" runat="server" CssClass="propertiesName" Text='<%# Eval("Name") %>' /></ItemTemplate>
            </telerik:GridTemplateColumn>
            <telerik:GridTemplateColumn UniqueName="Value">
              <ItemTemplate><asp:Label ID="PropertyValue" runat="server" CssClass="propertiesValue" Text='<%# Eval("Value") %>' /></ItemTemplate>
            </telerik:GridTemplateColumn>
          </Columns>
        </MasterTableView>
      </telerik:RadGrid>
      <asp:Table ID="PropertyTable" runat="server" />
      <asp:Button ID="Ok" runat="server" Text="OK" OnClick="Ok_Click" />
      <asp:Label ID="ErrorMessage" runat="server" CssClass="errormessage" />
    </div>
  </form>
</body>
</html>
