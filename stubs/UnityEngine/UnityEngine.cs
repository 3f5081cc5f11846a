// Plain stand-in for the Unity engine: only what the talk code calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random s_Random = new System.Random();

        /// <summary>
        /// An integer from min up to, but not including, max.
        /// </summary>
        public static int Range( int min, int max )
        {
            return s_Random.Next( min, max );
        }
    }

    public class GameObject
    {
        private readonly List<object> m_Components = new List<object>();

        public T AddComponent<T>() where T : new()
        {
            var component = new T();
            m_Components.Add( component );
            return component;
        }

        public T GetComponent<T>()
        {
            return m_Components.OfType<T>().FirstOrDefault();
        }
    }
}
