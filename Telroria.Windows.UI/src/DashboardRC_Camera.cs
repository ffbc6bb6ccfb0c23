using System.Drawing;
using Telroria.Windows.UI;

namespace Telroria.Dashboard.UI
{
	/// <summary>
	/// Robot Feedback (CMUCam): the camera's centroid and bounding box from frame 2's user bytes.
	/// </summary>
	public class DashboardRC_Camera : DashboardView
	{
		private CMUCamControl camera = new CMUCamControl();

		public DashboardRC_Camera()
		{
			camera.Name = "Camera";
			camera.Size = new Size(289, 209);
			Controls.Add(camera);
			Size = camera.Size;
		}

		public override void ShowDataFrame2(DataFrame2 data)
		{
			camera.UpdateCameraOutput(data.User_Byte1, data.User_Byte2, data.User_Byte3,
				data.User_Byte4, data.User_Byte5, data.User_Byte6);
		}
	}
}
