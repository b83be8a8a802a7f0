// Stand-in for the device's module settings (DTO.ModuleConfigDTO.DTOManager): the settings of the
// DM piston seek, as set.
namespace DTO.ModuleConfigDTO
{
    public class DTOManager
    {
        public static DTOManager Instance { get; } = new DTOManager();
        public DTOParams DTO_Params { get; } = new DTOParams();
    }

    public class DTOParams
    {
        public DmParams Dm { get; } = new DmParams();
    }

    public class DmParams
    {
        public double Velocity_Speed { get; set; } = 100;
        public double Torque { get; set; } = 50;
    }
}
