/*
 * Exercises drawing and geometry helpers against a live game's graphics device. Each drawing is
 * rendered into an off-screen 400×100 target and judged by how many pixels it leaves with any
 * alpha. RPGText is advanced with hand-made GameTime steps and must ink more as letters appear.
 * LineBatch lines and shapes are checked against their lengths in pixels, and Circle intersection
 * is checked on cases near the boundary.
 */
using System;
using System.Linq;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using JadeRunner;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

public class HelperTests
{
    /// <summary>The number of pixels a drawing inks on a clear 400×100 target.</summary>
    static int Inked(GraphicsDevice device, Action draw)
    {
        // The target is disposed after each reading, so every call starts from a fresh surface;
        // the draw action must begin and end its own batch.
        using (RenderTarget2D target = new RenderTarget2D(device, 400, 100))
        {
            // Drawing reaches the target only between these calls; setting null unbinds it before
            // its pixels are read back.
            device.SetRenderTarget(target);
            device.Clear(Color.Transparent);
            draw();
            device.SetRenderTarget(null);
            Color[] pixels = new Color[400 * 100];
            target.GetData(pixels);
            return pixels.Count(p => p.A > 0);
        }
    }

    /// <summary>
    /// Total game time stays zero; only the elapsed seconds vary, and those are what the helpers
    /// step by.
    /// </summary>
    static GameTime Step(double seconds)
    {
        return new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds));
    }

    [Fact]
    public void RPGTextLineBatchAndCircleWork()
    {
        using (Game1 game = Harness.NewGame())
        {
            GraphicsDevice device = game.GraphicsDevice;
            SpriteBatch batch = new SpriteBatch(device);

            // RPGText writes one more letter per displayTime, then the whole text.
            RPGText text = new RPGText("Hello", game.textureLoader.fonts.Hobo14, Color.White, 1f, new Rectangle(0, 0, 400, 100), game);
            // Draw gets a zero step, so drawing never advances the text; only the Update calls
            // below move it on.
            Action draw = () => { batch.Begin(); text.Draw(Step(0), batch); batch.End(); };
            text.Update(Step(0.1));
            Assert.Equal(0, Inked(device, draw));
            text.Update(Step(0.1));     // too soon for the next letter
            Assert.Equal(0, Inked(device, draw));
            // With displayTime 1, this 1.1-second step is long enough for the first letter to be
            // drawn.
            text.Update(Step(1.1));
            int one = Inked(device, draw);
            text.Update(Step(1.1));
            int two = Inked(device, draw);
            Assert.True(text.isWriting);
            text.FinishWriting();
            text.Update(Step(0.1));
            int all = Inked(device, draw);
            Assert.False(text.isWriting);
            // Strictly rising counts show each stage adds ink: one letter, then two, then all
            // five.
            Assert.True(0 < one && one < two && two < all, one + " " + two + " " + all);

            // A button tag shows its 64×64 button picture.
            RPGText button = new RPGText("[A]", game.textureLoader.fonts.Hobo14, Color.White, 1f, new Rectangle(0, 0, 400, 100), game);
            // The bracketed tag is drawn as a picture, so it must ink at least 64 × 64 = 4096
            // pixels.
            button.FinishWriting();
            button.Update(Step(0.1));
            Assert.True(Inked(device, () => { batch.Begin(); button.Draw(Step(0), batch); batch.End(); }) >= 64 * 64);

            // LineBatch: a 380-px line; a closed 50×50 loop through a buffer of two lines.
            LineBatch lines = new LineBatch(device, 4);
            // Maps the 400×100 target to clip space with y growing downward, so line coordinates
            // are pixel positions.
            Matrix projection = Matrix.CreateOrthographicOffCenter(0, 400, 100, 0, 0, 1);
            // From x 10 to 390 is 380 px; the range allows a few pixels' difference at the ends.
            Assert.InRange(Inked(device, () => { lines.Begin(projection, Matrix.Identity); lines.DrawLine(new Vector2(10, 50), new Vector2(390, 50), Color.Red); lines.End(); }), 375, 385);
            Vertices square = new Vertices { new Vector2(10, 10), new Vector2(60, 10), new Vector2(60, 60), new Vector2(10, 60) };
            // Four 50-px sides give about 200 px, less the shared corners. The loop has more edges
            // than the buffer holds, so the buffer must be flushed partway through.
            Assert.InRange(Inked(device, () => { lines.Begin(projection, Matrix.Identity); lines.DrawLineShape(new LoopShape(square)); lines.End(); }), 190, 210);
            // A single edge from y 10 to y 90 is one 80-px line.
            Assert.InRange(Inked(device, () => { lines.Begin(projection, Matrix.Identity); lines.DrawLineShape(new EdgeShape(new Vector2(10, 10), new Vector2(10, 90))); lines.End(); }), 75, 85);
            lines.Dispose();

            // Circle: against rectangles (inside, overlapping an edge, apart) and circles (touching, apart).
            Rectangle box = new Rectangle(0, 0, 100, 100);
            Assert.True(new Circle(new Vector2(50, 50), 10).Intersects(box));
            // The centre is 5 px right of the box and the radius is 10, so the circle still
            // reaches 5 px inside.
            Assert.True(new Circle(new Vector2(105, 50), 10).Intersects(box));
            // A centre 20 px outside leaves a 10-px gap.
            Assert.False(new Circle(new Vector2(120, 50), 10).Intersects(box));
            // Centres 10 apart equal the sum of the radii, so touching counts as intersecting; at
            // 11 apart it no longer does.
            Assert.True(new Circle(Vector2.Zero, 5).Intersects(new Circle(new Vector2(10, 0), 5)));
            Assert.False(new Circle(Vector2.Zero, 5).Intersects(new Circle(new Vector2(11, 0), 5)));
        }
    }
}
