// Unity stand-in (stubs/): textures, materials, text assets and Resources.Load; plain state, no rendering. Written for this project, not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { name = ""; }
    }

    /// <summary>A movie as the renderer's plain state: nothing decodes or shows it; it keeps whether it loops and plays.</summary>
    public sealed class MovieTexture : Texture
    {
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>A material with named colours, floats, vectors and textures; its shader source declares which properties it has.</summary>
    public class Material : Object
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();
        private readonly HashSet<string> _declared = new HashSet<string>();

        /// <summary>A material from shader source: each "_Name (" in it declares a property, as in a Properties block.</summary>
        public Material(string contents)
        {
            name = contents;
            foreach (Match m in Regex.Matches(contents, @"(_\w+)\s*\(")) _declared.Add(m.Groups[1].Value);
        }

        public Material(Material source)
        {
            name = source.name;
            _properties = new Dictionary<string, object>(source._properties);
            _declared = source._declared;
        }

        private T Get<T>(string key, T fallback) { object v; return _properties.TryGetValue(key, out v) ? (T)v : fallback; }

        public bool HasProperty(string propertyName) { return _declared.Contains(propertyName); }
        public void SetColor(string propertyName, Color color) { _properties[propertyName] = color; }
        public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
        public void SetFloat(string propertyName, float value) { _properties[propertyName] = value; }
        public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public void SetVector(string propertyName, Vector4 vector) { _properties[propertyName] = vector; }
        public Vector4 GetVector(string propertyName) { return Get(propertyName, Vector4.zero); }
        public void SetTexture(string propertyName, Texture texture) { _properties[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
        public void SetTextureOffset(string propertyName, Vector2 offset) { _properties[propertyName + "_Offset"] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_Offset", Vector2.zero); }
        public void SetTextureScale(string propertyName, Vector2 scale) { _properties[propertyName + "_Scale"] = scale; }
        public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "_Scale", Vector2.one); }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public static class Resources
    {
        /// <summary>The Resources folder: UNITY_RESOURCES_PATH, else Resources beside the running program.</summary>
        public static string path { get; set; } = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH") ?? Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Loads Resources/&lt;name&gt;.* as a text asset; null when no such file exists.</summary>
        public static Object Load(string name, Type systemTypeInstance)
        {
            string dir = Path.GetDirectoryName(Path.Combine(path, name));
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(name) + ".*"))
                if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                    return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(name) };
            return null;
        }
    }
}
