/*
 * Sets up and drives a calibration user control for the "上料层" arm's left and right grippers and
 * for the SPR and DM grippers on "本进出仓加样", sending every motion through MachineBase.MethodMachine.
 * InitRegion turns the point dictionary into PositionCoord rows and binds one shared list to
 * several views, and InitViewComboBox later unbinds them and resets the text boxes to defaults.
 * GripperRotate and GripperGrip build an axis name from the two combo box selections, then run
 * enable, an optional zero reset, a home offset, a soft position reset, a home-then-move step and
 * soft limits, in that order. GotoPtZero runs a similar sequence for the zj, named and x axes. The
 * SPR and DM buttons share SavedPtPointSpr and SavedPtPointDm, so repeated clicks alternate
 * between two point numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DriverTest.UIView.Common;
using DriverLib.Engine;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_2.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        /// <summary>
        /// Homes the machine, then builds one PositionCoord per inner dictionary of
        /// CommonMethod.GetPtDetail and binds that list to the views. It returns true whenever no
        /// exception is thrown, because no step's result is tested.
        /// </summary>
        private bool InitRegion()
        {
            // Home is issued before any point data is read, so the arm is at home while the lists
            // are being filled.
            var msg = MachineBase.MethodMachine.Home(new HomeMParam());

            var dictPt = CommonMethod.GetPtDetail();
            PositionCoord emp = new PositionCoord();
            // Only ArmId is taken from point 1524's coordinates, and every row built below gets
            // that same ArmId.
            hsmApp.Calib.GetPosCoord(1524, out emp);
            List<PositionCoord> ls = new List<PositionCoord>();
            // Outer keys are point labels such as "PT1523", and each value is a list of
            // dictionaries that must hold "name" and "id" entries.
            foreach (var v in dictPt)
            {
                List<Dictionary<string, string>> lsDic = v.Value;
                foreach (var dic in lsDic)
                {
                    // Region comes from "name", Area_Id from "id", and ptPoint from the key with
                    // "PT" removed, so "PT1523" gives 1523. A missing key throws
                    // KeyNotFoundException, and text that is not an integer makes Convert.ToInt32
                    // throw FormatException. X, Y, Z and SafetyPoint all start at 0.
                    PositionCoord p = new PositionCoord
                    {
                        ArmId = Convert.ToInt32(emp.ArmId.ToString()),
                        Region = dic["name"].ToString(),
                        Area_Id = Convert.ToInt32(dic["id"].ToString()),
                        ptPoint = Convert.ToInt32(v.Key.ToString().Replace("PT", "")),
                        SafetyPoint = Convert.ToInt32(0),
                        X = 0,
                        Y = 0,
                        Z = 0
                    };
                    ls.Add(p);
                }
            }
            // The same list instance becomes the ItemsSource of posDataGrid, posSampleComboBox and
            // the three list views below, so all five controls show the same PositionCoord
            // objects.
            posDataGrid.ItemsSource = ls;
            posSampleComboBox.ItemsSource = ls;


            // GripperRotate, GripperGrip and ScanGripperPlatePostion test
            // armIdComboBox.SelectedItem, and the first two compare it with "左夹爪" to choose the
            // "L"/"left" or "R"/"right" branch.
            armIdComboBox.ItemsSource = new List<string>() { "左夹爪", "右夹爪"};

            // Bind data source
            listviewRgripperPlate.ItemsSource = ls;
            listviewLgripperPlate.ItemsSource = ls;
            listviewPlate.ItemsSource = ls;


            // Runs after all the bindings above have been set.
            InitializeImages(2);

            // The first two characters of the selected layer text go into axis and property names
            // in GripperRotate and GripperGrip. For example, "左料层" gives "左料", so the left
            // gripper's axis becomes "L左料".
            idArmComboBox.ItemsSource = new List<string>() { "右料层","左料层"};

            // Returns true once the bindings are in place.
            return true;
        }
        /// <summary>
        /// Joins every list in the GetPtGripper dictionary's values into one flat list with
        /// SelectMany and returns true. No control is bound to that list here.
        /// </summary>
        private bool InitGripperRegion()
        {
            var dictPt = CommonMethod.GetPtGripper();
            // For example, values holding two lists of three coordinates each give six items.
            List<PositionCoord> ls = dictPt.Values.SelectMany(x => x).ToList();

            return true;
        }
        /// <summary>
        /// Clears the five bindings that InitRegion set, then resets the calibration text boxes
        /// when a layer is selected and the configuration text boxes when a gripper is selected.
        /// Without a selection it refills that combo box's items instead. It always returns true.
        /// </summary>
        public bool InitViewComboBox() {
            // With ItemsSource set to null these controls stay empty until InitRegion binds the
            // list again.
            posDataGrid.ItemsSource = null;
            listviewPlate.ItemsSource = null;

            posSampleComboBox.ItemsSource = null;
            listviewRgripperPlate.ItemsSource = null;

            listviewLgripperPlate.ItemsSource = null;

            #region 清空标定界面

            // The resets below run only when a layer is chosen.
            if (idArmComboBox.SelectedItem != null)
            {
           
                // Rotation boxes go back to "0".
                GripperRotateBox.Text = "0";
                Ls_GripperRotateBox.Text = "0";

                idGripperGripBox.Text = "0";
                idGripperRotateBox.Text = "0";


                // Grip boxes go back to "0".
                GripperGripBox.Text = "0";
                LS_GripperGripBox.Text = "0";
                LM_GripperGripBox.Text = "0";

                // GripperGripBox is written again in the configuration block and once more from
                // idGripperGripBox at the end of this method, so the value it keeps is the last of
                // these writes.
                GripperGripBox.Text = "0";

                // Spacing defaults are written as text: "35" for idZJothSpace and "7.5" for
                // idZSampleSpace.
                idZJothSpace.Text = "35";
                idZSampleSpace.Text = "7.5";

            }
            else
            {
                // With no selection, this box's items become the layer names, as InitRegion
                // sets them.
                idArmComboBox.ItemsSource = new List<string>() {  "右料层","左料层" };
            }
            #endregion

            #region 清空配置界面

            // These configuration defaults are written only while a gripper is selected.
            if (armIdComboBox.SelectedItem != null)
            {
                // Grip position "0", grip speed "40" and grip width "21" for the grps group; the
                // sp group further down gets the same three values.
                grpsGripBox.Text = "0";
                grpsGripSpeedBox.Text = "40";
                grpsWGripBox.Text = "21";

                // Rotation step "1", with rotation limits of "28.5" and "-28.5".
                grperRotateBox.Text = "1";

                grperRotatePosBox.Text = "28.5";
                grperRotateNegBox.Text = "-28.5";

                // For grIdRotateBox, ScanGripperPlatePostion reads its selected item as an
                // integer: "0" starts both-gripper scanning, "1" uses the first labware list, and
                // 2 or more uses the second.
                grIdRotateBox.Text = "1";
                grIdRotatePosBox.Text = "45";
                grIdRotateNegBox.Text = "0";

                // idSStoreBox is first set to "25" here and later to "8" in this same block, so it
                // ends up showing "8".
                GStoreBox.Text = "25";
                idSStoreBox.Text = "25";

                spGripBox.Text = "0";
                spGripSpeedBox.Text = "40";
                spWGripBox.Text = "21";

                GripperGripBox.Text = "0";
                idGPlateBox.Text = "0";

                // Width fields go back to "0".
                idWGripperGripBox.Text = "0";
                idWidGPlateBox.Text = "0";

                GripperLIPlateBox.Text = "0";

                // Store spacing default "8", matching the final value of idSStoreBox.
                SGripperStoreBox.Text = "8";

                idSStoreBox.Text = "8";
            }
            else
            {
                // These items are the layer names, so none of them equals "左夹爪". If one is picked,
                // GripperRotate and GripperGrip take their "R"/"right" branch.
                armIdComboBox.ItemsSource = new List<string>() { "右料层", "左料层" };
            }

            #endregion

            // Copies the id boxes into the main boxes. For example, after a reset with a layer
            // selected, GripperGripBox and GripperRotateBox both end up as "0".
            if (idGripperGripBox != null && GripperGripBox != null)
            {
                GripperGripBox.Text = idGripperGripBox.Text;
            }
            if (idGripperRotateBox != null && GripperRotateBox != null)
            {
                GripperRotateBox.Text = idGripperRotateBox.Text;
            }
            // Always returns true; no step above reports a failure.
            return true;

        }


        /// <summary>
        /// Maps a gripper name to position keys, each holding a PositionCoord with only ptPoint
        /// filled in. Both grippers list the same two keys with ptPoint 36 and 1523, the same point
        /// numbers that SPRGoto and DMDGoto look up.
        /// </summary>
        private Dictionary<string, Dictionary<string, PositionCoord>> allPositions = new Dictionary<string, Dictionary<string, PositionCoord>>
        {

            {
                
                "左夹爪", new Dictionary<string, PositionCoord>
                {//库位1
                    { "除冰_除冰_spr", new PositionCoord { ptPoint=36 } },//光源1
                    { "除冰_除冰_dmd", new PositionCoord { ptPoint=1523 } },//光源2
                }
            },
            {
                "右夹爪", new Dictionary<string, PositionCoord>
                {//库位2
                    { "除冰_除冰_spr", new PositionCoord { ptPoint=36 } },//光源1
                    { "除冰_除冰_dmd", new PositionCoord { ptPoint=1523 } }//光源2
                }
            }
        };

        /// <summary>
        /// 夹爪运动位置  手爪0 夹爪 1 
        /// </summary>
        private bool VperatePosition(string armType,string idStr, PositionCoord p, float speed, int acceleration, bool armFlag,string bianhao, int safetypoint = 0)
        {
            // result starts true, so the Move command is always sent. armType "left" selects "左夹爪"
            // and any other value selects "右夹爪". The target is p.ptPoint, not p's X/Y/Z.
            bool? result;
            result = true;
            if (result == true)
            {
                // Arm is the literal "上料层" rather than the Deviceconfig lookup used by
                // GripperRotate. PositionName carries idStr only as a label next to the numeric
                // target.
                var msg = MachineBase.MethodMachine.Move(new MovetoPositionMParam
                {
                    Arm = "上料层",
                    ArmName = armType == "left" ? "左夹爪" : "右夹爪",
                    PositionName = idStr,
                    TargetPosition = p.ptPoint,
                    Speed = (float)speed,//速度
                    Acc = acceleration,//加速度
                    PositionModifyFlag = armFlag,//是否修正
                });
                // Success requires both a non-empty msg.ToString() and an HxResult reporting
                // ResultType.OK. A null msg throws NullReferenceException, and a msg that is not
                // an HxResult throws InvalidCastException.
                result = !string.IsNullOrEmpty(msg.ToString()) ? ((HxResult)msg).Result == ResultType.OK ? true : false : false;
            }
            return result.Value;
        }

        /// <summary>
        /// Enables the axes, resets zero for the left or right gripper, homes and moves zj to
        /// location.Z, the named axis to location.ResLM and x to location.X, then writes X and Z
        /// soft limits. Each failing step only clears flag, so every later step still runs, and the
        /// caller learns only whether any step failed.
        /// </summary>
        private bool GotoPtZero(string armType, PositionCoord location, string axis)
        {
            // flag can only go from true to false; no later step restores it.
            bool flag = true;
            #region enableAxess
            // zj and X are enabled every time; the enable results are not tested.
            var msg = MachineBase.MethodMachine.EnableAxis(new EnableAxisMParam
            {
                Arm = "上料层",//分析仪机械臂 生化分析仪没有这个参数。。指定哪个机械臂去执行命令
                AxisName = "zj",//轴名称
                Enable = true//使能 还是下使能
            });

            var msg2 = MachineBase.MethodMachine.EnableAxis(new EnableAxisMParam
            {
                Arm = "上料层",//分析仪机械臂 生化分析仪没有这个参数。。指定哪个机械臂去执行命令
                AxisName = "X",//轴名称
                Enable = true//使能 还是下使能
            });

            // The named axis is enabled only when it is not "LM". When ScanGripperPlatePostion
            // passes "zj", that axis is simply enabled a second time.
            if (axis != "LM")
            {
                var msg4 = MachineBase.MethodMachine.EnableAxis(new EnableAxisMParam
                {
                    Arm = "上料层",//分析仪机械臂 生化分析仪没有这个参数。。指定哪个机械臂去执行命令
                    AxisName = axis,
                    Enable = true//使能 还是下使能
                });
            }

            #endregion
            // The move targets below (Z, ResLM, X) are location's own X/Z/ResLM, the coordinates
            // that the callers build.
            PositionCoord p = location;

            // ResetAxisZero is sent only for "left" (axes x, lzj and the named axis) or "right"
            // (x, rzj and the named axis). For any other armType, such as "gripper", msg still
            // holds the X enable result, and that result is what the next check reads.
            if (armType == "left")
            {
                msg = MachineBase.MethodMachine.ResetAxisZero(new ResetAxisZeroMParam
                {
                    Arm = "上料层",//机械臂名称
                    ArmFlag = new Dictionary<string, List<string>>() { { "spl", new List<string>() { "left" } } },//左右夹爪 确认
                    Axis = new string[] { "x", "lzj", axis }
                });
            }
            else if (armType == "right")
            {
                msg = MachineBase.MethodMachine.ResetAxisZero(new ResetAxisZeroMParam
                {
                    Arm = "上料层",//机械臂名称
                    ArmFlag = new Dictionary<string, List<string>>() { { "spl", new List<string>() { "right" } } },//左右夹爪 确认
                    Axis = new string[] { "x", "rzj", axis }
                });
            }

            // The reset, offset and ConfigAxis steps are checked against ResultType.True, while
            // the three home-then-move calls are checked against ResultType.OK.
            var ret = (HxResult)msg;
            if (ret.Result != ResultType.True)
            {
                flag = false;
            }

            #region 设置回零参数
            // The x offset result is replaced by the next call, so the following check covers only
            // the named axis's offset.
            msg = MachineBase.MethodMachine.SetHomeOffset(new SetHomeOffsetMParam
            {
                Arm = "上料层",//机械臂名称
                Axis = new string[1] { "x" },
                Value = new float[1] { 0 }//对应轴的偏移量
            });

            msg = MachineBase.MethodMachine.SetHomeOffset(new SetHomeOffsetMParam
            {
                Arm = "上料层",//机械臂名称
                Axis = new string[1] { axis },
                Value = new float[1] { 0 }//对应轴的偏移量
            });

            // Zero offsets mean homing ends exactly on each axis's home switch.
            ret = (HxResult)msg;
            if (ret.Result != ResultType.True)
            {
                flag = false;
            }
            #endregion
            #region 回零step

            #region x

            // The first of three home-then-move calls works on zj. It homes at 80 start and 20 end
            // speed, then moves to absolute p.Z at speed 80. Positive is 1 only for a negative
            // target, so p.Z = -3 gives 1 and p.Z = 10 gives 0. The Flag side is "left" whichever
            // armType was passed.
            msg = MachineBase.MethodMachine.MethodHardSync(new MethodHardSyncMParam
            {
                Arm = "上料层",//机械臂名称  
                Method = new string[2] { "回零", "移动" },//需要执行的工步动作 targetPostition是他的参数 必须和一起调用
                ArmFlag = new bool[2] { false, false },
                Params = new Dictionary<string, object>
                           {
                                {"回零",new Dictionary<string, object>()  //顺序 归零 不需要这些参数    转台轴是0  X轴是1  若有其他顺序 向后顺延一位
                                {
                                    { "Axis",new string[] { "zj" } },
                                    { "Speed",new List<List<float>>(){ new List<float>(){ 80},new List<float>() { 20 } } },//每个轴的速度 初速度，末速度
                                    { "Higher", true },//以高电平为准
                                    { "Positive", false },//正方向
                                    { "AxisOffset", 0 }
                                } },
                                {"移动",new Dictionary<string, object>()  //顺序 归零 不需要这些参数    转台轴是0  X轴是1  若有其他顺序 向后顺延一位
                                {
                                    { "Axis",new string[] { "zj" } },
                                    {
                                       "Flag",new Dictionary<string,List<string> > (){ {"spl",new List<string>(){ "left" } } }//左右夹爪
                                    },
                                    {
                                            "TargetPosition",new List<List<float> >(){ new List<float>(){ p.Z },new List<float>(){ } }
                                    },
                                    {
                                            "Speed",new List<List<float> >(){ new List<float>(){ 80 },new List<float>(){ } }
                                    },
                                    {
                                            "Positive",new List<List<float> >(){ new List<float>(){ p.Z < 0?1:0 },new List<float>(){ } }
                                    },
                                    {
                                        "Absolute",true//true使用绝对坐标系，false表示相对量
                                    },
                                    {
                                            "Strict",true//false不会触发超时，true会触发超时
                                    },
                                    {
                                            "Specified",30
                                    }
                                } }
                           }
            });

            // A non-OK result clears flag, but the named axis and x are still homed afterwards.
            ret = (HxResult)msg;
            if (ret.Result != ResultType.OK)
            {
                flag = false;
            }


            // The second call homes the named axis and moves it to p.ResLM, with the same speeds,
            // sign rule, 30 timeout value and "left" Flag. On the "LM" path this axis was not
            // enabled above.
            msg = MachineBase.MethodMachine.MethodHardSync(new MethodHardSyncMParam
            {
                Arm = "上料层",//机械臂名称  
                Method = new string[2] { "回零", "移动" },//需要执行的工步动作 targetPostition是他的参数 必须和一起调用
                ArmFlag = new bool[2] { false, false },
                Params = new Dictionary<string, object>
                           {
                                {"回零",new Dictionary<string, object>()  //顺序 归零 不需要这些参数    转台轴是0  X轴是1  若有其他顺序 向后顺延一位
                                {
                                    { "Axis",new string[] { axis } },
                                    { "Speed",new List<List<float>>(){ new List<float>(){ 80},new List<float>() { 20 } } },//每个轴的速度 初速度，末速度
                                    { "Higher", true },//以高电平为准
                                    { "Positive", false },//正方向
                                    { "AxisOffset", 0 }
                                } },
                                {"移动",new Dictionary<string, object>()  //顺序 归零 不需要这些参数    转台轴是0  X轴是1  若有其他顺序 向后顺延一位
                                {
                                    { "Axis",new string[] { axis } },
                                    {
                                       "Flag",new Dictionary<string,List<string> > (){ {"spl",new List<string>(){ "left" } } }//左右夹爪
                                    },
                                    {
                                            "TargetPosition",new List<List<float> >(){ new List<float>(){ p.ResLM },new List<float>(){ } }
                                    },
                                    {
                                            "Speed",new List<List<float> >(){ new List<float>(){ 80 },new List<float>(){ } }
                                    },
                                    {
                                            "Positive",new List<List<float> >(){ new List<float>(){ p.ResLM < 0?1:0 },new List<float>(){ } }
                                    },
                                    {
                                        "Absolute",true//true使用绝对坐标系，false表示相对量
                                    },
                                    {
                                            "Strict",true//false不会触发超时，true会触发超时
                                    },
                                    {
                                            "Specified",30
                                    }
                                } }
                           }
            });

            // Failure of this step also clears flag without stopping the sequence.
            ret = (HxResult)msg;
            if (ret.Result != ResultType.OK)
            {
                flag = false;
            }
            // x is homed and moved last, to p.X, after zj and the named axis.
            msg = MachineBase.MethodMachine.MethodHardSync(new MethodHardSyncMParam
            {
                Arm = "上料层",//机械臂名称  
                Method = new string[2] { "回零", "移动" },//需要执行的工步动作 targetPostition是他的参数 必须和一起调用
                ArmFlag = new bool[2] { false, false },
                Params = new Dictionary<string, object>
                           {
                                {"回零",new Dictionary<string, object>()  //顺序 归零 不需要这些参数    转台轴是0  X轴是1  若有其他顺序 向后顺延一位
                                {
                                    { "Axis",new string[] { "x" } },
                                    { "Speed",new List<List<float>>(){ new List<float>(){ 80},new List<float>() { 20 } } },//每个轴的速度 初速度，末速度
                                    { "Higher", true },//以高电平为准
                                    { "Positive", false },//正方向
                                    { "AxisOffset", 0 }
                                } },
                                {"移动",new Dictionary<string, object>()  //顺序 归零 不需要这些参数    转台轴是0  X轴是1  若有其他顺序 向后顺延一位
                                {
                                    { "Axis",new string[] { "x" } },
                                    {
                                       "Flag",new Dictionary<string,List<string> > (){ {"spl",new List<string>(){ "left" } } }//左右夹爪
                                    },
                                    {
                                            "TargetPosition",new List<List<float> >(){ new List<float>(){ p.X },new List<float>(){ } }
                                    },
                                    {
                                            "Speed",new List<List<float> >(){ new List<float>(){ 80 },new List<float>(){ } }
                                    },
                                    {
                                            "Positive",new List<List<float> >(){ new List<float>(){ p.X < 0?1:0 },new List<float>(){ } }
                                    },
                                    {
                                        "Absolute",true//true使用绝对坐标系，false表示相对量
                                    },
                                    {
                                            "Strict",true//false不会触发超时，true会触发超时
                                    },
                                    {
                                            "Specified",30
                                    }
                                } }
                           }
            });

            ret = (HxResult)msg;
            if (ret.Result != ResultType.OK)
            {
                flag = false;
            }
            #endregion
            #endregion
            #region 取消回零参数
            // The x home offset is written as 0 again, the same value it was given before homing.
            msg = MachineBase.MethodMachine.SetHomeOffset(new SetHomeOffsetMParam
            {
                Arm = "上料层",//机械臂名称
                Axis = new string[1] { "x" },
                Value = new float[1] { 0 }//对应轴的偏移量
            });

            ret = (HxResult)msg;
            if (ret.Result != ResultType.True)
            {
                flag = false;
            }
            #endregion
            #region 设置软限位

            // X soft limits are fixed at 6 and 747 whatever location holds.
            msg = MachineBase.MethodMachine.ConfigAxis(new ConfigAxisConfig
            {
                PropName = "SpliMin_X",//设置为零位,回退值，走到设定负坐标相对位置
                Value = 6
            });
            // Checked against ResultType.True, like the other ConfigAxis steps.
            ret = (HxResult)msg;
            if (ret.Result != ResultType.True)
            {
                flag = false;
            }

            msg = MachineBase.MethodMachine.ConfigAxis(new ConfigAxisConfig
            {
                PropName = "SpliMax_X",//设置为零位,回退值，走到设定正坐标相对位置
                Value = 747
            });
            ret = (HxResult)msg;
            if (ret.Result != ResultType.True)
            {
                flag = false;
            }


            // The Z property suffix is "L" only for armType "left". "right" and "gripper" both
            // write SpliMin_Z_R and SpliMax_Z_R.
            msg = MachineBase.MethodMachine.ConfigAxis(new ConfigAxisConfig
            {
                PropName = "SpliMin_Z_" + (armType == "left" ? "L" : "R"),//设置为零位,回退值，走到设定负坐标相对位置
                Value = 6
            });
            ret = (HxResult)msg;
            if (ret.Result != ResultType.True)
            {
                flag = false;
            }

            msg = MachineBase.MethodMachine.ConfigAxis(new ConfigAxisConfig
            {
                PropName = "SpliMax_Z_" + (armType == "left" ? "L" : "R"),//设置为零位,回退值，走到设定正坐标相对位置
                Value = 747
            });
            ret = (HxResult)msg;
            if (ret.Result != ResultType.True)
            {
                flag = false;
            }


            #endregion

            // true only if every checked step succeeded.
            return flag;
        }

        /// <summary>
        /// 旋转夹爪
        /// </summary>
        /// <param name="angle"></param>
        /// <returns></returns>
        private bool GripperRotate(float angle, bool isHome = true, string seqName = "idGripper")
        {
            // One speed value is used for the homing start and end speeds, the move speed and the
            // timeout formula below.
            float speed = 30f;

            // Both a gripper and a layer must be selected; otherwise a message is shown and false
            // is returned before any command is sent.
            if (armIdComboBox.SelectedItem == null || idArmComboBox.SelectedItem == null)
            {
                MessageBox.Show(ResxHelper.GetDescription("PleaseSelectClamp"));
                return false;
            }

            // Arm comes from Deviceconfig["上料层"]. The axis is "L" or "R" plus the layer's first
            // two characters, so "左夹爪" with "右料层" gives "L右料". Layer text shorter than two
            // characters makes Substring throw ArgumentOutOfRangeException.
            var msg = MachineBase.MethodMachine.EnableAxis(new EnableAxisMParam
            {
                Arm = UdsLocalHelper.DeviceInfo.Deviceconfig["上料层"].ToString(),//分析仪机械臂 生化分析仪没有这个参数。。指定哪个机械臂去执行命令
                AxisName = armIdComboBox.SelectedItem.ToString() == "左夹爪" ? "L" + idArmComboBox.SelectedItem.ToString().Substring(0, 2) : "R" + idArmComboBox.SelectedItem.ToString().Substring(0, 2),//轴名称
                Enable = true//使能 还是下使能
            });

            // The enable must return OK; any other result stops here with the EnableFailed
            // message.
            var ret = (HxResult)msg;
            if (ret.Result != ResultType.OK)
            {
                MessageBox.Show(DriverTest.ResxHelper.GetDescription("EnableFailed"));
                return false;
            }

            // With isHome false the zero reset is skipped and the sequence goes straight to the
            // home offset.
            if (isHome)
            {
                msg = MachineBase.MethodMachine.ResetAxisZero(new ResetAxisZeroMParam
                {
                    Arm = UdsLocalHelper.DeviceInfo.Deviceconfig["上料层"].ToString(),//机械臂名称
                    ArmFlag = new Dictionary<string, List<string>>() { { "spl", new List<string>() { armIdComboBox.SelectedItem.ToString() == "左夹爪" ? "left" : "right" } } },//左右夹爪 确认
                    Axis = new string[] { armIdComboBox.SelectedItem.ToString() == "左夹爪" ? "L" + idArmComboBox.SelectedItem.ToString().Substring(0, 2) : "R" + idArmComboBox.SelectedItem.ToString().Substring(0, 2) }
                });

                // The reset must return ResultType.True, or the method returns false without a
                // message.
                ret = (HxResult)msg;
                if (ret.Result != ResultType.True)
                {
                    return false;
                }
            }

            //设置回零参数
            msg = MachineBase.MethodMachine.SetHomeOffset(new SetHomeOffsetMParam
            {
                Arm = UdsLocalHelper.DeviceInfo.Deviceconfig["上料层"].ToString(),//机械臂名称
                Axis = new string[1] { armIdComboBox.SelectedItem.ToString() == "左夹爪" ? "L" + idArmComboBox.SelectedItem.ToString().Substring(0, 2) : "R" + idArmComboBox.SelectedItem.ToString().Substring(0, 2) },
                Value = new float[1] { 0 }//对应转动轴的偏移量
            });

            // A non-True offset result ends the method before any motion.
            ret = (HxResult)msg;
            if (ret.Result != ResultType.True)
            {
                return false;
            }

            // Sets the software position of the same axis to 0, for example
            // BenchTable.Pos["L右料"]=0, before the home-then-move call.
            msg = MachineBase.MethodMachine.SetSoftState(new SetSoftStateParam
            {
                Message = armIdComboBox.SelectedItem.ToString() == "左夹爪" ?
                   $"BenchTable.Pos[\"L{idArmComboBox.SelectedItem.ToString().Substring(0, 2)}\"]=0" :
                   $"BenchTable.Pos[\"R{idArmComboBox.SelectedItem.ToString().Substring(0, 2)}\"]=0"
            });

            // Homes the axis at speed 30 and then moves it to the absolute angle. Positive is 1
            // when angle <= 2. The Specified timeout value is angle * 30 + 30, so angle 10 gives
            // 330 and angle 0 gives 30. msg is reassigned by the ConfigAxis call before any check.
            msg = MachineBase.MethodMachine.MethodHardSync(new MethodHardSyncMParam
            {
                Arm = UdsLocalHelper.DeviceInfo.Deviceconfig["上料层"].ToString(),//机械臂名称
                Method = new string[2] { "回零", "移动" },//需要执行的工步动作 targetPostition是他的参数 必须和一起调用
                ArmFlag = new bool[2] { false, false },
                Params = new Dictionary<string, object>
                {
                    {"回零",new Dictionary<string, object>()  //顺序 归零 不需要这些参数    转台轴是0  X轴是1  若有其他顺序 向后顺延一位
                    {
                        { "Axis",new string[] { armIdComboBox.SelectedItem.ToString() == "左夹爪" ? "L" + idArmComboBox.SelectedItem.ToString().Substring(0, 2) : "R" + idArmComboBox.SelectedItem.ToString().Substring(0, 2) } },
                        { "Speed",new List<List<float>>(){ new List<float>(){ speed },new List<float>() { speed } } },//每个轴的速度 初速度，末速度
                        { "Higher", true },//以高电平为准
                        { "Positive", false },//正方向
                        { "AxisOffset", 0 }
                    } },
                    {"移动",new Dictionary<string, object>()  //顺序 归零 不需要这些参数    转台轴是0  X轴是1  若有其他顺序 向后顺延一位
                    {
                        { "Axis",new string[] { armIdComboBox.SelectedItem.ToString() == "左夹爪" ? "L" + idArmComboBox.SelectedItem.ToString().Substring(0, 2) : "R" + idArmComboBox.SelectedItem.ToString().Substring(0, 2) } },
                        {
                           "Flag",new Dictionary<string,List<string> > (){ {"spl",new List<string>() { armIdComboBox.SelectedItem.ToString() == "左夹爪" ? "left" : "right" } } }//左右夹爪
                        },
                        {
                                "TargetPosition",new List<List<float> >(){ new List<float>(){ (float)angle },new List<float>(){ } }
                        },
                        {
                                "Speed",new List<List<float> >(){ new List<float>(){ speed},new List<float>(){ } }
                        },
                        {
                                "Positive",new List<List<float> >(){ new List<float>(){ angle<=2?1:0 },new List<float>(){ 0 } }
                        },
                        {
                                "Absolute",true//true使用绝对坐标系，false表示相对量
                        },
                        {
                                "Strict",true//false不会触发超时，true会触发超时
                        },
                        {
                                "Specified",angle * speed + 30
                        }
                    } }
                }
            });


            // Soft limits are named SpliMin_<two layer characters>_L or _R. seqName "idStore"
            // gives -366 and 366, while the default "idGripper" and any other value give -65 and
            // 65.
            msg = MachineBase.MethodMachine.ConfigAxis(new ConfigAxisConfig
            {
                PropName = armIdComboBox.SelectedItem.ToString() == "左夹爪" ?
                $"SpliMin_{idArmComboBox.SelectedItem.ToString().Substring(0, 2)}_L" : $"SpliMin_{idArmComboBox.SelectedItem.ToString().Substring(0, 2)}_R",//设置为零位,回退值，走到设定负坐标相对位置
                Value = seqName == "idStore" ? -366 : -65
            });
            // Each limit write must return ResultType.True or the method returns false.
            ret = (HxResult)msg;
            if (ret.Result != ResultType.True)
            {
                return false;
            }

            msg = MachineBase.MethodMachine.ConfigAxis(new ConfigAxisConfig
            {
                PropName = armIdComboBox.SelectedItem.ToString() == "左夹爪" ?
                $"SpliMax_{idArmComboBox.SelectedItem.ToString().Substring(0, 2)}_L" : $"SpliMax_{idArmComboBox.SelectedItem.ToString().Substring(0, 2)}_R",//设置为零位,回退值，走到设定正坐标相对位置
                Value = seqName == "idStore" ? 366 : 65
            });
            ret = (HxResult)msg;
            if (ret.Result != ResultType.True)
            {
                return false;
            }
            // Reaching here means enable, the optional reset, the offset and both limit writes all
            // succeeded.
            return true;
        }
      

        /// <summary>
        /// 收回/伸出夹爪指
        /// </summary>
        /// <returns></returns>
        private bool GripperGrip(float distance, bool isHome = true, string seqName = "idGripper")
        {
            // A speed of 15 drives homing, the move and the timeout, so it is half the rotation
            // speed.
            float speed = 15f;
            // Needs the same two selections as GripperRotate, and nothing moves without them.
            if (armIdComboBox.SelectedItem == null || idArmComboBox.SelectedItem == null)
            {
                MessageBox.Show(ResxHelper.GetDescription("PleaseSelectClamp"));
                return false;
            }
            // The axis name is built as in GripperRotate, so rotation and grip commands for one
            // selection go to the same "L"/"R" + layer axis.
            var msg = MachineBase.MethodMachine.EnableAxis(new EnableAxisMParam
            {
                Arm = UdsLocalHelper.DeviceInfo.Deviceconfig["上料层"].ToString(),//分析仪机械臂 生化分析仪没有这个参数。。指定哪个机械臂去执行命令
                AxisName = armIdComboBox.SelectedItem.ToString() == "左夹爪" ? "L" + idArmComboBox.SelectedItem.ToString().Substring(0, 2) : "R" + idArmComboBox.SelectedItem.ToString().Substring(0, 2),//轴名称
                Enable = true//使能 还是下使能
            });

            // A failed enable shows the EnableFailed message and returns false.
            var ret = (HxResult)msg;
            if (ret.Result != ResultType.OK)
            {
                MessageBox.Show(DriverTest.ResxHelper.GetDescription("EnableFailed"));
                return false;
            }

            // isHome false skips ResetAxisZero.
            if (isHome)
            {
                msg = MachineBase.MethodMachine.ResetAxisZero(new ResetAxisZeroMParam
                {
                    Arm = UdsLocalHelper.DeviceInfo.Deviceconfig["上料层"].ToString(),//机械臂名称
                    ArmFlag = new Dictionary<string, List<string>>() { { "spl", new List<string>() { armIdComboBox.SelectedItem.ToString() == "左夹爪" ? "left" : "right" } } },//左右夹爪 确认
                    Axis = new string[] { armIdComboBox.SelectedItem.ToString() == "左夹爪" ? "L" + idArmComboBox.SelectedItem.ToString().Substring(0, 2) : "R" + idArmComboBox.SelectedItem.ToString().Substring(0, 2) }
                });

                // A non-True reset ends the method quietly.
                ret = (HxResult)msg;
                if (ret.Result != ResultType.True)
                {
                    return false;
                }
            }

            //设置回零参数
            msg = MachineBase.MethodMachine.SetHomeOffset(new SetHomeOffsetMParam
            {
                Arm = UdsLocalHelper.DeviceInfo.Deviceconfig["上料层"].ToString(),//机械臂名称
                Axis = new string[1] { armIdComboBox.SelectedItem.ToString() == "左夹爪" ? "L" + idArmComboBox.SelectedItem.ToString().Substring(0, 2) : "R" + idArmComboBox.SelectedItem.ToString().Substring(0, 2) },
                Value = new float[1] { 0 }//对应轴的偏移量
            });

            // The offset must be True before the soft position reset and motion.
            ret = (HxResult)msg;
            if (ret.Result != ResultType.True)
            {
                return false;
            }

            // Zeroes the software position of the axis before the home-then-move step.
            msg = MachineBase.MethodMachine.SetSoftState(new SetSoftStateParam
            {
                Message = armIdComboBox.SelectedItem.ToString() == "左夹爪" ?
                   $"BenchTable.Pos[\"L{idArmComboBox.SelectedItem.ToString().Substring(0, 2)}\"]=0" :
                   $"BenchTable.Pos[\"R{idArmComboBox.SelectedItem.ToString().Substring(0, 2)}\"]=0"
            });

            // Homes the axis, then moves it to the absolute distance. Positive is 1 when distance
            // <= 15. The timeout value is distance * 15 + 30, so distance 20 gives 330.
            msg = MachineBase.MethodMachine.MethodHardSync(new MethodHardSyncMParam
            {
                Arm = UdsLocalHelper.DeviceInfo.Deviceconfig["上料层"].ToString(),//机械臂名称
                Method = new string[2] { "回零", "移动" },//需要执行的工步动作 targetPostition是他的参数 必须和一起调用
                ArmFlag = new bool[2] { false, false },
                Params = new Dictionary<string, object>
                {
                    {"回零",new Dictionary<string, object>()  //顺序 归零 不需要这些参数    转台轴是0  X轴是1  若有其他顺序 向后顺延一位
                    {
                        { "Axis",new string[] { armIdComboBox.SelectedItem.ToString() == "左夹爪" ? "L" + idArmComboBox.SelectedItem.ToString().Substring(0, 2) : "R" + idArmComboBox.SelectedItem.ToString().Substring(0, 2) } },
                        { "Speed",new List<List<float>>(){ new List<float>(){ speed},new List<float>() { speed } } },//每个轴的速度 初速度，末速度
                        { "Higher", true },//以高电平为准
                        { "Positive", false },//正方向
                        { "AxisOffset", 0 }
                    } },
                    {"移动",new Dictionary<string, object>()  //顺序 归零 不需要这些参数    转台轴是0  X轴是1  若有其他顺序 向后顺延一位
                    {
                        { "Axis",new string[] { armIdComboBox.SelectedItem.ToString() == "左夹爪" ? "L" + idArmComboBox.SelectedItem.ToString().Substring(0, 2) : "R" + idArmComboBox.SelectedItem.ToString().Substring(0, 2) } },
                        {
                           "Flag",new Dictionary<string,List<string> > (){ {"spl",new List<string>() { armIdComboBox.SelectedItem.ToString() == "左夹爪" ? "left" : "right" } } }//左右夹爪
                        },
                        {
                                "TargetPosition",new List<List<float> >(){ new List<float>(){ distance },new List<float>(){ } }
                        },
                        {
                                "Speed",new List<List<float> >(){ new List<float>(){ speed},new List<float>(){ } }
                        },
                        {
                                "Positive",new List<List<float> >(){ new List<float>(){ distance<=15?1:0 },new List<float>(){ 0 } }
                        },
                        {
                                "Absolute",true//true使用绝对坐标系，false表示相对量
                        },
                        {
                                "Strict",true//false不会触发超时，true会触发超时
                        },
                        {
                                "Specified",distance * speed + 30
                        }
                    } }
                }
            });

            // The limits are the same as GripperRotate's: ±366 for "idStore", otherwise ±65, on
            // the property for the selected side.
            msg = MachineBase.MethodMachine.ConfigAxis(new ConfigAxisConfig
            {
                PropName = armIdComboBox.SelectedItem.ToString() == "左夹爪" ?
                $"SpliMin_{idArmComboBox.SelectedItem.ToString().Substring(0, 2)}_L" : $"SpliMin_{idArmComboBox.SelectedItem.ToString().Substring(0, 2)}_R",//设置为零位,回退值，走到设定负坐标相对位置
                Value = seqName == "idStore" ? -366 : -65
            });
            // A failed minimum-limit write skips the maximum-limit write.
            ret = (HxResult)msg;
            if (ret.Result != ResultType.True)
            {
                return false;
            }

            msg = MachineBase.MethodMachine.ConfigAxis(new ConfigAxisConfig
            {
                PropName = armIdComboBox.SelectedItem.ToString() == "左夹爪" ?
                $"SpliMax_{idArmComboBox.SelectedItem.ToString().Substring(0, 2)}_L" : $"SpliMax_{idArmComboBox.SelectedItem.ToString().Substring(0, 2)}_R",//设置为零位,回退值，走到设定正坐标相对位置
                Value = seqName == "idStore" ? 366 : 65
            });
            ret = (HxResult)msg;
            if (ret.Result != ResultType.True)
            {
                return false;
            }

            // true once both soft limits are accepted.
            return true;
        }

        /// <summary>
        /// Rejects typed text unless it is digits with at most one dot; e.Handled = true blocks the
        /// keystroke. Only the newly typed text is matched, so a "-" can never be entered, while
        /// "5" or "." each pass on their own.
        /// </summary>
        private bool GripperRotateBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // An empty string also matches this pattern.
            string pattern = @"^[0-9]*\.?[0-9]*$";
            e.Handled = !System.Text.RegularExpressions.Regex.IsMatch(e.Text, pattern);
            return true;
        }

        /// <summary>
        /// Uses the same digit-and-dot filter for the Ls_ rotation box.
        /// </summary>
        private bool Ls_GripperRotateBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string pattern = @"^[0-9]*\.?[0-9]*$";
            e.Handled = !System.Text.RegularExpressions.Regex.IsMatch(e.Text, pattern);
            return true;
        }

      

        #region 进盒

        /// <summary>
        /// 单夹爪扫描进出盒数据
        /// </summary>
        /// <returns></returns>
        private bool ScangripperPlate()
        {
            // Returns true when the first attempt succeeds. Otherwise it runs
            // ScanGripperPlatePostion once more and returns false.
            var flag = ScanGripperPlatePostion();
            if (flag)
            {
                return true;
            }
            else
            {
                flag = ScanGripperPlatePostion();
            }
            return false;
        }

       /// <summary>
       /// 收回/伸出盒子扫描界面
       /// </summary>
       /// <returns></returns>
        private bool ScanGripperPlatePostion()
        {
            // A gripper must be selected; the layer combo box is not checked here.
            if (armIdComboBox.SelectedItem == null)
            {
                MessageBox.Show(DriverTest.ResxHelper.GetDescription("PleaseSelectFirst"));
                return false;
            }

            // grIdRotateBox's selected item must be an integer string: int.Parse throws otherwise,
            // and a null selection throws NullReferenceException. A value of 0 hands off to
            // scanning with both grippers and skips everything below.
            if (grIdRotateBox.SelectedItem.ToString() == "0" || int.Parse(grIdRotateBox.SelectedItem.ToString()) == 0 )
            {
                return GripperAndGripper(); //双夹爪扫描
            }

            // typeStr stays "" unless a labware item is read below. In that case neither motion
            // branch runs and only Scan is called.
            string typeStr = "";
            Dictionary<string, string> markersStr = null;
            // A value of 1 reads labwareOneComboBox and RackListOne.
            if (grIdRotateBox.SelectedItem.ToString() == "1" || int.Parse(grIdRotateBox.SelectedItem.ToString()) == 1)
            {
                // The loop body runs at most once because of the break, and not at all for empty
                // text. Both ternary branches run the same query, so markersStr becomes the first
                // rack whose "asset_type" equals the selected text, or null.
                foreach (var item in labwareOneComboBox.SelectedItem.ToString())
                {
                     typeStr = labwareOneComboBox.SelectedItem.ToString();
                    markersStr = labwareOneComboBox.SelectedItem.ToString().Contains("Rack") ?
                    UdsLocalHelper.DeviceInfo.RackListOne.Where(v => v["asset_type"].ToString() == typeStr).ToList().FirstOrDefault() :
                    UdsLocalHelper.DeviceInfo.RackListOne.Where(v => v["asset_type"].ToString() == typeStr).ToList().FirstOrDefault();
                    break;
                }
            }
            else
            {
                // Values of 2 or more read labwareTwoComboBox and RackListTwo in the same way.
                // Negative values read nothing and leave typeStr empty.
                if (int.Parse(grIdRotateBox.SelectedItem.ToString()) >= 2)
                {
                    foreach (var item in labwareTwoComboBox.SelectedItem.ToString())
                    {
                         typeStr = labwareTwoComboBox.SelectedItem.ToString();
                        markersStr = labwareTwoComboBox.SelectedItem.ToString().Contains("Rack") ?
                        UdsLocalHelper.DeviceInfo.RackListTwo.Where(v => v["asset_type"].ToString() == typeStr).ToList().FirstOrDefault() :
                        UdsLocalHelper.DeviceInfo.RackListTwo.Where(v => v["asset_type"].ToString() == typeStr).ToList().FirstOrDefault();
                        break;
                    }
                }
            }

            // Only the labware names "left", "right" and "gripper" lead to motion before the scan.
            if (typeStr == "left" || typeStr == "right")
            {
                // Side positions come from the ArmModel store tables at index 0, plus that side's
                // LM value as ResLM.
                var p = new PositionCoord();
                if (typeStr == "left")
                {
                    p = new PositionCoord
                    {
                        X = ArmModel.posX_left_store[0],
                        Y = 0,
                        Z = ArmModel.posZ_left_store[0],
                        ResLM = ArmModel.posLM_left
                    };
                }
                else
                {
                    p = new PositionCoord
                    {
                        X = ArmModel.posX_right_store[0],
                        Y = 0,
                        Z = ArmModel.posZ_right_store[0],
                        ResLM = ArmModel.posLM_right,
                    };
                }

                // GotoPtZero moves to the X/Z/ResLM set above.
                bool resultgripper = GotoPtZero(typeStr, p, "zj");
                // The GotoPtZero result is logged under "Monitor" before it is tested.
                LoggerExtensions.WriteLog("Monitor", "运动信号1-手臂到位信号" + resultgripper);

                if (resultgripper == false)
                {
                    MessageBox.Show(DriverTest.ResxHelper.GetDescription("ClapGotoZeroError"));
                    return false;
                }
            }
            else if (typeStr == "gripper")
            {
                // Only Z is set, so ResLM and X keep PositionCoord's defaults. With armType
                // "gripper", GotoPtZero sends no zero reset and writes the _R Z limits.
                var p = new PositionCoord
                {
                    Z = 0
                    };

                // Axis "LM" is not enabled inside GotoPtZero but is still homed and moved there.
                bool resultgripper = GotoPtZero("gripper", p, "LM");
                LoggerExtensions.WriteLog("Monitor", "运动信号1-手臂到位信号" + resultgripper);

                if (resultgripper == false)
                {
                    MessageBox.Show(DriverTest.ResxHelper.GetDescription("ClapGotoZeroError"));
                    return false;
                }
            }

            // Scan runs after a successful move or when no motion was needed.
            Scan(null, null);

            // true once Scan has been called.
            return true;
        }

        /// <summary>
        /// 扫描夹爪方法
        /// </summary>
        /// <returns></returns>
        private bool GripperAndGripper()
        {
            // The right scan runs first. Because && short-circuits, the left scan runs only if the
            // right one succeeded.
            bool flag = true;
            flag = flag && RAM_Scan();
            flag = flag && LAM_Scan();
            // Stores are written only when both scans succeed, and only for grids that have an
            // ItemsSource.
            if (flag == true)
            {
                if (dataGrid2.ItemsSource != null)
                {
                    SetStore(dataGrid2);
                }

                if (dataGrid22.ItemsSource != null)
                {
                    SetStore(dataGrid22);
                }
            }
            // false if either scan failed.
            return flag;
        }
        #endregion

        #region 进出仓方法
        /// <summary>
        /// 设置inbox
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="dataGrid"></param>
        /// <returns></returns>
        private bool SetInBox(int a, int b, DataGrid dataGrid)
        {
            //将进出仓干涉位置参数写入json（右料层）
            AppSettings.WriteList(LsAreaList[2].name, LsAreaList[2].segname,
                new Dictionary<string, List<string>>()
                            {
                                { "right", new List<string>() { leftX1.Text, leftY1.Text }
                    }
                            });
            //将进出仓干涉位置参数写入json（左料层）
            AppSettings.WriteList(LsAreaList[3].name, LsAreaList[3].segname,
                new Dictionary<string, List<string>>()
                            {
                                { "left", new List<string>() { rightX2.Text, rightY2.Text }
                    }
                            });

            // The numeric parameters and the grid are not read. leftX1 and leftY1 are written
            // under key "right" to LsAreaList[2], and rightX2 and rightY2 under key "left" to
            // LsAreaList[3]. SetOutBox writes exactly the same data.
            return true;
        }


        /// <summary>
        /// 设置outbox
        /// </summary>
        /// <param name="dataGrid"></param>
        /// <returns></returns>
        private bool SetOutBox(int a, int b, DataGrid dataGrid)
        {
            

            //将进出仓干涉位置参数写入json（右料层）
            AppSettings.WriteList(LsAreaList[2].name, LsAreaList[2].segname,
                new Dictionary<string, List<string>>()
                {
                                { "right", new List<string>() { leftX1.Text, leftY1.Text }
                    }
                });
            //将进出仓干涉位置参数写入json（左料层）
            AppSettings.WriteList(LsAreaList[3].name, LsAreaList[3].segname,
                new Dictionary<string, List<string>>()
                {
                                { "left", new List<string>() { rightX2.Text, rightY2.Text }
                    }
                });

            // Identical writes to SetInBox, so the in-box and out-box actions store the same two
            // entries.
            return true;
        }
        #endregion


        /// <summary>
        /// 设置急停
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private bool StopEvent(object sender, RoutedEventArgs e)
        {
            // Only shows a prompt; no stop command is sent to the machine.
            XMessageBox.Show("请点击急停");
            return true;
        }




        #region 光源
        private bool tab1Source1_Click(object sender, RoutedEventArgs e)
        {
            #region 记录操作日志
            // The record holds the device label, operation type "测试", the logged-in user's name
            // and staff number, the current local time and this control's type name. No machine
            // command is sent.
            var listOper = new LogOper_RecordObj();
            listOper.Devicename = "上料单元子仓按钮";
            listOper.Opertypename = "测试";
            listOper.Opername = UdsLocalHelper.UserInfo.Username;
            listOper.Operstaff = UdsLocalHelper.UserInfo.staffno;
            listOper.Opertime = DateTime.Now;
            listOper.SystemId = "";
            // SystemId is always written empty.
            listOper.Perator_Id = this.GetType().Name;
            // The record is handed to the LogOper singleton.
            LogOper.Instance.WriteDriverInfoByManage(listOper);
            #endregion
            return true;
        }

        private bool tab1Source2_Click(object sender, RoutedEventArgs e)
        {
            #region 记录操作日志
            // Writes the same log record as tab1Source1_Click and nothing else.
            var listOper = new LogOper_RecordObj();
            listOper.Devicename = "上料单元子仓按钮";
            listOper.Opertypename = "测试";
            listOper.Opername = UdsLocalHelper.UserInfo.Username;
            listOper.Operstaff = UdsLocalHelper.UserInfo.staffno;
            listOper.Opertime = DateTime.Now;
            listOper.SystemId = "";
            listOper.Perator_Id = this.GetType().Name;
            LogOper.Instance.WriteDriverInfoByManage(listOper);
            #endregion
            return true;
        }

        private bool tab1Source3_Click(object sender, RoutedEventArgs e)
        {
            #region 记录操作日志
            // Writes the same log record as the other source buttons.
            var listOper = new LogOper_RecordObj();
            listOper.Devicename = "上料单元子仓按钮";
            listOper.Opertypename = "测试";
            listOper.Opername = UdsLocalHelper.UserInfo.Username;
            listOper.Operstaff = UdsLocalHelper.UserInfo.staffno;
            listOper.Opertime = DateTime.Now;
            listOper.SystemId = "";
            listOper.Perator_Id = this.GetType().Name;
            LogOper.Instance.WriteDriverInfoByManage(listOper);
            #endregion
            return true;
        }

        private bool tab1Source4_Click(object sender, RoutedEventArgs e)
        {
            #region 记录操作日志
            // Writes the same log record with no motion.
            var listOper = new LogOper_RecordObj();
            listOper.Devicename = "上料单元子仓按钮";
            listOper.Opertypename = "测试";
            listOper.Opername = UdsLocalHelper.UserInfo.Username;
            listOper.Operstaff = UdsLocalHelper.UserInfo.staffno;
            listOper.Opertime = DateTime.Now;
            listOper.SystemId = "";
            listOper.Perator_Id = this.GetType().Name;
            LogOper.Instance.WriteDriverInfoByManage(listOper);
            #endregion
            return true;
        }

        private bool tab2Sources8_Click(object sender, RoutedEventArgs e)
        {
            #region 记录操作日志
            // Writes the same log record as the tab1 buttons.
            var listOper = new LogOper_RecordObj();
            listOper.Devicename = "上料单元子仓按钮";
            listOper.Opertypename = "测试";
            listOper.Opername = UdsLocalHelper.UserInfo.Username;
            listOper.Operstaff = UdsLocalHelper.UserInfo.staffno;
            listOper.Opertime = DateTime.Now;
            listOper.SystemId = "";
            listOper.Perator_Id = this.GetType().Name;
            LogOper.Instance.WriteDriverInfoByManage(listOper);
            #endregion
            return true;
        }

        private bool tab2Sources1_Click(object sender, RoutedEventArgs e)
        {
            #region 记录操作日志
            // Writes the same log record.
            var listOper = new LogOper_RecordObj();
            listOper.Devicename = "上料单元子仓按钮";
            listOper.Opertypename = "测试";
            listOper.Opername = UdsLocalHelper.UserInfo.Username;
            listOper.Operstaff = UdsLocalHelper.UserInfo.staffno;
            listOper.Opertime = DateTime.Now;
            listOper.SystemId = "";
            listOper.Perator_Id = this.GetType().Name;
            LogOper.Instance.WriteDriverInfoByManage(listOper);
            #endregion
            return true;
        }

        private bool tab2Sources2_Click(object sender, RoutedEventArgs e)
        {
            #region 记录操作日志
            // Writes the same log record.
            var listOper = new LogOper_RecordObj();
            listOper.Devicename = "上料单元子仓按钮";
            listOper.Opertypename = "测试";
            listOper.Opername = UdsLocalHelper.UserInfo.Username;
            listOper.Operstaff = UdsLocalHelper.UserInfo.staffno;
            listOper.Opertime = DateTime.Now;
            listOper.SystemId = "";
            listOper.Perator_Id = this.GetType().Name;
            LogOper.Instance.WriteDriverInfoByManage(listOper);
            #endregion
            return true;
        }

        private bool tab2Sources3_Click(object sender, RoutedEventArgs e)
        {
            #region 记录操作日志
            // Writes the same log record.
            var listOper = new LogOper_RecordObj();
            listOper.Devicename = "上料单元子仓按钮";
            listOper.Opertypename = "测试";
            listOper.Opername = UdsLocalHelper.UserInfo.Username;
            listOper.Operstaff = UdsLocalHelper.UserInfo.staffno;
            listOper.Opertime = DateTime.Now;
            listOper.SystemId = "";
            listOper.Perator_Id = this.GetType().Name;
            LogOper.Instance.WriteDriverInfoByManage(listOper);
            #endregion
            return true;
        }

        private bool tab2Sources4_Click(object sender, RoutedEventArgs e)
        {
            #region 记录操作日志
            // Writes the same log record.
            var listOper = new LogOper_RecordObj();
            listOper.Devicename = "上料单元子仓按钮";
            listOper.Opertypename = "测试";
            listOper.Opername = UdsLocalHelper.UserInfo.Username;
            listOper.Operstaff = UdsLocalHelper.UserInfo.staffno;
            listOper.Opertime = DateTime.Now;
            listOper.SystemId = "";
            listOper.Perator_Id = this.GetType().Name;
            LogOper.Instance.WriteDriverInfoByManage(listOper);
            #endregion
            return true;
        }

        private bool tab2Sources5_Click(object sender, RoutedEventArgs e)
        {
            #region 记录操作日志
            // Writes the same log record.
            var listOper = new LogOper_RecordObj();
            listOper.Devicename = "上料单元子仓按钮";
            listOper.Opertypename = "测试";
            listOper.Opername = UdsLocalHelper.UserInfo.Username;
            listOper.Operstaff = UdsLocalHelper.UserInfo.staffno;
            listOper.Opertime = DateTime.Now;
            listOper.SystemId = "";
            listOper.Perator_Id = this.GetType().Name;
            LogOper.Instance.WriteDriverInfoByManage(listOper);
            #endregion
            return true;
        }

        private bool tab2Sources6_Click(object sender, RoutedEventArgs e)
        {
            // Unlike its sibling buttons, this returns true without writing a log record.
            return true;
        }

        private bool tab2Sources7_Click(object sender, RoutedEventArgs e)
        {
            #region 记录操作日志
            // Writes the same log record as the other source buttons.
            var listOper = new LogOper_RecordObj();
            listOper.Devicename = "上料单元子仓按钮";
            listOper.Opertypename = "测试";
            listOper.Opername = UdsLocalHelper.UserInfo.Username;
            listOper.Operstaff = UdsLocalHelper.UserInfo.staffno;
            listOper.Opertime = DateTime.Now;
            listOper.SystemId = "";
            listOper.Perator_Id = this.GetType().Name;
            LogOper.Instance.WriteDriverInfoByManage(listOper);
            #endregion
            return true;
        }

        #region 除冰单元--光源按钮
        /// <summary>
        /// -1 means no SPR store point has been sent yet. Afterwards it holds the last point chosen
        /// by SPR1gripper or SPR2gripper, and the next click compares against it.
        /// </summary>
        int SavedPtPointSpr = -1;
        /// <summary>
        /// Plays the same role for DM1gripper and DM2gripper.
        /// </summary>
        int SavedPtPointDm = -1;
        #region SPR单元位置
        /// <summary>
        /// SPR夹爪X轴回零
        /// </summary>
        /// <returns></returns>
        private bool SPRGoto()
        {
            // Looks up calibrated point 36 and moves the SPR gripper there at speed 50 and
            // acceleration 50 without position correction.
            hsmApp.Calib.GetPosCoord(36, out PositionCoord p);
            //启动SPR夹爪原位位置
            bool result = ClearIce_VperatePosition("sprgripper", "36", p, 50, 50, false, "36");
            return result;
        }
        /// <summary>
        /// SPR加样位置
        /// </summary>
        private bool SPRgripperSample()
        {
            #region 是否启动了跳转
            // Cancel logs the exit to "CommonMethod.Trace" and returns false before anything
            // moves.
            var GetIsSample = MessageBox.Show("执行此步会放弃上一步转运到的样品库位置,如果光源库位CT值有效值的情况下是否执行此步？", "确认操作", MessageBoxButton.OKCancel, MessageBoxImage.Warning);
            if (GetIsSample != MessageBoxResult.OK)
            {
                LoggerExtensions.WriteLog("CommonMethod.Trace", "止退出手动运动位置。");
                return false;
            }
            #endregion

            // The first move goes to point 36, the same position SPRGoto uses.
            hsmApp.Calib.GetPosCoord(36, out PositionCoord p);
            //启动SPR夹爪原位位置
            bool result = ClearIce_VperatePosition("sprgripper", "36", p, 50, 50, false, "36");
            // The move to point 1524 runs only if point 36 was reached. The 3000 ms Thread.Sleep
            // blocks the calling thread between the two moves.
            if (result)
            {
                Thread.Sleep(3000);
                hsmApp.Calib.GetPosCoord(1524, out PositionCoord p2);
                //启动SPR夹爪加样位置
                result = ClearIce_VperatePosition("sprgripper", "1524", p2, 50, 50, false, "1524");
            }
            // false if the first or the second move failed.
            return result;
        }
        #endregion

        #region SPR库位
        /// <summary>
        /// SpR1位置
        /// </summary>
        private bool SPR1gripper()
        {
            // Alternates between two points. From -1 the first click goes to 2219 and a second
            // click goes to 2218. A third click goes back to 2219, because the saved 2218 no
            // longer equals 2219.
            int currentPtPoint = 2219;
            int resetPtPoint = 2218;

            if (SavedPtPointSpr == currentPtPoint)
            {
                currentPtPoint = resetPtPoint;
            }

            // Saved before the move, so the toggle advances even if the move fails.
            SavedPtPointSpr = currentPtPoint;

            // The point number also becomes the PositionName label for the move.
            hsmApp.Calib.GetPosCoord(currentPtPoint, out PositionCoord p2);
            //启动SPR夹爪库位位置
            bool result = ClearIce_VperatePosition("sprgripper", currentPtPoint.ToString(), p2, 50, 50, false, currentPtPoint.ToString());
            return result;
        }

        /// <summary>
        /// SpR2位置
        /// </summary>
        private bool SPR2gripper()
        {
            // Alternates between 2217 and 2216. Because SavedPtPointSpr is shared, clicking
            // SPR1gripper in between resets this to 2217.
            int currentPtPoint = 2217;
            int resetPtPoint = 2216;

            if (SavedPtPointSpr == currentPtPoint)
            {
                currentPtPoint = resetPtPoint;
            }

            // Overwrites the value SPR1gripper left behind.
            SavedPtPointSpr = currentPtPoint;

            hsmApp.Calib.GetPosCoord(currentPtPoint, out PositionCoord p2);
            //启动SPR夹爪库位位置
            bool result = ClearIce_VperatePosition("sprgripper", currentPtPoint.ToString(), p2, 50, 50, false, currentPtPoint.ToString());
            return result;
        }
        #endregion
        #endregion

        #region DM单元按钮
        #region DMD单元位置
        /// <summary>
        /// DM
        /// </summary>
        /// <returns></returns>
        private bool DMDGoto()
        {
            // Point 1523 with the DM gripper, at the same speed, acceleration and correction
            // settings as SPRGoto.
            hsmApp.Calib.GetPosCoord(1523, out PositionCoord p);
            //启动DM夹爪原位位置
            bool result = ClearIce_VperatePosition("dmgripper", "1523", p, 50, 50, false, "1523");
            return result;
        }
        /// <summary>
        /// DM加样位置
        /// </summary>
        private bool DMgripperSample()
        {
            #region 是否启动了跳转
            // Uses the same confirmation as the SPR sample move; cancelling logs and returns
            // false.
            var GetIsSample = MessageBox.Show("执行此步会放弃上一步转运到的样品库位置,如果光源库位CT值有效值的情况下是否执行此步？", "确认操作", MessageBoxButton.OKCancel, MessageBoxImage.Warning);
            if (GetIsSample != MessageBoxResult.OK)
            {
                LoggerExtensions.WriteLog("CommonMethod.Trace", "止退出手动运动位置。");
                return false;
            }
            #endregion

            // The DM start position is point 1523.
            hsmApp.Calib.GetPosCoord(1523, out PositionCoord p);
            //启动DM夹爪原位位置
            bool result = ClearIce_VperatePosition("dmgripper", "1523", p, 50, 50, false, "1523");
            // Moves on to point 1594 only after the first move succeeds, with a 3000 ms blocking
            // pause between the two.
            if (result)
            {
                Thread.Sleep(3000);
                hsmApp.Calib.GetPosCoord(1594, out PositionCoord p2);
                //启动DM夹爪加样位置
                result = ClearIce_VperatePosition("dmgripper", "1594", p2, 50, 50, false, "1594");
            }
            // false if either move failed.
            return result;
        }
        #endregion

        #region DM库位
        /// <summary>
        /// DM1位置
        /// </summary>
        private bool DM1gripper()
        {
            // Alternates between 1596 and 1595 through SavedPtPointDm.
            int currentPtPoint = 1596;
            int resetPtPoint = 1595;

            if (SavedPtPointDm == currentPtPoint)
            {
                currentPtPoint = resetPtPoint;
            }

            // Recorded before the move, whatever its result.
            SavedPtPointDm = currentPtPoint;

            hsmApp.Calib.GetPosCoord(currentPtPoint, out PositionCoord p2);
            //启动DM夹爪库位位置
            bool result = ClearIce_VperatePosition("dmgripper", currentPtPoint.ToString(), p2, 50, 50, false, currentPtPoint.ToString());
            return result;
        }

        /// <summary>
        /// DM2位置
        /// </summary>
        private bool DM2gripper()
        {
            // Alternates between 1598 and 1597. A DM1gripper click in between means the next click
            // goes to 1598.
            int currentPtPoint = 1598;
            int resetPtPoint = 1597;

            if (SavedPtPointDm == currentPtPoint)
            {
                currentPtPoint = resetPtPoint;
            }

            // Shared with DM1gripper, so only the latest DM store point is remembered.
            SavedPtPointDm = currentPtPoint;

            hsmApp.Calib.GetPosCoord(currentPtPoint, out PositionCoord p2);
            //启动DM夹爪库位位置
            bool result = ClearIce_VperatePosition("dmgripper", currentPtPoint.ToString(), p2, 50, 50, false, currentPtPoint.ToString());
            return result;


        }
     
        #endregion
        #endregion

        /// <summary>
        /// 夹爪运动位置  手爪0 夹爪 1 
        /// </summary>
        private bool ClearIce_VperatePosition(string isspr, string idStr, PositionCoord p, float speed, int acceleration, bool armFlag, string bianhao, int safetypoint = 0)
        {
            // Same flow as VperatePosition, but Arm is "本进出仓加样". isspr "sprgripper" selects
            // "SPR夹爪", and any other value selects "DM夹爪".
            bool? result;
            result = true;
            if (result == true)
            {
                // The target is p.ptPoint as filled in by GetPosCoord.
                var msg = MachineBase.MethodMachine.Move(new MovetoPositionMParam
                {
                    Arm = "本进出仓加样",
                    ArmName = isspr == "sprgripper" ? "SPR夹爪" : "DM夹爪",
                    PositionName = idStr,
                    TargetPosition = p.ptPoint,
                    Speed = (float)speed,//速度
                    Acc = acceleration,//加速度
                    PositionModifyFlag = armFlag,//是否修正
                });
                // true only for a non-empty message whose HxResult reports ResultType.OK. A null
                // or non-HxResult msg throws.
                result = !string.IsNullOrEmpty(msg.ToString()) ? ((HxResult)msg).Result == ResultType.OK ? true : false : false;
            }
            return result.Value;
        }
        #endregion
    }
}
