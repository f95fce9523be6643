// Stands in for Unity's engine: finds the messages a MonoBehaviour answers (Awake, Update...)
// and the methods named to Invoke, StartCoroutine and animation events. Private, protected and
// public instance methods count; the most derived declaration wins. Kept per type.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class BehaviourMethods
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<Type, BehaviourMethods> _byType = new Dictionary<Type, BehaviourMethods>();
        static readonly Dictionary<(Type, string), MethodInfo[]> _byName = new Dictionary<(Type, string), MethodInfo[]>();

        internal MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationPause;

        internal static BehaviourMethods For(Type type)
        {
            if (!_byType.TryGetValue(type, out BehaviourMethods m))
            {
                m = new BehaviourMethods
                {
                    Awake = _Message(type, "Awake"),
                    OnEnable = _Message(type, "OnEnable"),
                    Start = _Message(type, "Start"),
                    Update = _Message(type, "Update"),
                    LateUpdate = _Message(type, "LateUpdate"),
                    OnDisable = _Message(type, "OnDisable"),
                    OnDestroy = _Message(type, "OnDestroy"),
                    OnApplicationPause = _Message(type, "OnApplicationPause", typeof(bool)),
                };
                _byType[type] = m;
            }
            return m;
        }

        static MethodInfo _Message(Type type, string name, params Type[] parameters)
        {
            for (Type t = type; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                MethodInfo found = t.GetMethod(name, Declared, null, parameters, null);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>The most derived method of that name taking parameterCount (0 or 1) arguments; null if none.</summary>
        internal static MethodInfo Find(Type type, string name, int parameterCount)
        {
            if (!_byName.TryGetValue((type, name), out MethodInfo[] found))
            {
                found = new MethodInfo[2];
                for (Type t = type; t != null && (found[0] == null || found[1] == null); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(Declared))
                    {
                        int count = m.GetParameters().Length;
                        if (m.Name == name && count < 2 && found[count] == null)
                        {
                            found[count] = m;
                        }
                    }
                }
                _byName[(type, name)] = found;
            }
            return found[parameterCount];
        }
    }
}
