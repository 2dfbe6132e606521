// Stand-in for the Unity engine: the asset types the code holds (Shader, Material, Texture,
// Texture2D, AssetBundle, ScriptableObject). Loaded art is a blank placeholder that keeps the
// values set on it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();
        public Shader shader;
        public int renderQueue = -1;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        /// <summary>The blank material a placeholder holds: no shader, a blank main texture.</summary>
        internal Material()
        {
            mainTexture = new Texture2D(0, 0);
        }

        public Material(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            m_Properties = new Dictionary<string, object>(source.m_Properties);
        }

        public Texture mainTexture
        {
            get { return GetProperty("_MainTex") as Texture; }
            set { m_Properties["_MainTex"] = value; }
        }

        private object GetProperty(string name)
        {
            object value;
            return m_Properties.TryGetValue(name, out value) ? value : null;
        }

        public bool HasProperty(string propertyName)
        {
            return true;
        }

        public void SetColor(string propertyName, Color color)
        {
            m_Properties[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            object value = GetProperty(propertyName);
            return value is Color ? (Color)value : Color.white;
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            m_Properties[propertyName] = texture;
        }
    }

    public sealed class MaterialPropertyBlock
    {
        private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

        public void Clear()
        {
            m_Colors.Clear();
        }

        public void SetColor(string name, Color value)
        {
            m_Colors[name] = value;
        }
    }

    public class Texture : Object
    {
        public virtual int width
        {
            get { return 0; }
            set { }
        }

        public virtual int height
        {
            get { return 0; }
            set { }
        }

        public int GetNativeTextureID()
        {
            return GetInstanceID();
        }
    }

    public class Texture2D : Texture
    {
        private int m_Width;
        private int m_Height;

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        /// <summary>The blank texture a placeholder holds.</summary>
        internal Texture2D()
        {
        }

        public override int width
        {
            get { return m_Width; }
        }

        public override int height
        {
            get { return m_Height; }
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Object m_Asset;

        public Object asset
        {
            get { return m_Asset; }
        }
    }

    /// <summary>
    /// A bundle read from a file: it holds no art, so an asset loaded from it is the placeholder
    /// that Engine.PlaceholderMaker makes for its name where that is of the type asked, else a
    /// blank one of the type asked (a texture a blank Texture2D, a prefab a blank object).
    /// </summary>
    public sealed class AssetBundle : Object
    {
        public AssetBundleRequest LoadAsync(string name, Type type)
        {
            AssetBundleRequest request = new AssetBundleRequest();
            request.m_Asset = Resources.Placeholder(name);
            if (!type.IsInstanceOfType(request.m_Asset))
            {
                request.m_Asset = Blank(name, type);
            }
            return request;
        }

        private static Object Blank(string name, Type type)
        {
            if (type == typeof(GameObject))
            {
                GameObject prefab = new GameObject(name);
                prefab.MakeAsset();
                return prefab;
            }
            Object asset = type == typeof(Texture) ? new Texture2D() : (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    public class ScriptableObject : Object
    {
    }
}
