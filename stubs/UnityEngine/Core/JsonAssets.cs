// Part of the stand-in of the Unity engine: the reader of resource files (JSON prefabs and ScriptableObject assets).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// A ScriptableObject asset is {"type": "LevelsContainer", fields...}. A prefab is {"name", "tag",
    /// "active", "position", "rotation" (euler), "scale", "layer", "components": [{"type", "enabled", fields...}],
    /// "children": [prefab...]}. Fields are read as serialized (public or [SerializeField], base classes too;
    /// engine components also take their public properties); enums by name; vectors and colors as arrays;
    /// lists and arrays as arrays; serializable classes and structs as objects; a type with an implicit
    /// conversion from a number from a number. An engine object is a string: "#Name" for the object of
    /// that name in the same prefab (or its component of the field's type), a resource path for an asset
    /// or prefab, and a placeholder of that name for Sprite, Material and other plain assets.
    /// </summary>
    internal static class JsonAssets
    {
        sealed class Context { public string path; public GameObject root; }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static readonly Dictionary<(Type, string), Object> placeholders = new Dictionary<(Type, string), Object>();
        static readonly JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        /// <summary>Reads the asset; register is called as soon as it exists, so assets may refer to each other.</summary>
        public static Object Read(string file, string path, Action<Object> register)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), options))
            {
                JsonElement root = doc.RootElement;
                var ctx = new Context { path = path };
                if (!root.TryGetProperty("components", out _) && root.TryGetProperty("type", out JsonElement typeName))
                {
                    Type t = FindType(typeName.GetString());
                    if (t == null || !typeof(ScriptableObject).IsAssignableFrom(t)) throw new InvalidDataException("unknown asset type " + typeName);
                    var asset = (Object)Serialization.New(t);
                    asset.name = Path.GetFileName(path);
                    register(asset);
                    Fill(asset, root, ctx, true);
                    return asset;
                }
                var fills = new List<(object, JsonElement)>();
                ctx.root = Build(root, fills, ctx);
                register(ctx.root);
                foreach (var (target, e) in fills) Fill(target, e, ctx, true);
                return ctx.root;
            }
        }

        static GameObject Build(JsonElement e, List<(object, JsonElement)> fills, Context ctx)
        {
            var go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject", true);
            if (e.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (e.TryGetProperty("layer", out JsonElement layer)) go.layer = layer.GetInt32();
            if (e.TryGetProperty("active", out JsonElement active)) go.SetActiveRaw(active.GetBoolean());
            if (e.TryGetProperty("components", out JsonElement comps))
            {
                foreach (JsonElement c in comps.EnumerateArray())
                {
                    string name = c.GetProperty("type").GetString();
                    Type t = name == "Transform" || name == "RectTransform" ? typeof(Transform).Assembly.GetType("UnityEngine." + name) : FindType(name);
                    if (t == null || !typeof(Component).IsAssignableFrom(t)) { Debug.LogError("Resources/" + ctx.path + ": unknown component type " + name); continue; }
                    Component comp = typeof(Transform).IsAssignableFrom(t) ? go.AddComponent(t) : go.AddComponentRaw(t);
                    if (c.TryGetProperty("enabled", out JsonElement en))
                        comp.GetType().GetProperty("enabled")?.SetValue(comp, en.GetBoolean());
                    fills.Add((comp, c));
                }
                foreach (Component c in go.components.ToArray())
                    foreach (RequireComponent req in c.GetType().GetCustomAttributes(typeof(RequireComponent), true))
                        if (req.m_Type0 != null && !req.m_Type0.IsAbstract && go.GetComponent(req.m_Type0) == null) go.AddComponent(req.m_Type0);
            }
            Transform tr = go.transform;
            if (e.TryGetProperty("position", out JsonElement pos)) tr.localPosition = (Vector3)Read(pos, typeof(Vector3), ctx);
            if (e.TryGetProperty("rotation", out JsonElement rot)) tr.localRotation = Quaternion.Euler((Vector3)Read(rot, typeof(Vector3), ctx));
            if (e.TryGetProperty("scale", out JsonElement scale)) tr.localScale = (Vector3)Read(scale, typeof(Vector3), ctx);
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement c in children.EnumerateArray())
                {
                    Transform child = Build(c, fills, ctx).transform;
                    child.parentT = tr;
                    tr.children.Add(child);
                }
            return go;
        }

        static void Fill(object target, JsonElement e, Context ctx, bool top)
        {
            Type type = target.GetType();
            foreach (JsonProperty p in e.EnumerateObject())
            {
                if (top && (p.Name == "type" || p.Name == "enabled")) continue;
                try
                {
                    FieldInfo f = Array.Find(Serialization.Fields(type), x => x.Name == p.Name);
                    if (f != null) { f.SetValue(target, Read(p.Value, f.FieldType, ctx)); continue; }
                    PropertyInfo prop = type.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public);
                    if (prop != null && prop.SetMethod != null && prop.SetMethod.IsPublic && Serialization.IsEngineType(prop.DeclaringType))
                        prop.SetValue(target, Read(p.Value, prop.PropertyType, ctx));
                }
                catch (Exception ex)
                {
                    Debug.LogWarning("Resources/" + ctx.path + ": " + type.Name + "." + p.Name + ": " + (ex.InnerException ?? ex).Message);
                }
            }
        }

        static object Read(JsonElement v, Type t, Context ctx)
        {
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
            if (t.IsPrimitive) return Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (v.ValueKind == JsonValueKind.String) return Reference(v.GetString(), t, ctx);
                if (v.ValueKind == JsonValueKind.Object && !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject))
                {
                    var inline = (Object)Serialization.New(t);
                    Fill(inline, v, ctx, false);
                    return inline;
                }
                throw new InvalidDataException("an engine object is given as a string");
            }
            if (t.IsArray)
            {
                Array a = Array.CreateInstance(t.GetElementType(), v.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in v.EnumerateArray()) a.SetValue(Read(item, t.GetElementType(), ctx), i++);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement item in v.EnumerateArray()) list.Add(Read(item, t.GetGenericArguments()[0], ctx));
                return list;
            }
            if (v.ValueKind == JsonValueKind.Number)
            {
                MethodInfo op = FromNumber(t, v.TryGetInt32(out _));
                if (op != null) return op.Invoke(null, new[] { Convert.ChangeType(v.GetDouble(), op.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
            }
            if (v.ValueKind == JsonValueKind.Array && t.IsValueType)
            {
                int n = v.GetArrayLength();
                foreach (ConstructorInfo c in t.GetConstructors())
                {
                    ParameterInfo[] ps = c.GetParameters();
                    if (ps.Length != n || !Array.TrueForAll(ps, x => x.ParameterType == typeof(float))) continue;
                    var args = new object[n];
                    int i = 0;
                    foreach (JsonElement item in v.EnumerateArray()) { args[i] = item.GetSingle(); i++; }
                    return c.Invoke(args);
                }
            }
            if (v.ValueKind == JsonValueKind.Object)
            {
                object instance = Serialization.New(t);
                Fill(instance, v, ctx, false);
                return instance;
            }
            throw new InvalidDataException("cannot read " + v.ValueKind + " as " + t.Name);
        }

        /// <summary>A static implicit conversion to t from an int (preferred for whole numbers) or a float/double.</summary>
        static MethodInfo FromNumber(Type t, bool whole)
        {
            MethodInfo best = null;
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public))
            {
                if (m.Name != "op_Implicit" || m.ReturnType != t) continue;
                Type p = m.GetParameters()[0].ParameterType;
                if (p == typeof(int) && whole) return m;
                if (p == typeof(float) || p == typeof(double) || p == typeof(int) || p == typeof(long)) best = best ?? m;
            }
            return best;
        }

        static object Reference(string s, Type t, Context ctx)
        {
            // Sprites, materials and other plain assets become empty placeholders. Each is named
            // by the string and shared per type and name. In Unity such fields refer to real
            // loaded assets.
            bool plain = !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject) && !typeof(ScriptableObject).IsAssignableFrom(t) && t != typeof(Object);
            if (plain)
            {
                if (!placeholders.TryGetValue((t, s), out Object ph))
                {
                    ph = (Object)Serialization.New(t);
                    ph.name = s;
                    placeholders[(t, s)] = ph;
                }
                return ph;
            }
            Object found;
            if (s.StartsWith("#"))
            {
                found = null;
                if (ctx.root != null)
                    foreach (Transform node in ctx.root.transform.Subtree())
                        if (node.name == s.Substring(1)) { found = node.gameObject; break; }
            }
            else found = Resources.Load(s);
            Object result = Resources.As(found, t);
            if (result == null) throw new InvalidDataException("'" + s + "' gives no " + t.Name);
            return result;
        }

        /// <summary>An engine object type by class name or full name, across the loaded assemblies.</summary>
        public static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly a in assemblies)
            {
                found = a.GetType(name);
                if (found != null && typeof(Object).IsAssignableFrom(found)) return types[name] = found;
            }
            foreach (Assembly a in assemblies)
            {
                Type[] all;
                try { all = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { all = e.Types; }
                foreach (Type t in all)
                    if (t != null && t.Name == name && !t.IsNested && typeof(Object).IsAssignableFrom(t)) return types[name] = t;
            }
            return null;
        }
    }
}
