// Stand-in for Unity's Java bridge to the phone (UnityEngine.AndroidJavaClass/AndroidJavaObject): not
// Android. Objects keep what is set on them; startActivity logs the intent's action, type and text.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public readonly string className;
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        // setX(value) keeps X; putExtra(key, value) keeps key
        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName.StartsWith("set")) values[methodName.Substring(3)] = args[0];
            else if (methodName == "putExtra") values[(string)args[0]] = args[1];
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName != "startActivity") return;
            AndroidJavaObject intent = (AndroidJavaObject)args[0];
            while (intent.values.ContainsKey("EXTRA_INTENT")) intent = (AndroidJavaObject)intent.values["EXTRA_INTENT"];
            Debug.Log("startActivity: " + Get(intent, "Action") + " " + Get(intent, "Type") + " " + Get(intent, "EXTRA_TEXT"));
        }

        static object Get(AndroidJavaObject o, string key) { return o.values.TryGetValue(key, out object v) ? v : ""; }

        // a static field not set is its own name, as the constants that the scripts read are
        public T GetStatic<T>(string fieldName)
        {
            if (values.TryGetValue(fieldName, out object v)) return (T)v;
            if (typeof(T) == typeof(string)) return (T)(object)fieldName;
            return (T)(object)new AndroidJavaObject(fieldName);
        }

        // createChooser(intent, title) wraps the intent
        public T CallStatic<T>(string methodName, params object[] args)
        {
            AndroidJavaObject chooser = new AndroidJavaObject(className);
            chooser.values["EXTRA_INTENT"] = args[0];
            chooser.values["EXTRA_TITLE"] = args[1];
            return (T)(object)chooser;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
