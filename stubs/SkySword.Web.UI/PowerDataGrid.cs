// Stand-in for the outside SkySword.Web.UI control library, which can't be had: a plain DataGrid.
namespace SkySword.Web.UI
{
	public class PowerDataGrid : System.Web.UI.WebControls.DataGrid
	{
	}
}
