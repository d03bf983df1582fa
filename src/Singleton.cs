/// <summary>
/// The one shared instance of T, made on first use.
/// </summary>
public class Singleton<T> where T : new()
{
    public static T me = new T();
}
