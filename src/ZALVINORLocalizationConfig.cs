/*
 * Defines serializable resources that map a key to a list of strings or textures. Values on each
 * subclass returns the same list as ResourceValues, so both names read and edit one list.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ZALVINORLocalizationConfig
{
    [System.Serializable]
    public class LocalizedResource<RESOURCE_TYPE>
    {
        public string Key;
        public List<RESOURCE_TYPE> ResourceValues;
    }

    [System.Serializable]
    public class StringResource : LocalizedResource<string>
    {
        public List<string> Values
        {
            get
            {
                return base.ResourceValues;
            }
        }
    }

    [System.Serializable]
    public class TextureResource : LocalizedResource<Texture>
    {
        public List<Texture> Values
        {
            get
            {
                return base.ResourceValues;
            }
        }
    }
}
