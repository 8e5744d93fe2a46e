/*
 * Marks a class with a resource key string; AttributeUsage limits it to classes, at most one per
 * class.
 */
using System;

namespace ZalvaTo.Lib.Core.Clients.Interfaces
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ResourceIndexedAttribute : Attribute
    {
        public string ResourceKey { get; }

        public ResourceIndexedAttribute(string resourceKey)
        {
            ResourceKey = resourceKey;
        }
    }
}
