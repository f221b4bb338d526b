/*
 * Shows the properties of one file in a dialog. On first load it takes the "src" query value,
 * turns its last path segment into the page title and stores the path in session. When the grid
 * asks for data, it reads that session value, asks the server file system for the item's
 * properties and binds them as name/value rows. A nonzero error code shows a mapped message
 * instead. Each handler catches and logs its exceptions.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DataTable = System.Data.DataTable;
using Telerik.Web.UI;
using SRT.Titan.Interop;

public partial class PropertiesDialog : SRTPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
		try
		{
            if (!IsPostBack)
			{
                string title = "";
                string source = Request.QueryString["src"];

				if (!string.IsNullOrEmpty(source))
				{
					// Backslashes become forward slashes so one LastIndexOf finds the last segment
					// for either separator: "docs\report.txt" gives index 4 and the title
					// "report.txt".
					source = source.Replace('\\', '/').Trim();
					int index = source.LastIndexOf('/');

					// A lone "/" stays whole because its length is 1, but a trailing slash, as in
					// "docs/", leaves an empty title.
					if ((index >= 0) && (source.Length > 1))
					{
                        title = source.Substring(index + 1);
					}
					else
					{
                        title = source;
					}					
				}
				else
				{
					CloseDialog(false);
				}
						
                Page.Title = HttpUtility.HtmlEncode(title) + " " + PropertyMessage.Text;
                // PropertyGrid_NeedDataSource reads this key on later requests, so it must be
                // stored on this first load.
                Session["PropertySource"] = source;			
			}
		}
		catch (Exception exception)
		{
			LogException(exception);
		}		
    }
	
    private void AddRow(string field1, string field2)
    {
		try
		{
            TableRow row = new TableRow();
		
            TableCell nameCell = new TableCell();
            nameCell.CssClass = "propertiesName";
            nameCell.Text = field1 + ":";

            TableCell valueCell = new TableCell();			
            valueCell.CssClass = "propertiesValue";
            // Only the value is HTML-encoded; the name is written as given, with a colon appended.
            valueCell.Text = HttpUtility.HtmlEncode(field2);

            row.Cells.Add(nameCell);
            row.Cells.Add(valueCell);

            PropertyTable.Rows.Add(row);
		}
		catch (Exception exception)
		{
			LogException(exception);
		}
    }

    protected override bool IsDialog()
    {
        return true;
    }
	
    protected void Ok_Click(object sender, EventArgs e)
    {
		try
		{
			CloseDialog(false);
		}
		catch (Exception exception)
		{
			LogException(exception);
		}			
    }
	
    protected void PropertyGrid_NeedDataSource(object source, GridNeedDataSourceEventArgs e)
    {
		try
		{
			FileSystem fileSystem = SRTServer.CreateFileSystem();

			if (fileSystem != null)
			{
				string path = (string)Session["PropertySource"];

				if (string.IsNullOrEmpty(path))
				{
					// A missing session value is sent as an empty path instead of null.
					path = "";
				}

				ServerAPIResult result = fileSystem.GetProperties(SRTSession, path, "");

				if (result.ErrorCode == 0)
				{
					DataRecord record = result.Result as DataRecord;

					if (record != null)
					{
						DataTable dataTable = new DataTable();

						dataTable.Columns.Add("Name");
						dataTable.Columns.Add("Value");

						FileElement file = new FileElement(record);	
						object[] data = null;

						data = new object[2] {NameField.Text, file.Name};
						dataTable.Rows.Add(data);

						data = new object[2] {AttributeField.Text, file.Type};
						dataTable.Rows.Add(data);

						data = new object[2] {LastModifiedField.Text, file.Modified};
						dataTable.Rows.Add(data);

						data = new object[2] {FileSizeField.Text, file.Size};
						dataTable.Rows.Add(data);

						data = new object[2] {PermissionsField.Text, file.Permissions};
						dataTable.Rows.Add(data);

						// If the result is not a DataRecord, no data source is set and no error
						// message is shown.
						PropertyGrid.DataSource = dataTable;
					}
				}
				else
				{
					ErrorMessage.Text = SRTServer.GetErrorMessage(result.ErrorCode);
				}
			}
		}
		catch (Exception exception)
		{
			LogException(exception);
		}		
    }
}
