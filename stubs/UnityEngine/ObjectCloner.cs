// Stands in for Unity's engine: what Object.Instantiate does. A GameObject (or a component's
// GameObject) is copied with its whole hierarchy: each component is made anew (its constructor
// and field initialisers run), then its public and [SerializeField] fields are copied as Unity
// serialises them. References to objects inside the copied hierarchy point to their copies;
// arrays and Lists are made anew; [Serializable] classes and structs of the game are copied deep;
// other references (prefabs, assets, outside objects) are kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class ObjectCloner
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, bool> _plain = new Dictionary<Type, bool>();

        internal static Object _Clone(Object original)
        {
            GameObject root = original is Component c ? c._gameObject : original as GameObject;
            if (ReferenceEquals(root, null))
            {
                Object asset = original._MemberwiseCopy();
                asset._destroyed = false;
                asset.name = original.name + "(Clone)";
                return asset;
            }
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = _CopyTree(root, null, copies);
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(copies))
            {
                if (pair.Key is Component)
                {
                    _CopyFields(pair.Key, pair.Value, copies);
                }
            }
            copy.name = root.name + "(Clone)";
            if (root._transform._parent != null)
            {
                copy._transform._localPosition = root._transform.position;
                copy._transform._localRotation = root._transform.rotation;
            }
            EngineHost._Placed(copy);
            return (Object)copies[original];
        }

        // New GameObjects and components, the hierarchy linked; no fields copied yet.
        static GameObject _CopyTree(GameObject source, Transform parent, Dictionary<object, object> copies)
        {
            var go = new GameObject(source.name, source._transform is RectTransform);
            go._activeSelf = source._activeSelf;
            copies[source] = go;
            copies[source._transform] = go._transform;
            for (int i = 1; i < source._components.Count; i++)
            {
                copies[source._components[i]] = go._NewComponent(source._components[i].GetType());
            }
            if (parent != null)
            {
                go._transform._parent = parent;
                parent._children.Add(go._transform);
            }
            foreach (Transform child in source._transform._children)
            {
                _CopyTree(child._gameObject, go._transform, copies);
            }
            return go;
        }

        static void _CopyFields(object source, object target, Dictionary<object, object> copies)
        {
            foreach (FieldInfo f in _SerializedFields(source.GetType()))
            {
                f.SetValue(target, _CopyValue(f.GetValue(source), copies));
            }
        }

        static object _CopyValue(object value, Dictionary<object, object> copies)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object o)
            {
                return copies.TryGetValue(o, out object inside) ? inside : o;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string)
            {
                return value;
            }
            if (value is Array array)
            {
                Array newArray = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    newArray.SetValue(_CopyValue(array.GetValue(i), copies), i);
                }
                return newArray;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    list.Add(_CopyValue(item, copies));
                }
                return list;
            }
            if (type.Assembly == typeof(object).Assembly || (type.IsValueType && _IsPlain(type)))
            {
                return value;
            }
            if (type.IsValueType)
            {
                // value is already a boxed copy of the struct; its fields are copied in place.
                _CopyFields(value, value, copies);
                return value;
            }
            if (!type.IsDefined(typeof(SerializableAttribute), false))
            {
                return value;
            }
            if (copies.TryGetValue(value, out object done))
            {
                return done;
            }
            object copy = type.GetConstructor(Declared & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
            copies[value] = copy;
            _CopyFields(value, copy, copies);
            return copy;
        }

        // Fields Unity would keep: public or [SerializeField], not readonly, not [NonSerialized], not delegates.
        static FieldInfo[] _SerializedFields(Type type)
        {
            if (!_fields.TryGetValue(type, out FieldInfo[] fields))
            {
                var found = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(Declared))
                    {
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                            && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        {
                            found.Add(f);
                        }
                    }
                }
                fields = found.ToArray();
                _fields[type] = fields;
            }
            return fields;
        }

        // A struct whose kept fields are all numbers, enums or such structs: copying it by value is enough.
        static bool _IsPlain(Type type)
        {
            if (!_plain.TryGetValue(type, out bool plain))
            {
                plain = true;
                foreach (FieldInfo f in _SerializedFields(type))
                {
                    Type t = f.FieldType;
                    plain &= t.IsPrimitive || t.IsEnum || (t.IsValueType && t != type && _IsPlain(t));
                }
                _plain[type] = plain;
            }
            return plain;
        }
    }
}
