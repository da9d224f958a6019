/*
 * Runs a 3D gamepad shooter where the ship fires missiles at enemy ships that split into smaller
 * copies when hit. Initialize creates the enemy pool and seeds three live enemies, and
 * LoadGraphicsContent then attaches models and HUD textures to those objects, so the arrays must
 * exist before content loads. Each Update applies input, moves enemies, checks ramming, wraps the
 * ship, moves missiles and checks hits. The shared counters enemyKills and enemysurvivers decide
 * whether the console texture switches to the win or lose screen. Draw renders terrain, ship, live
 * missiles and live enemies, then the HUD sprites on top.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SpaceGame
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        ContentManager content;
        GameObject ship = new GameObject();
        GameObject[] missiles;
        GameObject[] enemyShips;
        GameObject terrain = new GameObject();
        /// <summary>
        /// Frame counter advanced once per Draw; it drives the constant spin of every enemy model.
        /// </summary>
        float county;
        Vector3 shipMinPosition = new Vector3(-250, -250, 45);
        Vector3 shipMaxPosition = new Vector3(250, 250, 45);
        /// <summary>
        /// The win screen appears once enemyKills reaches 5, so starting at -3 needs eight
        /// increments. curEnemyShips is how many leading enemyShips slots are updated; the rest are
        /// spare slots for splits.
        /// </summary>
        int enemyKills = -3; int lives = 3; int curEnemyShips = 3;
        Random randnum = new Random();
        Camera camera = new Camera();
        /// <summary>
        /// Added to the ship position once per Update after wrapping.
        /// </summary>
        Vector3 modelVelocity = Vector3.Zero;
        GamePadState previousState;
        /// <summary>
        /// Counts enemies that rammed the ship; reaching 5 switches the console to the lose screen.
        /// </summary>
        int enemysurvivers;
        /// <summary>
        /// Thrust accumulated from the right shoulder button and added to the ship position on
        /// every update while the pad is connected, so the ship keeps drifting after the button is
        /// released.
        /// </summary>
        Vector3 modelvelocityold;
        HudItem console; HudItem light;
        /// <summary>
        /// The starting enemy scale, which halves across splits: 20 → 10 → 5 → 2.5.
        /// </summary>
        const float enemyShipStartScale = 20;
        const float missilePower = 50f;
        const int numMissles = 20;
        const int NUMENEMYSHIPS = 30;
        const float enemyShipMinVelocity = 1f;
        const float enemyShipMaxVelocity = 2.5f;
        const float SHIPSPEED = 5f;
        const float INPUTSENSITIVITY = 0.01f;
        SpriteBatch spriteBatch;
        float aspectRatio;
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            content = new ContentManager(Services);
        }
        
        protected override void Initialize()
        {
            camera.CameraType = "3rdPerson";
            camera.modelReference = terrain;
            // Width over height of the viewport, e.g. 800/600 gives 1.333 for the camera
            // projection.
            camera.aspectRatio = (float)graphics.GraphicsDevice.Viewport.Width / graphics.GraphicsDevice.Viewport.Height;
            ship.position = new Vector3(0, 45, 0);
            ship.rotation.Y = 0;
            spriteBatch = new SpriteBatch(graphics.GraphicsDevice);
            console = new HudItem();
            light = new HudItem();
            enemyShips = new GameObject[NUMENEMYSHIPS];
            // All 30 slots start dead at full scale, so a slot later claimed by a split already
            // has a valid object to overwrite.
            for (int i = 0; i < NUMENEMYSHIPS; i++)
            {
                enemyShips[i] = new GameObject();
                enemyShips[i].alive = false;
                enemyShips[i].scale = enemyShipStartScale;
            }
            for (int i = 0; i < curEnemyShips; i++)
            {
                enemyShips[i].alive = true;
                // The ship is still at X 0 and Z 0 here, so each seeded enemy lands uniformly in
                // -250..250 on both axes at the ship's height of 45.
                enemyShips[i].position.X = MathHelper.Lerp(ship.position.X-250 , ship.position.X +250, (float)randnum.NextDouble());
                enemyShips[i].position.Y = 45;
                enemyShips[i].position.Z = MathHelper.Lerp(ship.position.Z-250, ship.position.Z+250, (float)randnum.NextDouble());
                // Per-update speed on each axis is drawn from -3 to 3.
                enemyShips[i].velocity.X = MathHelper.Lerp(-3, 3, (float)randnum.NextDouble());
                enemyShips[i].velocity.Y = 0;
                enemyShips[i].velocity.Z = MathHelper.Lerp(-3 , 3, (float)randnum.NextDouble());

            }

            base.Initialize();
        }

        protected override void LoadGraphicsContent(bool loadAllContent)
        {

            if (loadAllContent)
            {
                // Load models, textures, shaders, etc here
                ship.model = content.Load<Model>(@"Models\Ship");
                
                // This scale is reused for the missile draw transform and for the ship's collision
                // radius.
                ship.scale = 0.5f;
                terrain.model = content.Load<Model>(@"Models\Terrain");
          

                terrain.scale = 0.00001f; missiles = new GameObject[numMissles];

                console.Texture = content.Load<Texture2D>(@"Models\HUD");
                console.Height = 600;
                console.Width = 800;
                light.Texture = content.Load<Texture2D>(@"Models\Light");
                light.Height = 32;
                light.Width = 32;
                // Centers the light over the console: 800/2 - 32/2 = 384 pixels across, 28 down.
                light.Position = new Point(console.Width / 2 - light.Width / 2, 28);
                for (int i = 0; i < numMissles; i++)
                {
                    missiles[i] = new GameObject();
                    missiles[i].model = content.Load<Model>(@"Models\Shot");
                    // Missiles are drawn at the ship's scale, so this value only affects the
                    // missile collision radius.
                    missiles[i].scale = 10;
                }
                for (int i = 0; i < NUMENEMYSHIPS; i++)
                {
                    enemyShips[i].model = content.Load<Model>(@"Models\Windmill");
                }

            }
            // The camera keeps its own ratio from Initialize; this field is not passed to it.
            aspectRatio = (float)graphics.GraphicsDevice.Viewport.Width / graphics.GraphicsDevice.Viewport.Height;
        }

        protected override void UnloadGraphicsContent(bool unloadAllContent)
        {

            if (unloadAllContent)
            {
                // Releases every asset loaded through this ContentManager.
                content.Unload();
            }
        }

        protected override void Update(GameTime gameTime)
        {

            if (Microsoft.Xna.Framework.Input.GamePad.GetState(PlayerIndex.One).Buttons.Back == Microsoft.Xna.Framework.Input.ButtonState.Pressed)
                this.Exit();
            // Input runs first, so thrust drift is already applied before the wrap checks below;
            // UpdateEnemyPosition also tests ramming before the ship is wrapped.
            UpdateInput();
            UpdateEnemyPosition();
            //keep ship from moving far from center
            if (ship.position.X > 500f || ship.position.X < -500f)
            {
                // Mirrors the coordinate rather than clamping it: X 503 becomes -503, and
                // continued motion in the same direction brings the ship back inside the range.
                ship.position.X = ship.position.X * -1f;
            }
            if (ship.position.Z > 500f || ship.position.Z < -500f)
            {
                ship.position.Z = ship.position.Z * -1f;
            }
            light.update();
            ship.position += modelVelocity;
            UpdateMissiles();

            // Win is checked before lose, so if both thresholds hold the lose texture is the one
            // left in place.
            if (enemyKills >= 5)
            {
                console.Texture = content.Load<Texture2D>(@"Models\Win");
            }
            if (enemysurvivers >= 5)
            {
                console.Texture = content.Load<Texture2D>(@"Models\Lose");
            }


            base.Update(gameTime);
        }

        protected void UpdateInput()
        {
            GamePadState currentState = GamePad.GetState(PlayerIndex.One);
            if (currentState.IsConnected)
            {
                // Fires only on the frame A changes from released to pressed, so holding A gives
                // one missile.
                if (currentState.Buttons.A == ButtonState.Pressed)
                {
                    if (previousState.Buttons.A == ButtonState.Released)
                    {
                        FireMissle();
                    }
                }
                // previousState is only refreshed while the pad is connected.
                previousState = currentState;


                if (currentState.Buttons.RightShoulder == ButtonState.Pressed)
                {
                    // Adds 0.05 per update in the facing direction: yaw 0 pushes +Z, yaw π/2
                    // pushes +X.
                    modelvelocityold.X +=  (float)Math.Sin(ship.rotation.Y) * 0.05f;
                    modelvelocityold.Z += (float)Math.Cos(ship.rotation.Y) * 0.05f;

                }
                // A full right stick (X = 1) turns the ship by -0.1 radians per update.
                ship.rotation.Y -= currentState.ThumbSticks.Left.X * 0.1f;
                ship.position += modelvelocityold;
                if (currentState.Buttons.B == ButtonState.Pressed)
                {
                    // B resets position and faces the ship 180°, but the accumulated drift in
                    // modelvelocityold is kept.
                    ship.position = new Vector3(0, 45, 0);
                    ship.rotation = Vector3.Zero;
                    ship.rotation.Y = MathHelper.ToRadians(180);
                }
            }
        }

        /// <summary>
        /// Only the first curEnemyShips slots are moved or respawned; slots beyond it stay idle
        /// until a split claims them.
        /// </summary>
        private void UpdateEnemyPosition()
        {
            // The random ship moves around
            for (int i = 0; i < curEnemyShips; i++)
            {
                GameObject enemyShip = enemyShips[i];

                if (enemyShip.alive)
                {
                    enemyShip.position.Z += enemyShip.velocity.Z;
                    enemyShip.position.X += enemyShip.velocity.X;
                    // Uses the same mirroring wrap as the ship at ±500.
                    if (enemyShip.position.X > 500f || enemyShip.position.X < -500f)
                    {
                        enemyShip.position.X = enemyShip.position.X * -1f;
                    }
                    if (enemyShip.position.Z > 500f || enemyShip.position.Z < -500f)
                    {
                        enemyShip.position.Z = enemyShip.position.Z * -1f;
                    }
                }
                // if the enemy ship is dead, then respawn it and split it in two.

                else if (enemyShip.scale < 5)
                {


                    // Enemies already below scale 5 stay dead. The first update that visits one
                    // adds one to enemyKills and marks it dieing, so it is counted once.
                    if (!enemyShip.dieing)
                        enemyKills++;
                    enemyShip.dieing = true;


                }
                else
                {
                    // A dead enemy of scale 5 or more comes back in the same slot at half scale
                    // near where it died. A second half is placed in slot curEnemyShips. Example:
                    // a scale-20 enemy respawns within ±20 of its spot, then both halves become
                    // scale 10.
                    enemyShip.alive = true;
                    enemyShip.rotation.X = 0;
                    enemyShip.position.X = MathHelper.Lerp(enemyShip.position.X - enemyShip.scale, enemyShip.position.X + enemyShip.scale, (float)randnum.NextDouble());
                    enemyShip.position.Y = 45;
                    enemyShip.position.Z = MathHelper.Lerp(enemyShip.position.Z - enemyShip.scale, enemyShip.position.Z + enemyShip.scale, (float)randnum.NextDouble());
                    MathHelper.Lerp(enemyShipMinVelocity, enemyShipMaxVelocity, (float)randnum.NextDouble());

                    enemyShip.velocity.X = MathHelper.Lerp(-3, 3, (float)randnum.NextDouble());
                    enemyShip.velocity.Y = 0;
                    enemyShip.velocity.Z = MathHelper.Lerp(-3, 3, (float)randnum.NextDouble());
                    enemyShip.scale = enemyShip.scale * .5f;

                    //splits


                    enemyShips[curEnemyShips].alive = true;
                    enemyShips[curEnemyShips].rotation.X = 0;
                    // The offset uses the already halved scale, so a scale-10 piece lands within
                    // ±100 of its sibling.
                    enemyShips[curEnemyShips].position.X = MathHelper.Lerp((enemyShip.position.X - (enemyShip.scale * 10)), enemyShip.position.X + (enemyShip.scale * 10), (float)randnum.NextDouble());
                    enemyShips[curEnemyShips].position.Y = 45;
                    enemyShips[curEnemyShips].position.Z = MathHelper.Lerp((enemyShip.position.Z - (enemyShip.scale * 10)), enemyShip.position.Z + (enemyShip.scale * 10), (float)randnum.NextDouble());


                    enemyShips[curEnemyShips].velocity.X = MathHelper.Lerp(-3, 3, (float)randnum.NextDouble());
                    enemyShips[curEnemyShips].velocity.Y = 0;
                    enemyShips[curEnemyShips].velocity.Z = MathHelper.Lerp(-3, 3, (float)randnum.NextDouble());
                    enemyShips[curEnemyShips].scale = enemyShip.scale;

                    // The counter only grows up to the pool size; slots are never handed back.
                    if (curEnemyShips < NUMENEMYSHIPS)
                    {
                        curEnemyShips++;
                    }


                }


            }
            // Ramming is tested after enemies move, against the ship's position before this
            // frame's wrap and modelVelocity.
            TestCollision();
        }
        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.DarkRed);
            // The terrain is tipped -90° about X and shifted; its position field is not used here.
            Matrix world = Matrix.CreateScale(terrain.scale) * Matrix.CreateRotationX(MathHelper.ToRadians(-90)) * Matrix.CreateTranslation(60, 0, -10);

            DrawModel(terrain.model, world);
            county++;
            // XNA multiplies row vectors left to right, so the model is scaled, turned 90° about
            // X, then rolled, pitched, yawed and finally moved to the ship position.
            Matrix worldTransform = Matrix.CreateScale(ship.scale) * Matrix.CreateRotationX(MathHelper.ToRadians(90)) * Matrix.CreateRotationZ(ship.rotation.Z) * Matrix.CreateRotationX(ship.rotation.X) * Matrix.CreateRotationY(ship.rotation.Y) * Matrix.CreateTranslation(ship.position);

            DrawModel(ship.model, worldTransform);



            foreach (GameObject missle in missiles)
            {

                if (missle.alive)
                {
                    // Missiles are drawn with the ship's scale and the yaw they were fired with.
                    Matrix missleTransform = Matrix.CreateScale(ship.scale) * Matrix.CreateRotationY(missle.rotation.Y) * Matrix.CreateTranslation(missle.position);

                    DrawModel(missle.model, missleTransform);
                }
            }
            GameObject enemymodel;
            // Walks all 30 slots rather than curEnemyShips, drawing any that are alive.
            for (int i = 0; i < NUMENEMYSHIPS; i++)
            {
                enemymodel = enemyShips[i];
                // Draw the enemy ships
                if (enemymodel.alive)
                {
                    // The spin adds 0.2 radians per drawn frame on top of each enemy's own yaw.
                    Matrix enemyTransform = Matrix.CreateScale(enemymodel.scale) * Matrix.CreateRotationY(county * -0.2f) * Matrix.CreateRotationY(enemymodel.rotation.Y) * Matrix.CreateRotationX(enemymodel.rotation.X) * Matrix.CreateTranslation(enemymodel.position);
                    DrawModel(enemymodel.model, enemyTransform);
                }
            }
            // SaveState restores device state after the sprites so the next frame's 3D drawing
            // starts from the same settings.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.SaveState);
            console.Draw(spriteBatch);
            light.Draw(spriteBatch);
            spriteBatch.End();

            base.Draw(gameTime);
        }




        /// <summary>
        /// The foreach casts every mesh effect to BasicEffect, so each model loaded here must use
        /// BasicEffect.
        /// </summary>
        private void DrawModel(Model model, Matrix world)
        {
            // Draw the model. A model is made up of meshes so loop through the shapes
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    // Apply some matrix to this shape here
                    effect.World = world;

                    effect.EnableDefaultLighting();
                    effect.TextureEnabled = true;
                    // The camera's modelReference is the terrain, whose position stays at zero
                    // here, so the view does not follow the ship.
                    effect.Projection = camera.CameraProj();
                    effect.View = camera.TransformedView(camera.CameraType);
                }

                // Draw the triangles forming the shape
                mesh.Draw();
            }
        }
        private void FireMissle()
        {
            // Takes the first dead slot; when all 20 missiles are alive the press does nothing.
            foreach (GameObject missle in missiles)
            {
                if (!missle.alive)
                {

                    // Vector3 is a struct, so the missile gets its own copy of the ship's
                    // rotation.
                    missle.rotation = ship.rotation;
                    missle.rotation.Z = -ship.rotation.Z;
                    missle.position = ship.position;
                    // Spawns 2 units above the ship.
                    missle.position.Y = ship.position.Y + 2;

                    missle.velocity = GetMissileMuzzleVelocity();
                    missle.alive = true;
                    break;
                }
            }
        }
        private Vector3 GetMissileMuzzleVelocity()
        {
            Matrix muzzleRotation = Matrix.CreateRotationY(ship.rotation.Y) * Matrix.CreateRotationX(MathHelper.ToRadians(0)) * Matrix.CreateRotationZ(MathHelper.ToRadians(0));


            // Backward is (0,0,1); rotated by the ship's yaw it matches the thrust direction, e.g.
            // yaw 0 gives (0,0,1) and a velocity of (0,0,50).
            Vector3 velocity = Vector3.Normalize(Vector3.Transform(Vector3.Backward, muzzleRotation));


            velocity *= missilePower;
            velocity.Y *= -1;
            velocity += ship.velocity;
            return velocity;
        }

        private void UpdateMissiles()
        {
            foreach (GameObject missle in missiles)
            {
                if (missle.alive)
                {
                    missle.position += missle.velocity;

                    // Check the distance of the bullet, from the center
                    if ((missle.position.Length()-ship.position.Length())>6000)
                    {
                        missle.alive = false;
                    }
                    TestCollision(missle);
                }
            }
        }

        private void TestCollision()
        {
            // The first mesh's bounding sphere stands in for the whole ship; at scale 0.5 its
            // radius shrinks to a quarter.
            BoundingSphere playerSphere = ship.model.Meshes[0].BoundingSphere;
            playerSphere.Center = ship.position;
            playerSphere.Radius = playerSphere.Radius * (ship.scale * 0.5f);

            foreach (GameObject enemyShip in enemyShips)
            {
                if (enemyShip.alive)
                {
                    BoundingSphere enemyShipSphere = enemyShip.model.Meshes[0].BoundingSphere;
                    enemyShipSphere.Center = enemyShip.position;
                    enemyShipSphere.Radius = enemyShipSphere.Radius * (enemyShip.scale * 0.5f);

                    if (enemyShipSphere.Intersects(playerSphere))
                    {
                        ship.position = new Vector3(0, 45, 0);
                        // A rammed enemy goes down the same path as one shot: if its scale is 5 or
                        // more it splits on the next update, otherwise it counts toward
                        // enemyKills.
                        enemyShip.alive = false;
                        lives--;
                        enemysurvivers++;
                    }
                }
            }

        }

        private void TestCollision(GameObject missle)
        {
            BoundingSphere missleSphere = missle.model.Meshes[0].BoundingSphere;
            missleSphere.Center = missle.position;
            // With the missile scale of 10, the factor 0.1 leaves the mesh radius unchanged.
            missleSphere.Radius = missleSphere.Radius * (missle.scale * 0.1f);

            foreach (GameObject enemyShip in enemyShips)
            {
                if (enemyShip.alive)
                {
                    BoundingSphere enemyShipSphere;
                    enemyShipSphere = enemyShip.model.Meshes[0].BoundingSphere;
                    enemyShipSphere.Center = enemyShip.position;
                    // Enemy spheres grow with scale: a scale-20 enemy gets 10 times its mesh
                    // radius.
                    enemyShipSphere.Radius = enemyShipSphere.Radius * (enemyShip.scale * 0.5f);

                    if (enemyShipSphere.Intersects(missleSphere) && enemyShip.alive)
                    {
                        // The loop keeps going after the hit, so one missile can bring down
                        // several overlapping enemies in the same update.
                        missle.alive = false;
                        enemyShip.alive = false;

                    }
                }
            }
        }

    }
}
