// Stands in for Unity's engine: a Java object on an Android device. There is no device here:
// each call is logged; a call returning a Java object gives a stand-in for it, others the default.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly string _className;

        public AndroidJavaObject(string className, params object[] args)
        {
            _className = className;
            EngineHost.Log("Android: new " + className + "(" + _Join(args) + ")");
        }

        internal AndroidJavaObject(string className)
        {
            _className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            EngineHost.Log("Android: " + _className + "." + methodName + "(" + _Join(args) + ")");
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            EngineHost.Log("Android: " + _className + "." + methodName + "(" + _Join(args) + ")");
            return _Result<ReturnType>(methodName);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            EngineHost.Log("Android: " + _className + "." + fieldName);
            return _Result<FieldType>(fieldName);
        }

        static T _Result<T>(string member) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(member) : default;

        static string _Join(object[] args) => string.Join(", ", Array.ConvertAll(args, a => a is AndroidJavaObject j ? j._className : Convert.ToString(a)));

        public override string ToString() => _className;
    }
}
