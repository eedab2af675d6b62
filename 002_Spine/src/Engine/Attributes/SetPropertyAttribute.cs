/*
 * Unity property attribute that carries a single Name string, set once through its constructor.
 */
using UnityEngine;

namespace Engine.Attributes
{
    public class SetPropertyAttribute : PropertyAttribute
    {
        public SetPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
