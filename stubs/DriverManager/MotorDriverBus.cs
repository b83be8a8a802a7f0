// Stand-in for the robot driver's motor bus calls (DriverManager.MotorDriverBus).
namespace DriverManager
{
    public static class MotorDriverBus
    {
        /// <summary>Sets an encoder register of the coordinate's driver; 0 is the bus's success code.</summary>
        public static int epc_adc_encoder_set_int8(int device, int coordinate, int value)
        {
            return 0;
        }
    }
}
