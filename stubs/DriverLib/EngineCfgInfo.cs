// Stand-in for the robot driver's engine configuration (DriverLib.Engine): the model type the
// simulated engine is set up as.
namespace DriverLib.Engine
{
    public class EngineCfgInfo
    {
        public ModelType ModelType { get; set; } = ModelType.Simulate;
    }
}
