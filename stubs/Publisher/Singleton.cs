// Stands in for the publisher SDK's VascoGames.Common.Singleton<T>: the one T, made on first use on a persistent object.
using UnityEngine;

namespace VascoGames.Common
{
    public static class Singleton<T> where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject holder = new GameObject(typeof(T).Name);
                    Object.DontDestroyOnLoad(holder);
                    instance = holder.AddComponent<T>();
                }
                return instance;
            }
        }
    }
}
