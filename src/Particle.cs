/*
 * Runs one pooled particle. Initialize takes a ParticleData, sets the starting colour, rotation
 * and size from its curves and starts the life timer; each Update then counts the timer down and
 * moves the particle according to data.type. Position and velocity are stored in the ParticleData
 * object itself, so the particle writes into the object passed to Initialize. The pool reads
 * isActive to decide when to update, draw and reuse the particle.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JadeRunner;


public class Particle
{
    public Game1 game;
    public bool isActive = false;
    public ParticleData data = null;
    public TimeSpan LifeTimer;

    public Color Color;
    public float Rotation;
    public float Size;

    public Particle(Game1 game)
    {
        this.game = game;
    }




    public void Initialize(ParticleData data)
    {
        this.data = data;
        this.Color = ParticleHelper.EvaluateColor(0, data.AlphaCurve, data.color);
        this.Rotation = data.RotationCurve.Evaluate(0);
        this.Size = data.SizeCurve.Evaluate(0);
        isActive = true;
        // The timer starts at the full lifetime and counts down, and the update methods turn the
        // remainder into the elapsed fraction of life.
        LifeTimer = TimeSpan.FromSeconds(data.lifeTime);
    }

    public void Update(GameTime gameTime)
    {
        LifeTimer -= gameTime.ElapsedGameTime;
        // Expiry only clears the flag. The motion below still runs once more on this frame, where
        // the life fraction can go above 1.
        if (LifeTimer < TimeSpan.Zero)
        {
           isActive = false;
        }
        switch (data.type)
        {
            case ParticleDataType.Normal: UpdateNormal(gameTime); break;
            case ParticleDataType.SinX: UpdateSinX(gameTime); break;
            case ParticleDataType.SinY: UpdateSinY(gameTime); break;
            case ParticleDataType.GameScroll: UpdateGameScroll(gameTime); break;
            // Unknown types fall back to straight-line motion.
            default: UpdateNormal(gameTime); break;
        }
    }

    void UpdateNormal(GameTime gameTime)
    {
        float deltaTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
        // Elapsed fraction of life: a lifeTime of 2 with 0.5 seconds left gives (2 − 0.5) / 2 =
        // 0.75.
        float percentileLife = (float)(data.lifeTime - LifeTimer.TotalSeconds) / data.lifeTime;

        // Apply acceleration to velocity.
        Vector2 finA = new Vector2(0, 0);
        // Accelerations are summed fresh each frame and applied per second.
        foreach (Vector2 A in data.AccelerationList)
        {
            finA += A;
        }
        // Whenever velocity is exactly zero it is rebuilt from the sum of VelocityList. This
        // includes the first update after Initialize when the data starts with zero velocity.
        if (data.Velocity.Equals(new Vector2(0, 0)))
        {
            foreach (Vector2 V in data.VelocityList)
            {
                data.Velocity = data.Velocity + V;
            }
        }
        data.Velocity += finA * deltaTime;

        // Apply velocity to position.
        data.Position += data.Velocity * deltaTime;
        // RotationCurve gives an angular speed that is integrated over the frame, while SizeCurve
        // gives the scale directly.
        Rotation += data.RotationCurve.Evaluate(percentileLife) * deltaTime;
        Size = 1 * data.SizeCurve.Evaluate(percentileLife);

        Color = ParticleHelper.EvaluateColor(percentileLife, data.AlphaCurve, data.color);
    }

    void UpdateSinX(GameTime gameTime)
    {
        float deltaTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
        float percentileLife = (float)(data.lifeTime - LifeTimer.TotalSeconds) / data.lifeTime;
        // Apply acceleration to velocity.
        Vector2 finA = new Vector2(0, 0);
        foreach (Vector2 A in data.AccelerationList)
        {
            finA += A;
        }
        if (data.Velocity.Equals(new Vector2(0, 0)))
        {
            foreach (Vector2 V in data.VelocityList)
            {
                data.Velocity = data.Velocity + V;
            }
        }
        data.Velocity += finA * deltaTime;

        // The sway term is sampled at the remaining life in seconds and scaled by EffectWeight at
        // the life fraction. It is then added straight to X each frame, without deltaTime.
        data.Position.X += data.Velocity.X * deltaTime + ParticleHelper.SinCurve.Evaluate((float)LifeTimer.TotalSeconds) * data.EffectWeight.Evaluate(percentileLife);
        data.Position.Y += data.Velocity.Y * deltaTime;
        Rotation += data.RotationCurve.Evaluate(percentileLife) * deltaTime;
        Size = 1 * data.SizeCurve.Evaluate(percentileLife);

        Color = ParticleHelper.EvaluateColor(percentileLife, data.AlphaCurve, data.color);
    }

    void UpdateSinY(GameTime gameTime)
    {
        float deltaTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
        float percentileLife = (float)(data.lifeTime - LifeTimer.TotalSeconds) / data.lifeTime;
        // Apply acceleration to velocity.
        Vector2 finA = new Vector2(0, 0);
        foreach (Vector2 A in data.AccelerationList)
        {
            finA += A;
        }
        if (data.Velocity.Equals(new Vector2(0, 0)))
        {
            foreach (Vector2 V in data.VelocityList)
            {
                data.Velocity = data.Velocity + V;
            }
        }
        data.Velocity += finA * deltaTime;

        // Apply velocity to position.
        data.Position.X += data.Velocity.X * deltaTime;
        // The same sway as UpdateSinX, applied to Y instead of X.
        data.Position.Y += data.Velocity.Y * deltaTime + ParticleHelper.SinCurve.Evaluate((float)LifeTimer.TotalSeconds) * data.EffectWeight.Evaluate(percentileLife);

        Rotation += data.RotationCurve.Evaluate(percentileLife) * deltaTime;
        Size = 1 * data.SizeCurve.Evaluate(percentileLife);

        Color = ParticleHelper.EvaluateColor(percentileLife, data.AlphaCurve, data.color);
    }

    void UpdateGameScroll(GameTime gameTime)
    {
        float deltaTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
        float percentileLife = (float)(data.lifeTime - LifeTimer.TotalSeconds) / data.lifeTime;

        // Apply acceleration to velocity.
        Vector2 finA = new Vector2(0, 0);
        foreach (Vector2 A in data.AccelerationList)
        {
            finA += A;
        }
        if (data.Velocity.Equals(new Vector2(0, 0)))
        {
            foreach (Vector2 V in data.VelocityList)
            {
                data.Velocity = data.Velocity + V;
            }
        }
        data.Velocity += finA * deltaTime;
        // Without a level there is no scroll speed, so the particle moves as in UpdateNormal.
        if (game.level != null)
        {
            // Subtracting gameSpeed × deltaTime every frame builds up leftward speed at gameSpeed
            // per second squared, on top of the summed accelerations.
            data.Velocity.X -= game.level.gameSpeed * deltaTime;
        }


        // Apply velocity to position.
        data.Position += data.Velocity * deltaTime;
        Rotation += data.RotationCurve.Evaluate(percentileLife) * deltaTime;
        Size = 1 * data.SizeCurve.Evaluate(percentileLife);

        Color = ParticleHelper.EvaluateColor(percentileLife, data.AlphaCurve, data.color);
    }

    public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
    {
        // Size is a uniform scale, and origin is the pivot for both rotation and placement at
        // data.Position.
        spriteBatch.Draw(data.texture, data.Position, null, Color, Rotation, data.origin, Size, SpriteEffects.None, 0f);
    }



}
