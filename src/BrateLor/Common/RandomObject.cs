/*
 * Serializable wrapper around a list that returns one of its elements, picked uniformly at random.
 */
namespace BrateLor.Common
{
    using System.Collections.Generic;
    using System;
    using UnityEngine;

    [Serializable]
    public class RandomObject< T >
    {
        public List< T > objects;

        public RandomObject() { }

        public T getRandom() 
        {
                // The integer overload of Range excludes its upper bound.
                return objects[UnityEngine.Random.Range(0, objects.Count)];
        }
    }
}
