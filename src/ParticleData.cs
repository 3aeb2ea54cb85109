/*
 * Holds one particle's state: position, a velocity starting at zero, a texture with a centered
 * origin, a tint and a lifetime. The constructor gives it flat default curves built by
 * ParticleHelper from single values: alpha 1, size 1 and rotation 0. EffectWeight starts as an
 * empty curve, and the velocity and acceleration lists start empty.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public class ParticleData
{
    public ParticleDataType type;
    public Vector2 Position;
    public Vector2 Velocity;
    public Texture2D texture;
    public Vector2 origin;
    public Color color;
    public float lifeTime; 
   
    public Curve AlphaCurve;
    public Curve SizeCurve;
    public Curve RotationCurve;
    public Curve EffectWeight;

    public List<Vector2> VelocityList=new List<Vector2>();
    public List<Vector2> AccelerationList=new List<Vector2>();

    public ParticleData(ParticleDataType type, Vector2 position, Texture2D texture, Color color, float lifeTime)
    {
        this.type = type;
        Position = position;
        Velocity = new Vector2(0,0);
        this.texture = texture;
        // Integer division, so odd sizes round the center down; a texture 15 wide gives 7.
        origin = new Vector2(texture.Width / 2, texture.Height / 2);
        this.color = color;
        this.lifeTime = lifeTime;
        AlphaCurve = ParticleHelper.CreateCurve(new List<float>(new float[] { 1 }));
        SizeCurve = ParticleHelper.CreateCurve(new List<float>(new float[] { 1 }));
        RotationCurve = ParticleHelper.CreateCurve(new List<float>(new float[] { 0 }));
        EffectWeight = new Curve();
    }
}
