// Stand-ins for the robot driver's command parameters (DriverLib.Engine): tip load, tip unload,
// choice (tip correction), ultrasonic cleaning, aspirate, dispense and gripper transport. Each
// holds the fields the screens set, in the spellings they use.
using DriverLibrary;

namespace DriverLib.Engine
{
    /// <summary>Deck regions a gripper or arm moves between.</summary>
    public enum GripRegion
    {
        TrashPF,
        汽车座椅_翻转旋转,
        汽车座椅_翻转前,
        汽车座椅_翻转后,
    }

    public enum WellChoice
    {
        AllWells,
    }

    public enum ETestClassify
    {
        eTipT,
    }







}
