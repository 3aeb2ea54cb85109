using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#region Animation Class

/// <summary>
/// Horizontal strip of square frames; the frame size comes from the texture height.
/// </summary>
public class Animation
{

    // The image representing the collection of images used for animation
    Texture2D texture;
    public Texture2D texture2;


    // The duration of time to show each frame
    float frameTime = 0.1f;

    // Whether or not the animation is looping
    bool isLooping = true;

    /// <summary>
    /// Gets the texture2D.
    /// </summary>
    public Texture2D Texture
    {
        get { return texture; }
    }

    /// <summary>
    /// Gets or sets the frame time in seconds.
    /// </summary>
    public float FrameTime
    {
        get { return frameTime; }
        set { frameTime = value; }
    }

    /// <summary>
    /// Gets whether or not the animation is currently looping.
    /// </summary>
    public bool IsLooping
    {
        get { return isLooping; }
    }

    /// <summary>
    /// Gets the number of frames in the animation.
    /// </summary>
    public int FrameCount
    {
        // e.g. a 512×64 texture gives 8 frames; leftover width smaller than a frame is ignored.
        get { return (Texture.Width / FrameWidth); }
    }

    /// <summary>
    /// Gets the width of a frame in the animation.
    /// </summary>
    public int FrameWidth
    {
        // Width deliberately returns the height: frames are assumed square.
        get { return Texture.Height; }
    }

    /// <summary>
    /// Gets the height of a frame in the animation.
    /// </summary>
    public int FrameHeight
    {
        get { return Texture.Height; }
    }


    /// <summary>
    /// Constructors a new animation.
    /// </summary>
    public Animation(Texture2D texture, float frameTime, bool isLooping)
    {
        this.texture = texture;
        this.frameTime = frameTime;
        this.isLooping = isLooping;
        // texture2 refers to the same texture object as texture.
        texture2 = texture;
    }
}
#endregion
