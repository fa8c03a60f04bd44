/*
 * Tests Game1 and its image helper. The first test runs the full game loop and copies the first
 * drawn frame. A virtual SDL gamepad presses Back on the twentieth frame, and a timer guards
 * against a run that never ends. The other tests step an image's Update by hand and check the
 * direction helpers.
 */
using Microsoft.Xna.Framework;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;

namespace space.Tests
{
    // Every test that creates a Game1 stays in this one class, so no two run at once.
    public class GameTests
    {
        /// <summary>
        /// These SDL2 calls create a virtual game controller that the test can press buttons on.
        /// </summary>
        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport("libSDL2-2.0.so.0")]
        static extern IntPtr SDL_JoystickOpen(int index);
        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        // Game1 as Program.Main runs it, reading its first frame before it is presented.
        class FirstFrame : Game1
        {
            public Color[] Pixels;
            public IntPtr Pad;
            public int Frames;

            protected override void Draw(GameTime gameTime)
            {
                base.Draw(gameTime);
                // Counts every Draw, so the test can press a button on a fixed frame and check how
                // many frames ran.
                Frames++;
                // Only the first frame is copied, before it is presented; the 800 by 480 array
                // matches the back buffer that GetBackBufferData fills.
                if (Pixels == null)
                {
                    Pixels = new Color[800 * 480];
                    GraphicsDevice.GetBackBufferData(Pixels);
                    // A (button 0) must not end the game.
                    SDL_JoystickSetVirtualButton(Pad, 0, 1);
                }
                else if (Frames == 20)
                {
                    // Button 4 is Back in SDL's controller layout, and the test expects it to end
                    // Run.
                    SDL_JoystickSetVirtualButton(Pad, 4, 1);
                }
            }
        }

        [Fact]
        public void RunDrawsPlanetAndFpsThenBackExits()
        {
            using (var game = new FirstFrame())
            {
                // Type 1 is SDL's game-controller type, with 6 axes, 15 buttons and no hats;
                // attach returns a device index that Open turns into a handle.
                game.Pad = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
                bool timedOut = false;
                // The timer fires once after 10 seconds and calls Exit, so a game that never exits
                // fails the test instead of hanging.
                using (new System.Threading.Timer(_ => { timedOut = true; game.Exit(); }, null, 10000, -1))
                {
                    game.Run();
                }
                Assert.False(timedOut);
                Assert.True(game.Frames >= 20);
                // The pixel index is y*800+x, so these are (200,200) and (255,200) on the same
                // row.
                Color centre = game.Pixels[200 * 800 + 200], ring = game.Pixels[200 * 800 + 255];
                // The atmosphere, wider than the planet, lies over it: the planet's own colour does not show.
                Assert.NotEqual(new Color(40, 90, 200), centre);
                Assert.NotEqual(Color.Black, centre);
                Assert.NotEqual(Color.Black, ring);
                Assert.NotEqual(ring, centre);
                Assert.Equal(Color.Black, game.Pixels[400 * 800 + 600]);
                // i/60 gives the row and i%60 the column, covering a 60 by 20 pixel block from
                // (2,2).
                var corner = Enumerable.Range(0, 20 * 60).Select(i => game.Pixels[(2 + i / 60) * 800 + 2 + i % 60]);
                Assert.Contains(Color.Orange, corner);
            }
        }

        [Fact]
        public void ImageCyclesFramesShrinksAndTurns()
        {
            // No texture: Update must not touch it.
            var planet = new image(null, 1, 1);
            var indexes = new float[4];
            for (int n = 0; n < 4; n++)
            {
                // Expects index to step by 0.3 and wrap to 0 after 0.9.
                planet.Update();
                indexes[n] = planet.index;
            }
            Assert.Equal(new[] { 0.3f, 0.6f, 0.9f, 0f }, indexes, (a, b) => Math.Abs(a - b) < 1e-5);
            // Expects scale to fall by 0.001 per Update, so 1 - 4*0.001 = 0.996.
            Assert.Equal(0.996, planet.scale, 6);
            for (int n = 0; n < 1000; n++)
            {
                planet.Update();
            }
            // After 1004 Updates scale would reach -0.004 unchecked, so this checks that it stops
            // at 0.4.
            Assert.InRange(planet.scale, 0.399, 0.4);
            Assert.Equal(1.004f, planet.angle, 4);
        }

        [Fact]
        public void DirectionHelpersGiveScreenOffsets()
        {
            using (var game = new Game1())
            {
                // Angles are in degrees, and 90 degrees gives negative y, upward on screen.
                Assert.Equal(10f, game.langhtdir_x(10, 0), 4);
                Assert.Equal(-10f, game.langhtdir_y(10, 90), 4);
            }
        }
    }
}
