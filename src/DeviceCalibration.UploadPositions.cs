/*
 * Reads the current absolute X, Y and Z coordinates of four named stations from the device when
 * the upload button is clicked. It packs them into two parameter records, serialises both into one
 * framed text message and sends that to the controller. Each coordinate comes from GetAbsPosition,
 * which sends a remote query for an axis code produced by getAddXYZAxisName and awaits the
 * matching reply. Queries run one after another, X then Y then Z per station, so twelve
 * request/reply rounds come before the send. Failures inside the handler end up in its single
 * catch, which only logs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows;
using DriverManager;
using PropertyChanged;
using Newtonsoft.Json;
using DriverLib.Engine;
using Image = System.Windows.Controls.Image;
using Newtonsoft.Json.Linq;
using System.Runtime.ExceptionServices;
using ComboBox = System.Windows.Controls.ComboBox;
using MessageBox = System.Windows.MessageBox;
using DataRWDalDrive;

namespace DriverTest.UIView
{
	public partial class DeviceCalibration : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Click handler declared async void, so its exceptions are caught and logged inside rather
		/// than returned to the caller.
		/// </summary>
		private async void uploadxy_Click(object sender, RoutedEventArgs e)
		{
            List<UnloadTipsMParamWH> unloadTipsMParamWHList = new List<UnloadTipsMParamWH>();
            try
			{
				#region 获取坐标

				// The station names serve both as the point argument of each position query and as
				// the dictionary keys read below, so a duplicate name would make Add throw.
				List<string> posNameList = new List<string>() {"1号工位", "11号工位", "21号工位", "41号工位" };
				Dictionary<string, AxisPos> tempPosDic = new Dictionary<string, AxisPos>();
				foreach (string posName in posNameList)
				{
					AxisPos posModel = new AxisPos();
					// A null result (reply "-11") is stored as is; the float casts below then
					// throw InvalidOperationException, which lands in the catch, and nothing is
					// sent.
					posModel.xValue = await GetAbsPosition(getAddXYZAxisName("X"), posName);
					posModel.yValue = await GetAbsPosition(getAddXYZAxisName("Y"), posName);
					posModel.zValue = await GetAbsPosition(getAddXYZAxisName("Z"), posName);
					tempPosDic.Add(posName, posModel);
				}


                UnloadTipsMParamWH unloadTipsMParamWH1 = new UnloadTipsMParamWH();
                unloadTipsMParamWH1.xAxisVal = (float)tempPosDic["1号工位"].xValue;
                unloadTipsMParamWH1.yAxisVal = (float)tempPosDic["1号工位"].yValue;
                unloadTipsMParamWH1.zAxisVal = new float[4];
                unloadTipsMParamWH1.zAxisVal[0] = (float)tempPosDic["1号工位"].zValue;
                unloadTipsMParamWH1.zAxisVal[1] = (float)tempPosDic["11号工位"].zValue;
                unloadTipsMParamWH1.zAxisVal[2] = (float)tempPosDic["21号工位"].zValue;
                unloadTipsMParamWH1.zAxisVal[3] = (float)tempPosDic["41号工位"].zValue;
                // Base Z is the last station's Z minus a global calibrated offset, e.g. 50.00 -
                // 5.00 gives 45.00.
                unloadTipsMParamWH1.basezAxisVal = unloadTipsMParamWH1.zAxisVal[3] - Global.InitLightExCalibratedZ;
                unloadTipsMParamWH1.channelCount = 12;
                unloadTipsMParamWH1.channelId = new int[] { 1, 11, 21, 41 };
                unloadTipsMParamWHList.Add(unloadTipsMParamWH1);

                UnloadTipsMParamWH unloadTipsMParamWH2 = new UnloadTipsMParamWH();
                unloadTipsMParamWH2.xAxisVal = (float)tempPosDic["1号工位"].xValue;
                unloadTipsMParamWH2.yAxisVal = (float)tempPosDic["1号工位"].yValue;
                unloadTipsMParamWH2.zAxisVal = new float[4];
                unloadTipsMParamWH2.zAxisVal[0] = (float)tempPosDic["1号工位"].zValue;
                unloadTipsMParamWH2.zAxisVal[1] = (float)tempPosDic["11号工位"].zValue;
                unloadTipsMParamWH2.zAxisVal[2] = (float)tempPosDic["21号工位"].zValue;
                unloadTipsMParamWH2.zAxisVal[3] = (float)tempPosDic["41号工位"].zValue;
                unloadTipsMParamWH2.basezAxisVal = unloadTipsMParamWH2.zAxisVal[3] - Global.InitLightExCalibratedZ;
                unloadTipsMParamWH2.channelCount = 12;
                unloadTipsMParamWH2.channelId = new int[] { 1, 11, 21, 31, 41 };
                unloadTipsMParamWHList.Add(unloadTipsMParamWH2);


                #endregion

                #region 拼接报文

                {
					string pamaMsg = "";
					foreach (UnloadTipsMParamWH unloadTipsMParamWH in unloadTipsMParamWHList)
					{
						// Each record becomes
						// S_BEF(x,y,z0_z1_z2_z3,base,count,id0_id1_id2_id3)E_BEF, and records are
						// appended back to back; for example an x of 12.345 is written "12.35" by
						// the f2 format in the current culture.
						pamaMsg += "S_BEF(";
						pamaMsg += unloadTipsMParamWH.xAxisVal.ToString("f2") + ",";
						pamaMsg += unloadTipsMParamWH.yAxisVal.ToString("f2") + ",";
						pamaMsg += unloadTipsMParamWH.zAxisVal[0].ToString("f2") + "_";
						pamaMsg += unloadTipsMParamWH.zAxisVal[1].ToString("f2") + "_";
						pamaMsg += unloadTipsMParamWH.zAxisVal[2].ToString("f2") + "_";
						pamaMsg += unloadTipsMParamWH.zAxisVal[3].ToString("f2") + ",";
						pamaMsg += unloadTipsMParamWH.basezAxisVal.ToString("f2") + ",";
						pamaMsg += unloadTipsMParamWH.channelCount + ",";
						// Exactly four channel ids, indexes 0 to 3, are written, so each record
						// needs at least four; any further entries are not sent.
						pamaMsg += unloadTipsMParamWH.channelId[0] + "_";
						pamaMsg += unloadTipsMParamWH.channelId[1] + "_";
						pamaMsg += unloadTipsMParamWH.channelId[2] + "_";
						pamaMsg+= unloadTipsMParamWH.channelId[3];
                        pamaMsg += ")E_BEF";
                    }
					// The text is empty only when the list holds no records.
					if (!string.IsNullOrEmpty(pamaMsg))
					{
						// Sends with the request prefix and waits on the reply prefix; whatever
						// comes back is not inspected here.
						await Global.processManager.SendMessagesAsync("BDuploadxy:" + pamaMsg, "BFduploadxy:");
						logger.WriteUiLog("拒收盒量试剂提取的XYZ轴坐标| " + $"拒收盒量试剂提取的XYZ轴坐标 XY{pamaMsg}");
					}
					else
					{
						logger.WriteUiLog("拒收盒量试剂提取：拼接失败" + $"拒收盒量试剂提取的XYZ轴坐标拼接报文失败 {posNameList.FirstOrDefault()}");
					}
				}

				#endregion
			}
			catch (Exception ex)
			{
				// Failures in the handler, including the null cast and a non-numeric reply, are
				// only logged; no message box is shown.
				logger.WriteUiLog("拒收盒量试剂提取：" + $"拒收盒量试剂提取的XYZ轴坐标接踢出现异常！{ex.Message}");
			}
		}

        /// <summary>
        /// 获取实际绝对坐标
        /// </summary>
        private async Task<double?> GetAbsPosition(string axisName, string pointName)
        {
            // The entry's Camp picks the process image used both to send the query and to read its
            // reply.
            Global.DIDictionary.TryGetValue("当前轴绝对坐标", out var plcData);
            // The command is "&GBA(" followed by the axis code and point name, e.g. D1 and the
            // station name for X.
            string command = $"&GBA({axisName},{pointName}";
            Global.processManager.SendMessageAsync(Global.processImages[plcData.Camp], "BDRemoteCommon:" + command);

            // Waits for a reply carrying the BFRemoteCommon: prefix; the 150 and 3000 arguments
            // are passed through as given.
            string abspos = await Global.processManager.GetResponse(Global.processImages[plcData.Camp], 150, "BFRemoteCommon:", 3000);
            // The reply "-11" is turned into null instead of a number.
            if (abspos == "-11")
            {
                return null;
            }
            return Convert.ToDouble(abspos);
        }

        /// <summary>
        /// 名称转换
        /// </summary>
        private string getAddXYZAxisName(string axisName)
        {
            //--Y轴
            if (axisName.ToUpper() == "Y")
            {
                // Matching ignores case: x or X gives D1, y gives D2, z gives D3, p gives D4.
                return "D2";

            }
            //--X轴
            if (axisName.ToUpper() == "X")
            {
                return "D1";
            }
            //--Z轴
            if (axisName.ToUpper() == "Z")
            {
                return "D3";
            }
            //--P轴
            if (axisName.ToUpper() == "P")
            {
                return "D4";
            }
            // Any other name is returned unchanged, e.g. "A" stays "A".
            return axisName;
        }
    }

}
