// Stand-in for the XNA Framework: the renderer. It draws nothing; it prints what each frame shows,
// one line per draw, numbers in the invariant culture.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode { AlphaBlend }
    public enum SpriteSortMode { FrontToBack }
    public enum SaveStateMode { SaveState }
    public enum SpriteEffects { None }

    /// <summary>Only named: the screen stand-in prints no colours.</summary>
    public enum Color { White, DarkRed }

    public struct Viewport
    {
        public int Width, Height;
    }

    public class GraphicsDevice
    {
        int frame;

        public Viewport Viewport { get; } = new Viewport { Width = 800, Height = 600 };

        /// <summary>
        /// Ignores the colour and prints the next frame number from 1, where XNA fills the render
        /// target with it.
        /// </summary>
        public void Clear(Color color) => Console.WriteLine("frame " + ++frame);
    }

    public class Texture2D
    {
        internal readonly string Name;
        internal Texture2D(string name) { Name = name; }
    }

    public class BasicEffect
    {
        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public bool TextureEnabled { get; set; }

        /// <summary>
        /// Empty here; XNA's sets up three directional lights.
        /// </summary>
        public void EnableDefaultLighting() { }
    }

    public class ModelMesh
    {
        readonly string name;
        public BoundingSphere BoundingSphere { get; }
        public List<BasicEffect> Effects { get; } = new List<BasicEffect> { new BasicEffect() };

        internal ModelMesh(string name, List<Vector3> vertices)
        {
            this.name = name;
            Vector3 min = new Vector3(vertices.Min(v => v.X), vertices.Min(v => v.Y), vertices.Min(v => v.Z));
            Vector3 max = new Vector3(vertices.Max(v => v.X), vertices.Max(v => v.Y), vertices.Max(v => v.Z));
            Vector3 center = (min + max) * 0.5f;
            BoundingSphere = new BoundingSphere { Center = center, Radius = vertices.Max(v => (v - center).Length()) };
        }

        /// <summary>Prints the asset, the translation of its effect's World and that World's scale.</summary>
        public void Draw()
        {
            System.Numerics.Matrix4x4 world = Effects[0].World.Value;
            float scale = new System.Numerics.Vector3(world.M11, world.M12, world.M13).Length();
            Console.WriteLine(FormattableString.Invariant($"{name} {world.M41} {world.M42} {world.M43} scale {scale}"));
        }
    }

    public class Model
    {
        public List<ModelMesh> Meshes { get; } = new List<ModelMesh>();

        /// <summary>One mesh, from the "v x y z" lines of a Wavefront file.</summary>
        internal Model(string name, string[] lines)
        {
            List<Vector3> vertices = lines.Select(line => line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                .Where(words => words.Length >= 4 && words[0] == "v")
                .Select(words => new Vector3(Number(words[1]), Number(words[2]), Number(words[3]))).ToList();
            Meshes.Add(new ModelMesh(name, vertices));
        }

        static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
    }

    public class SpriteBatch
    {
        public SpriteBatch(GraphicsDevice graphicsDevice) { }

        /// <summary>
        /// Empty: nothing is batched, so each Draw prints at once instead of at End.
        /// </summary>
        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode) { }
        public void End() { }

        /// <summary>Prints the asset, the position and the source rectangle.</summary>
        public void Draw(Texture2D texture, Vector2 position, Rectangle sourceRectangle, Color color) =>
            Console.WriteLine(FormattableString.Invariant(
                $"{texture.Name} {position.X} {position.Y} source {sourceRectangle.X} {sourceRectangle.Y} {sourceRectangle.Width} {sourceRectangle.Height}"));

        /// <summary>
        /// Drops rotation, origin, scale, effects and layer depth, which XNA applies, and prints as
        /// the shorter overload.
        /// </summary>
        public void Draw(Texture2D texture, Vector2 position, Rectangle sourceRectangle, Color color, float rotation,
            Vector2 origin, float scale, SpriteEffects effects, float layerDepth) => Draw(texture, position, sourceRectangle, color);
    }
}
