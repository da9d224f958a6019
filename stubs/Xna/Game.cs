// Stand-in for the XNA Framework: the game loop, which plays one frame (Update, then Draw) for each
// line that the pad stand-in reads from standard input.
using System;
using System.ComponentModel.Design;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public class Game
    {
        bool exiting;

        public IServiceProvider Services { get; } = new ServiceContainer();

        public void Run()
        {
            Initialize();
            GameTime gameTime = new GameTime();
            while (!exiting && GamePad.ReadFrame())
            {
                Update(gameTime);
                if (!exiting)
                    Draw(gameTime);
            }
            UnloadGraphicsContent(true);
        }

        public void Exit() => exiting = true;

        protected virtual void Initialize() => LoadGraphicsContent(true);
        protected virtual void LoadGraphicsContent(bool loadAllContent) { }
        protected virtual void UnloadGraphicsContent(bool unloadAllContent) { }
        protected virtual void Update(GameTime gameTime) { }
        protected virtual void Draw(GameTime gameTime) { }
    }

    public class GraphicsDeviceManager
    {
        public GraphicsDeviceManager(Game game) { }

        public GraphicsDevice GraphicsDevice { get; } = new GraphicsDevice();
    }
}
