using System.Windows.Controls;
using PropertyChanged;

#pragma warning disable
namespace DriverTest.UIView;

public partial class DeviceCalibrationLite : UserControl, System.Windows.Markup.IComponentConnector
{
    /// <summary>
    /// InitializeComponent
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void InitializeComponent()
    {
        if (_contentLoaded)
        {
            return;
        }
        _contentLoaded = true;
        System.Uri resourceLocater = new System.Uri("/DriverTest;component/uiview/devicecalibrationlite.xaml", System.UriKind.Relative);

        #line 1 "..\..\..\UIView\DeviceCalibrationLite.xaml"
        System.Windows.Application.LoadComponent(this, resourceLocater);

        #line default
        #line hidden
    }
}
