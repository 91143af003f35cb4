// Stand-in for the engine's animation, audio, camera, rendering, mesh, terrain, screen, quality, device and PlayerPrefs APIs: values kept and given back.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string State;

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0; }
        public void Play(string stateName) { State = stateName; }

        internal override Component Copy()
        {
            Animator a = (Animator)base.Copy();
            a.parameters = new Dictionary<string, object>(parameters);
            return a;
        }
    }

    public class Animation : Behaviour
    {
        public void Play() { }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public float pitch = 1;
        public float volume = 1;
        public void Play() { isPlaying = true; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        // The enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject o in Engine.Objects)
                {
                    Camera c = o.GetComponent<Camera>();
                    if (o.tag == "MainCamera" && c && c.enabled && o.activeInHierarchy) return c;
                }
                return null;
            }
        }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };
    }

    public class Sprite { }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class Mesh
    {
        Vector3[] verts = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];

        // Reads give a copy, as the engine does.
        public Vector3[] vertices
        {
            get { return (Vector3[])verts.Clone(); }
            set { verts = (Vector3[])value.Clone(); }
        }

        public void SetVertices(List<Vector3> list) { verts = list.ToArray(); }
        // Normals only shade the mesh, and nothing is drawn here.
        public void SetNormals(List<Vector3> list) { }
        public void SetUVs(int channel, List<Vector2> list) { uv = list.ToArray(); }
        public void SetTriangles(List<int> list, int submesh) { triangles = list.ToArray(); }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public class Terrain : Behaviour
    {
        public float detailObjectDensity = 1;
        public float detailObjectDistance = 80;
        public float treeDistance = 5000;
        public float treeBillboardDistance = 50;
    }

    public struct Resolution
    {
        public int width, height;
    }

    // A stand-in display with a few resolutions.
    public static class Screen
    {
        public static Resolution[] resolutions =
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 },
            new Resolution { width = 1920, height = 1080 }
        };

        public static Resolution currentResolution;
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool full)
        {
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = full;
        }

        internal static void Reset() { SetResolution(1920, 1080, true); }
    }

    public enum ShadowResolution { Low, Medium, High, VeryHigh }
    public enum ShadowQuality { Disable, HardOnly, All }

    // Six quality levels.
    public static class QualitySettings
    {
        static int level;
        public static int vSyncCount;
        public static ShadowResolution shadowResolution;
        public static float shadowDistance;
        public static ShadowQuality shadows;
        public static int masterTextureLimit;

        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = Math.Max(0, Math.Min(5, index)); }

        internal static void Reset()
        {
            level = 3;
            vSyncCount = 1;
            shadowResolution = ShadowResolution.High;
            shadowDistance = 100;
            shadows = ShadowQuality.All;
            masterTextureLimit = 0;
        }
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public static class SystemInfo
    {
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
    }

    // Ints, floats and strings kept in one file, so saves outlast a restart.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string Path
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "game.prefs"; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(Path))
                    {
                        foreach (string line in File.ReadAllLines(Path))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(Path, lines);
        }

        // Reads the file again, as a restart does.
        public static void Reload() { values = null; }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key)
        {
            int v;
            return Values.TryGetValue(key, out string s) && int.TryParse(s, out v) ? v : 0;
        }

        public static float GetFloat(string key)
        {
            float v;
            return Values.TryGetValue(key, out string s) && float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }
}
