/*
 * Serializable generic holders for two or three values. Their public settable properties and
 * parameterless constructors fit what XmlSerializer needs to recreate them.
 */
using System;

namespace AMeshModel
{
    [Serializable]
    public class Pair<K, V>
    {
        public K Key { get; set; }
        public V Value { get; set; }
        public Pair() { }
        public Pair(K key, V value)
        {
            this.Key = key;
            this.Value = value;
        }//ctor
    }//class Pair
    //********************************************
    [Serializable]
    public class Triple<F, S, T>
    {
        public F First { get; set; }
        public S Second { get; set; }
        public T Third { get; set; }

        public Triple() { }
        public Triple(F first, S second, T third)
        {
            this.First = first;
            this.Second = second;
            this.Third = third;
        }//ctor
    }//class Triple
}//namespace
