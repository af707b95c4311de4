// Stand-in for UnityEngine.Resources and TextAsset: reads Assets/Resources/<path>.* once and
// caches it. .json/.txt give a TextAsset; .asset is a JSON object whose "type" names the class and
// whose other keys set its public fields; .prefab is {"components": [...], "children": {...}},
// built as an inactive template GameObject. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }

    public sealed class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new JsonStringEnumConverter() },
        };

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var key = Application.dataPath + "|" + path;
            if (!cache.TryGetValue(key, out var asset))
            {
                asset = Read(path);
                cache[key] = asset;
            }
            if (asset is GameObject prefab && typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                return prefab.GetComponent(systemTypeInstance);
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            return Engine.FindObjectsOfTypeAll(type);
        }

        private static Object Read(string path)
        {
            var full = Path.Combine(Application.dataPath, "Resources", path);
            var directory = Path.GetDirectoryName(full);
            if (!Directory.Exists(directory))
            {
                return null;
            }
            var file = Directory.GetFiles(directory, Path.GetFileName(full) + ".*").FirstOrDefault();
            if (file == null)
            {
                return null;
            }
            var text = File.ReadAllText(file);
            Object asset;
            switch (Path.GetExtension(file))
            {
                case ".asset":
                    asset = BuildObject(JsonDocument.Parse(text).RootElement, typeof(Object));
                    break;
                case ".prefab":
                    asset = BuildPrefab(JsonDocument.Parse(text).RootElement, Path.GetFileName(full));
                    break;
                default:
                    asset = new TextAsset { text = text };
                    break;
            }
            asset.name = Path.GetFileName(full);
            return asset;
        }

        private static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .Select(a => a.GetType(name) ?? ExportedTypes(a).FirstOrDefault(t => t.Name == name))
                .FirstOrDefault(t => t != null) ?? throw new InvalidOperationException("Unknown asset type " + name);
        }

        private static Type[] ExportedTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetExportedTypes();
            }
            catch (Exception)
            {
                return new Type[0];
            }
        }

        private static GameObject BuildPrefab(JsonElement json, string name)
        {
            Engine.buildingAsset++;
            try
            {
                var gameObject = new GameObject(name);
                gameObject.SetActive(false);
                Fill(gameObject, json);
                return gameObject;
            }
            finally
            {
                Engine.buildingAsset--;
            }
        }

        private static void Fill(GameObject gameObject, JsonElement json)
        {
            if (json.TryGetProperty("components", out var components))
            {
                foreach (var entry in components.EnumerateArray())
                {
                    var isName = entry.ValueKind == JsonValueKind.String;
                    var type = FindType(isName ? entry.GetString() : entry.GetProperty("type").GetString());
                    var component = type == typeof(Transform) ? gameObject.transform : gameObject.AddComponent(type);
                    if (!isName)
                    {
                        SetMembers(component, entry);
                    }
                }
            }
            if (json.TryGetProperty("children", out var children))
            {
                foreach (var child in children.EnumerateObject())
                {
                    var childObject = new GameObject(child.Name);
                    childObject.transform.SetParent(gameObject.transform);
                    Fill(childObject, child.Value);
                }
            }
        }

        private static Object BuildObject(JsonElement json, Type declared)
        {
            var type = json.TryGetProperty("type", out var typeName) ? FindType(typeName.GetString()) : declared;
            var obj = (Object)Activator.CreateInstance(type);
            SetMembers(obj, json);
            return obj;
        }

        private static void SetMembers(object target, JsonElement json)
        {
            foreach (var property in json.EnumerateObject().Where(p => p.Name != "type"))
            {
                var members = target.GetType().GetMember(property.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // An unknown key throws here, while Unity's deserializer skips data that has no
                // matching field. This stub also sets writable properties and any non-public
                // field, whereas Unity serializes only public fields and fields marked
                // SerializeField.
                var member = members.FirstOrDefault(m => m is FieldInfo || m is PropertyInfo p && p.CanWrite)
                    ?? throw new InvalidOperationException(target.GetType().Name + " has no field " + property.Name);
                if (member is FieldInfo field)
                {
                    field.SetValue(target, Convert(property.Value, field.FieldType));
                }
                else
                {
                    var info = (PropertyInfo)member;
                    info.SetValue(target, Convert(property.Value, info.PropertyType));
                }
            }
        }

        private static object Convert(JsonElement json, Type type)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (json.ValueKind == JsonValueKind.String)
                {
                    return Load(json.GetString(), type);
                }
                if (json.ValueKind != JsonValueKind.Object)
                {
                    return null;
                }
                if (typeof(Component).IsAssignableFrom(type))
                {
                    return BuildPrefab(json, type.Name).GetComponent(type);
                }
                return BuildObject(json, type);
            }
            if (type.IsArray && json.ValueKind == JsonValueKind.Array)
            {
                var items = json.EnumerateArray().Select(e => Convert(e, type.GetElementType())).ToArray();
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && json.ValueKind == JsonValueKind.Array)
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var e in json.EnumerateArray())
                {
                    list.Add(Convert(e, type.GetGenericArguments()[0]));
                }
                return list;
            }
            return JsonSerializer.Deserialize(json.GetRawText(), type, options);
        }
    }
}
