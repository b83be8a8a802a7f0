// Stand-in for the robot driver's list of machine models (DriverLib.Engine).
namespace DriverLib.Engine
{
    public enum ModelType
    {
        ASSAY, CP240, CP246, CP340, CP346, Compact, DataTest, Dual, DualArm, EightChannel, EquipCali, Gantry, HS,
        IlluminaNovaSeqPlusP_Dual, IlluminaTape, JSU, MerchandiserModelHX, NAAT, NAIT, PCRWeldeVio, Pip3D, Robot,
        Simulate, Single, StandardType, Symphony, TestModule, TongDao, UltraPure1000D, UltraPure9600, Wopar,
        WorkStationType, XHF, YSU, 一代, 一代多台, 二代, 测试,
    }
}
