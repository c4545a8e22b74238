// Stand-in for Unity's bridge to the Android runtime (not Unity's code): a call gives a new
// AndroidJavaObject where one is asked for, else the type's default.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected static T Answer<T>()
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T);
        }

        public T Call<T>(string methodName, params object[] args) { return Answer<T>(); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) { return Answer<T>(); }
        public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(); }
    }
}
