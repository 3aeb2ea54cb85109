using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JadeRunner;

/// <summary>
/// Value type: each copy keeps its own frame and timer, so hold it in a field and call through that
/// field.
/// </summary>
public struct AnimationPlayer
{
    private Animation animation;

    public Animation Animation
    {
        get { return animation; }
    }

    // The current frame to display.
    private int frameIndex;

    public int FrameIndex
    {
        set { frameIndex = value; }
        get { return frameIndex; }
    }

    // The amount of time in seconds that the current frame has been shown for.
    private float time;

    public Vector2 Origin
    {
        get { return new Vector2(this.Animation.FrameWidth / 2f, this.Animation.FrameHeight / 2f); }
    }

    /// <summary>
    /// The reference check keeps the frame and time when the same Animation instance is passed
    /// again; any other instance restarts from frame 0.
    /// </summary>
    public void PlayAnimation(Animation animation)
    {
        // If this animation is already running, do not restart it.
        if (animation == Animation) return;

        // Start the new animation.
        this.animation = animation;
        this.frameIndex = 0;
        this.time = 0.0f;
    }

    /// <summary>
    /// Time advances here, not in an Update, so every Draw call moves the animation on. Frames are
    /// square and laid side by side, each Texture.Height wide; frame 3 of a 64-high strip starts at
    /// x 192.
    /// </summary>
    public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position,
        SpriteEffects spriteEffects)
    {
        // With no animation set, nothing is drawn and time does not advance.
        if (Animation != null)
        {
            // Process passing time.
            time += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // The loop catches up on several frames after a long step. With FrameTime 0.1 and 0.25
            // s elapsed, it advances 2 frames and keeps 0.05.
            while (time > Animation.FrameTime)
            {
                time -= Animation.FrameTime;
                // Looping wraps back to frame 0; non-looping holds on the last frame.
                if (Animation.IsLooping)
                    frameIndex = (frameIndex + 1) % Animation.FrameCount;
                else
                    frameIndex = Math.Min(frameIndex + 1, Animation.FrameCount - 1);
            }

            // Calculate the source rectangle of the current frame.
            Rectangle source = new Rectangle(FrameIndex * Animation.Texture.Height, 0,
                                            Animation.Texture.Height, Animation.Texture.Height);
            // Draw the image.
            spriteBatch.Draw(Animation.Texture, position, source, Color.White, 0, Origin, 1.0f, spriteEffects, 0);
        }
    }

    /// <summary>
    /// Same as the other Draw, but tinted with col.
    /// </summary>
    public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position,
        SpriteEffects spriteEffects, Color col)
    {
        if (Animation != null)
        {
            // Process passing time.
            time += (float)gameTime.ElapsedGameTime.TotalSeconds;
            while (time > Animation.FrameTime)
            {
                time -= Animation.FrameTime;
                if (Animation.IsLooping)
                    frameIndex = (frameIndex + 1) % Animation.FrameCount;
                else
                    frameIndex = Math.Min(frameIndex + 1, Animation.FrameCount - 1);
            }

            // Calculate the source rectangle of the current frame.
            Rectangle source = new Rectangle(FrameIndex * Animation.Texture.Height, 0,
                                            Animation.Texture.Height, Animation.Texture.Height);
            // Draw the image.
            spriteBatch.Draw(Animation.Texture, position, source, col, 0, Origin, 1.0f, spriteEffects, 0);
        }
    }
}
