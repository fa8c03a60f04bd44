using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;
using System.Collections.Generic;

namespace space
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        public float langhtdir_x(float length, float direction)
        {
            // Converts degrees to radians first; length 10 at 0 degrees gives 10.
            return (float)Math.Cos((direction * Math.PI) / 180.0) * length;
        }

        public float langhtdir_y(float length, float direction)
        {
            // Negated because screen y grows downward, so 90 degrees points up: length 10 at 90
            // degrees gives about -10.
            return -(float)Math.Sin((direction * Math.PI) / 180.0) * length;
        }

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        SpriteFont font;
        List<image> images = new List<image>();

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = Content.Load<SpriteFont>("font");
            images.Add(new image(Content.Load<Texture2D>("earth/planete"), 1, 1));
            images.Add(new image(Content.Load<Texture2D>("earth/atmosfere"), 1, 1));
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Allows the game to exit
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();
            for (int n = 0; n < images.Count; n++)
            {
                images[n].Update();
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Rate from the last frame's duration; 0.0167 seconds gives about 60, and a zero
            // duration gives infinity.
            float mFPS = 1 / (float)gameTime.ElapsedGameTime.TotalSeconds;
            GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin();
            images[0].Draw(spriteBatch, new Vector2(200, 200));
            // Drawn second so the atmosphere lies over the planet. Both layers are centred on the
            // same spot by their origins.
            images[1].Draw(spriteBatch, new Vector2(200, 200));
            
            spriteBatch.DrawString(font, "FPS: " + Math.Round(mFPS, 0), new Vector2(2, 2), Color.Orange);
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
    class image
    {
        public Texture2D Texture { get; set; }
        public int Rows { get; set; }
        public int Columns { get; set; }
        public float index;
        public float speed = 0.3f;
        public double scale = 1.0f;
        public float angle;
        public Vector2 origin = new Vector2(0f, 0f);
        private int totalFrames;

        // Constructor
        public image(Texture2D texture, int rows, int columns)
        {
            this.Texture = texture;
            this.Rows = rows;
            this.Columns = columns;
            index = 0;
            // Rows and columns must be positive, or Draw divides by zero.
            totalFrames = this.Rows * this.Columns;
        }

        // Update
        public void Update()
        {
            index += speed;
            // With one frame, index runs 0, 0.3, 0.6, 0.9, then 1.2 resets it to 0.
            if (index >= totalFrames)
            {
                index = 0;
            }
            // Shrinks by 0.001 per update from 1.0 and stops near 0.4 after about 600 updates.
            // Floating error may let the last step land just below 0.4.
            if (scale > 0.4)
            {
                scale -= 0.001;
            }
            // Angle is in radians, so one full turn takes about 6283 updates.
            angle += 0.001f;
        }


        // Draw
        public void Draw(SpriteBatch spriteBatch, Vector2 location)
        {
            int width = Texture.Width / Rows;
            int height = Texture.Height / Columns;
            int row = (int)(index / Columns);
            int column = (int)index % Columns;

            Rectangle sourceRectangle = new Rectangle(width * row, height * column, width, height);
            // Frame centre, so rotation and scaling happen about the drawn location. Integer
            // division drops half a pixel on odd sizes.
            origin = new Vector2(width / 2, height / 2);
            

            spriteBatch.Draw(Texture, location, sourceRectangle, Color.White, angle, origin, (float)scale, SpriteEffects.None, 0);
        }
    }
}
