/*
 * Button handlers that build method parameter objects and run them through ExecMeth on
 * MethodAction.Instance, mostly Transfer with a GripTransportMParam that sets Arms, FromArmPos,
 * ToArmPos, FromPos and ToPos. Every result is cast to HxResult and kept in a local. Later calls
 * in a handler run whatever the earlier results were.
 */
using DriverLib.Engine;
using DriverLibrary;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX9 
    {
        private void ipCalibTransIn_Btn_Click(object sender, RoutedEventArgs e)
        {
            // Selections 0 to 3 increment the Data of one rect in the same 2x2 row-by-row order
            // used by the tip check. Any other index increments nothing, but the transfer still
            // runs.
            if (ipCalibTransIn_Arm_Box.SelectedIndex == 0)
            {
                MethodAction.Instance.mccTipManagerX9.mccRackX6List[0].mccRackAreaList[0].Rects[0, 0].Data++;
            }
            else if (ipCalibTransIn_Arm_Box.SelectedIndex == 1)
            {
                MethodAction.Instance.mccTipManagerX9.mccRackX6List[0].mccRackAreaList[0].Rects[0, 1].Data++;
            }
            else if (ipCalibTransIn_Arm_Box.SelectedIndex == 2)
            {
                MethodAction.Instance.mccTipManagerX9.mccRackX6List[0].mccRackAreaList[0].Rects[1, 0].Data++;
            }
            else if (ipCalibTransIn_Arm_Box.SelectedIndex == 3)
            {
                MethodAction.Instance.mccTipManagerX9.mccRackX6List[0].mccRackAreaList[0].Rects[1, 1].Data++;
            }
            // FromArmPos is SelectedIndex plus 1, so selection 2 gives 3. ToArmPos is not set and
            // keeps the default of the parameter type.
            GripTransportMParam transporta1 = new GripTransportMParam
            {
                Arms = new int[] { 0xC1 },
                FromArmPos = this.ipCalibTransIn_Arm_Box.SelectedIndex + 1,
                FromPos = 0,
                ToPos = 1
            };
            HxResult ret1 = (HxResult)ExecMeth(MethodAction.Instance.Transfer, transporta1);
        }


        private void TcsMouseOut_Btn_Click(object sender, RoutedEventArgs e)
        {
            // Runs load tip, a transfer from arm position 3 to 1 (position 1 to 0), aspirate, the
            // reverse transfer from 1 to 3 (0 to 1), and unload tip, in that order.
            LoadTipsMParamWH loadTipsMParamWH3 = new LoadTipsMParamWH();
            HxResult hxResult3 = (HxResult)ExecMeth(MethodAction.Instance.LoadTip, loadTipsMParamWH3);
            GripTransportMParam transporta = new GripTransportMParam
            {
                Arms = new int[] { 0xC1 },
                FromArmPos = 3,
                ToArmPos = 1,
                FromPos = 1,
                ToPos = 0
            };
            HxResult ret1 = (HxResult)ExecMeth(MethodAction.Instance.Transfer, transporta);
            AspirateMParamWH aspirateParams = new AspirateMParamWH();
            HxResult hxResult4 = (HxResult)ExecMeth(MethodAction.Instance.Aspirate, aspirateParams);
            GripTransportMParam transportb = new GripTransportMParam
            {
                Arms = new int[] { 0xC1 },
                FromArmPos = 1,
                ToArmPos = 3,
                FromPos = 0,
                ToPos = 1
            };
            HxResult ret2 = (HxResult)ExecMeth(MethodAction.Instance.Transfer, transportb);
            UnloadTipsMParamWH aspirateParams1 = new UnloadTipsMParamWH();
            HxResult hxResult5 = (HxResult)ExecMeth(MethodAction.Instance.UnloadTip, aspirateParams1);
        }

        private void TcsMouseIn_Btn_Click(object sender, RoutedEventArgs e)
        {
            // Transfers from arm position 0 to 3 (position 1 to 0), then runs Choice with default
            // parameters.
            GripTransportMParam transport = new GripTransportMParam
            {
                Arms = new int[] { 0xC1 },
                FromArmPos = 0,
                ToArmPos = 3,
                FromPos = 1,
                ToPos = 0
            };
            HxResult ret = (HxResult)ExecMeth(MethodAction.Instance.Transfer, transport);
            ChoiceMParamWH choiceParams = new ChoiceMParamWH();
            HxResult ret1 = (HxResult)ExecMeth(MethodAction.Instance.Choice, choiceParams);
        }



    }
}
