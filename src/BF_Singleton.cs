/// <summary>
/// Plain-class singleton: the instance is made on first use.
/// </summary>
public class BF_Singleton<T> where T : class, new()
{
    static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }

            return _instance;
        }
    }
}
