/*
 * Base control whose empty virtual methods let derived views display the decoded frame types they
 * override.
 */
using System.Windows.Forms;

namespace Telroria.Dashboard.UI
{
	public class DashboardView : UserControl
	{
		public virtual void ShowDataFrameOI(DataFrameOI data) { }
		public virtual void ShowDataFrame1(DataFrame1 data) { }
		public virtual void ShowDataFrame2(DataFrame2 data) { }
		public virtual void ShowDataFrame3(DataFrame3 data) { }
	}
}
