/*
 * A test control for a shaker move. It shows an editable MotionShakerMoveParam in
 * PropertyGrdid_StatusLamp, and on a button click it passes the angle and speed to
 * MethodAction.Instance.ShakerMove on a background task, then shows a dialog for a failed, error
 * or timeout result.
 */
using System;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using System.Threading.Tasks;
using DriverLib.Engine;
using PropertyChanged;

namespace DriverTest.UIView.TestControl;

/// <summary>
/// Test_MotionShakerMove.xaml 的交互逻辑
/// </summary>
[AddINotifyPropertyChangedInterface]
public partial class Test_MotionShakerMove : UserControl
{
    private MotionShakerMoveParam testParam;
    public Test_MotionShakerMove()
    {
        InitializeComponent();
        testParam = new MotionShakerMoveParam();
        // The grid edits this same instance, so Button_Click reads whatever values the user last
        // entered.
        PropertyGrdid_StatusLamp.SelectedObject =  testParam;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private async void Button_Click(object sender, RoutedEventArgs e)
    {
        HxResult result = new HxResult();

        // The move call runs off the UI thread, so the window stays responsive, and result is only
        // read after the await completes.
        await Task.Factory.StartNew(() =>
        {
            result = MethodAction.Instance.ShakerMove(testParam.angle, testParam.speed);
        });

        // Any other Result value shows no dialog.
        if (result.Result == ResultType.Failed)
        {
            MessageBox_HX.ShowDialog("Carrying out instructions failed.", "Carry out instruction", EMessageBoxButton_HX.OK);
            return;
        }
        else if (result.Result == ResultType.Error)
        {
            MessageBox_HX.ShowDialog($"{result.AlarmInfo}", "Carry out instruction", EMessageBoxButton_HX.OK);
        }
        else if (result.Result == ResultType.Timeout)
        {
            MessageBox_HX.ShowDialog("Instruction timeout", "Carry out instruction", EMessageBoxButton_HX.OK);
        }
    }
}

public class MotionShakerMoveParam
{
    public float angle { get; set; }
    public int speed { get; set; }

    public MotionShakerMoveParam()
    {
        // These are the values the grid shows first, before any edit.
        angle = 180;
        speed = 30;
    }
}
