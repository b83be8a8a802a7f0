// Stand-in for the robot driver's singleton helper (DriverLibrary.Singleton): one shared instance
// of a type.
namespace DriverLibrary
{
    public static class Singleton<T> where T : new()
    {
        public static T Instance { get; } = new T();
    }
}
