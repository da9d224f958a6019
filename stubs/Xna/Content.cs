// Stand-in for the XNA Framework: the content manager. Assets are read from the program's own
// folder: a Model from <name>.obj (Wavefront text), a Texture2D from <name>.png.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        public ContentManager(IServiceProvider serviceProvider) { }

        public T Load<T>(string assetName)
        {
            string name = assetName.Replace('\\', '/');
            if (!loaded.TryGetValue(name, out object asset))
            {
                string path = Path.Combine(AppContext.BaseDirectory, name);
                if (typeof(T) == typeof(Model))
                    asset = new Model(name, File.ReadAllLines(path + ".obj"));
                else
                {
                    // Only the name is kept; reading the file fails the load when it is missing.
                    File.ReadAllBytes(path + ".png");
                    asset = new Texture2D(name);
                }
                loaded[name] = asset;
            }
            return (T)asset;
        }

        public void Unload() => loaded.Clear();
    }
}
