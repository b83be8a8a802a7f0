// Stand-in for the robot driver's single-instance holder (DriverLibrary.Singleton).
namespace DriverLibrary
{
    public static class Singleton<T> where T : new()
    {
        public static T Instance { get; } = new T();
    }
}
