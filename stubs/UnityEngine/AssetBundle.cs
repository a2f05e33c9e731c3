// Stand-in for Unity's asset bundles. The placeholder format holds one asset a line: its name, then the
// component types it carries (looked up in the game's assembly, then in UnityEngine). Assets come back as
// inactive prefabs, so their components do not wake.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private static readonly List<AssetBundle> s_loaded = new List<AssetBundle>();
        private readonly Dictionary<string, GameObject> m_assets = new Dictionary<string, GameObject>();

        public static IEnumerable<AssetBundle> GetAllLoadedAssetBundles() => s_loaded;

        public static AssetBundle LoadFromStream(Stream stream)
        {
            var bundle = new AssetBundle();
            using (var reader = new StreamReader(stream))
            {
                for (string line; (line = reader.ReadLine()) != null;)
                {
                    string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length == 0)
                        continue;
                    var prefab = new GameObject(words[0]);
                    prefab.SetActive(false);
                    foreach (string type in words.Skip(1))
                        prefab.AddComponent(Type.GetType(type + ", assembly_valheim") ?? Type.GetType("UnityEngine." + type, true));
                    bundle.m_assets[words[0]] = prefab;
                }
            }
            s_loaded.Add(bundle);
            return bundle;
        }

        public T LoadAsset<T>(string name) where T : Object => m_assets.TryGetValue(name, out GameObject asset) ? asset as T : null;

        public T[] LoadAllAssets<T>() where T : Object => m_assets.Values.OfType<T>().ToArray();
    }
}
