namespace CSJ
{
    /// <summary>
    /// The singleton that the ad managers are reached by; it keeps SingletonComponent's rules.
    /// </summary>
    public class SingletonBehavior<T> : SingletonComponent<T> where T : SingletonBehavior<T>
    {
    }
}
