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
                if (XSingleton<T>._Instance == null)
                {
                    XSingleton<T>._Instance = Activator.CreateInstance<T>();
                }
                return XSingleton<T>._Instance;
            }
        }

        public static void Destroy()
        {
            XSingleton<T>._Instance = default(T);
        }
    }
