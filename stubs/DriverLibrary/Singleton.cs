// Stand-in for the robot driver's singleton holder (DriverLibrary.Singleton<T>): one shared
// instance of each type.
namespace DriverLibrary
{
    public static class Singleton<T> where T : new()
    {
        public static T Instance { get; } = new T();
    }
}
