// Stand-in for the robot driver's singleton holder (DriverLibrary.Singleton<T>): the one instance
// of a type, the type's own static Instance where it has one.
using System.Reflection;

namespace DriverLibrary
{
    public static class Singleton<T> where T : class, new()
    {
        public static T Instance { get; } = (typeof(T).GetProperty("Instance", BindingFlags.Public | BindingFlags.Static)?.GetValue(null) as T) ?? new T();
    }
}
