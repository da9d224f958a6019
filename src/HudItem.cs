using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SpaceGame
{
    /// <summary>
    /// Sprite on the HUD. update steps through a 2×2 sheet of 32-pixel frames, and Draw then uses
    /// the chosen frame.
    /// </summary>
    class HudItem
    {
        Point position;
        Texture2D texture;
        int width;
        int height;
        int county;
        //Rectangle that uses 0 to determine where in the art it is going to grab. 
        Rectangle sourceRectangle;
        public Point Position
        {

            get
            {
                return position;

            }
            set
            {
                position = value;

            }
        }

        public Texture2D Texture
        {
            get
            {
                return texture;

            }
            set
            {
                texture = value;
            }
        }

        public int Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }

        public int Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }

        public HudItem()
        {
            // width and height are still 0 at this point, so the first Draw sets the full
            // rectangle unless update has picked a cell before it.
            sourceRectangle= new Rectangle(0, 0, width, height);
        
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            // Used to store position of a picturebox
            Vector2 screenpos;
            screenpos= new Vector2(position.X, position.Y);
            // used to store the origin of your image
            Vector2 origin = Vector2.Zero;
            // The full width × height is used unless update has chosen a 32×32 cell.
            if (sourceRectangle.Width == 0)
            {//size of image
                sourceRectangle = new Rectangle(0, 0, width, height);
            }
            spriteBatch.Draw(texture, screenpos, sourceRectangle, Color.White, 0.0f , origin, 1,SpriteEffects.None,0.5f);
        }
        public void Drawnum(SpriteBatch spriteBatch, int num)
        {
            // Used to store position of a picturebox
            Vector2 screenpos;
            screenpos = new Vector2(position.X, position.Y);
            //size of image
            String digits = num.ToString();
           
            for (int i=0; i < digits.Length; i++)
            {
                // Subtracting 48, the code of '0', gives the digit 0–9, so num must not be
                // negative. For example, '7' selects x 224.
                int dig = digits[i]-48;
                Rectangle digitRectangle = new Rectangle(dig*32,0,28,32);
                // The position advances before drawing, so the first digit sits 24 right of
                // Position and the 28-wide digits overlap by 4.
                screenpos.X += 24;
                spriteBatch.Draw(texture, screenpos, digitRectangle, Color.White);


            }
        }
        /// <summary>
        /// Moves one frame per call, in the order top-left, top-right, bottom-left, bottom-right,
        /// then back to the start.
        /// </summary>
        public void update()
        {
            if (county == 0)
            {//size of image
                sourceRectangle = new Rectangle(0, 0, 32, 32); county = 1;
            }
            else if (county == 1)
            {//size of image
                sourceRectangle = new Rectangle(32, 0, 32, 32); county = 2;
            }
            else if (county == 2)
            {//size of image
                sourceRectangle = new Rectangle(0, 32, 32, 32); county = 3;
            }
            else if (county == 3)
            {//size of image
                sourceRectangle = new Rectangle(32, 32, 32, 32); county = 0;
            }
        }
        public void DrawAni(SpriteBatch spriteBatch,bool reverse)
        {
            // Used to store position of a picturebox
            Vector2 screenpos;
            screenpos = new Vector2(position.X, position.Y);
            // used to store the origin of your image
            Vector2 origin = Vector2.Zero;
            
                //size of image
                Rectangle frameRectangle = new Rectangle(0, 0, width, height);
            spriteBatch.Draw(texture, screenpos, frameRectangle, Color.White, 0.0f, origin, 1, SpriteEffects.None, 0.5f);
        }
    }
}
