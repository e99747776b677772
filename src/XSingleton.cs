/*
 * Lazily creates one shared instance of T on first access to Instance; Destroy clears it, so the
 * next access builds a fresh one.
 */
using System;
using UnityEngine;

    public class XSingleton<T> where T : class, new()
    {
        private static T _Instance;

        protected XSingleton()
        {
        }

        public static T Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = Activator.CreateInstance<T>();
                }
                return _Instance;
            }
        }

        public static void Destroy()
        {
            _Instance = default(T);
        }
    }
