using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>Marks a static method with no parameters as the builder of the named scene; the Runner registers every one in this assembly.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SceneBuilderAttribute : Attribute
    {
        public readonly string Name;

        public SceneBuilderAttribute(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// Helpers for the scene builders. Objects made while a builder runs come alive (Awake,
    /// OnEnable) only once it returns, so fields can be set after Add.
    /// </summary>
    public static class Build
    {
        // Visual parts a component's empty fields get a blank placeholder child for.
        static readonly Type[] _visualParts =
        {
            typeof(Text), typeof(Image), typeof(Animator), typeof(Animation), typeof(AudioSource),
            typeof(SpriteRenderer), typeof(TextMesh), typeof(Slider), typeof(Button), typeof(Toggle),
            typeof(Camera), typeof(RectTransform), typeof(Transform),
        };

        /// <summary>A new active GameObject, under parent (keeping zero local position, no rotation, unit scale) or a root.</summary>
        public static GameObject Go(string name, Transform parent = null)
        {
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            return go;
        }

        /// <summary>
        /// Adds T to go and fills its empty public and [SerializeField] fields of visual types
        /// (Text, Image, Animator, Animation, AudioSource, SpriteRenderer, TextMesh, Slider,
        /// Button, Toggle, Camera, RectTransform, Transform, GameObject) with blank placeholder
        /// children named after the field, and of AudioClip and Sprite with blank assets (a clip
        /// lasts no time). Arrays and everything else are left to the builder.
        /// </summary>
        public static T Add<T>(GameObject go) where T : Component
        {
            T component = go.AddComponent<T>();
            for (Type t = typeof(T); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && f.GetValue(component) == null)
                    {
                        object placeholder = _Placeholder(f.FieldType, f.Name, go.transform);
                        if (placeholder != null)
                        {
                            f.SetValue(component, placeholder);
                        }
                    }
                }
            }
            return component;
        }

        /// <summary>A UI object (with a RectTransform) under parent, holding T, its visual fields filled as by Add.</summary>
        public static T Ui<T>(string name, Transform parent) where T : Component
        {
            GameObject go = Go(name, parent);
            go.AddComponent<RectTransform>();
            return Add<T>(go);
        }

        /// <summary>Turns a built hierarchy into a prefab: a template outside the scene that Instantiate copies.</summary>
        public static GameObject Prefab(GameObject go)
        {
            return EngineHost.MakePrefab(go);
        }

        static object _Placeholder(Type type, string name, Transform parent)
        {
            if (type == typeof(AudioClip))
            {
                return new AudioClip(name, 0f);
            }
            if (type == typeof(Sprite))
            {
                return new Sprite { name = name };
            }
            if (type == typeof(GameObject))
            {
                return Go(name, parent);
            }
            if (Array.IndexOf(_visualParts, type) < 0)
            {
                return null;
            }
            GameObject child = Go(name, parent);
            if (type == typeof(Transform))
            {
                return child.transform;
            }
            return typeof(GameObject).GetMethod(nameof(GameObject.AddComponent)).MakeGenericMethod(type).Invoke(child, null);
        }
    }
}
