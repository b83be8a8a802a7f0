/*
 * Builds a multi-channel tip-loading request for the selected arm from the form's text boxes and
 * sends it to the driver under the LOADTIPSMULTIPLESWH topic. The parameter list is checked and
 * parsed first. Load model 2 then checks the liquid levels. Only after that is the request sent
 * off the UI thread.
 */
using DriverLib.Engine;
using DriverManager;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
	/// <summary>
	/// DeviceCalibrationNucleicAcid_2.xaml 的交互逻辑
	/// </summary>
	public partial class DeviceCalibrationNucleicAcid_2 : UserControl
	{

		/// <summary>
		/// Parses the semicolon list as groups of four: height, channel id, a third float, and a
		/// value that must be nonzero. A box that does not parse shows the error and sends nothing.
		/// </summary>
		private async void OnBtnLoadTipsMHClickFcn(object sender, RoutedEventArgs e)
		{
			int armId = cBoxArmIDMH.SelectedIndex;
			string[] array = TbLoadTipsMHParam.Text.Split(';');
			int i = array.Length;
			int num = 0;
			// A trailing semicolon leaves one empty last entry, which is dropped; for example
			// "10;1;2;3;" splits into 5 entries, becomes 4, giving one channel.
			if (i % 4 > num)
			{
				string text = array[array.Length - 1];
				if (text == "")
				{
					i--;
				}
			}
			if (i % 4 != 0)
			{
				MessageBox.Show(Tag_Error);
			}
			else
			{
				try
				{
					// Each channel takes four entries, so num4 advances by four per loop while
					// num3 counts channels.
					int num2 = i / 4;
					float[] array5 = new float[num2];
					int[] array6 = new int[num2];
					float[] array7 = new float[num2];
					int num3 = 0;
					int num4 = 0;
					while (num3 < num2)
					{
						int num5 = num4 + 1;
						array5[num3] = float.Parse(array[num4]);
						int num6 = num5 + 1;
						array6[num3] = int.Parse(array[num5]);
						int num7 = num6 + 1;
						array7[num3] = float.Parse(array[num6]);
						int num8 = num7 + 1;
						// The fourth entry is only tested, not stored; a zero stops the whole
						// request.
						if (double.Parse(array[num7]) == 0.0)
						{
							MessageBox.Show(GlobalData.accessor.WhLiquidhadlingFive);
							return;
						}
						num3++;
						num4 = num8;
					}
					// Model 2 requires waste of at least 30 and remaining water of at least 20.
					// Non-numeric text throws FormatException, caught below.
					if (txtLoadModel.Text == "2")
					{
						int num9 = Convert.ToInt32(picWaste.Text);
						int num10 = Convert.ToInt32(remainWater.Text);
						if (num9 < 30)
						{
							MessageBox.Show(GlobalData.accessor.WasteLiquidLighter30);
							return;
						}
						if (num10 < 20)
						{
							MessageBox.Show(GlobalData.accessor.WasteLiquidLighter20);
							return;
						}
					}
					LoadTipsMParamWH loadTipsMParamWH = new LoadTipsMParamWH();
					loadTipsMParamWH.armId = armId;
					loadTipsMParamWH.xAxisVal = float.Parse(TbLoadXMH.Text);
					loadTipsMParamWH.yAxisVal = float.Parse(TbLoadYMH.Text);
					loadTipsMParamWH.channelCount = num2;
					loadTipsMParamWH.zAxisVal = array5;
					loadTipsMParamWH.channelId = array6;
					loadTipsMParamWH.basezAxisVal = float.Parse(TbLoadPickHeighMH.Text);
					loadTipsMParamWH.loadModel = Convert.ToInt32(txtLoadModel.Text);
					// A reply of 1001 is only logged with the arm's main id; other replies are not
					// examined here.
					await Task.Factory.StartNew(() =>
					{
						IAPISend driveIns = MyDriverManager.DriveIns;
						LoadTipsMParamWH loadParam = loadTipsMParamWH;
						loadParam.channelCount = num2;
						loadParam.channelId = array6;
						int num11 = driveIns.Send(TopicCode.LOADTIPSMULTIPLESWH, driveIns.mainID, loadParam);
						if (num11 == 1001)
						{
							DriverLib.Common.LogHelper.Error(string.Concat(new object[] { "Resp: ", num11, "   ArmMachine ", driveIns.mainID, " val is error" }));
						}
					});
				}
				catch (FormatException)
				{
					// Parse failures in the coordinate and height boxes land here too, so nothing
					// is sent.
					MessageBox.Show(Tag_Error);
				}
			}
		}
	}
}
