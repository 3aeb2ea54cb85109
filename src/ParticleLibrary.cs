/*
 * ParticleLibrary is a set of static factories that each return a new ParticleData preset for one
 * visual effect (fire, rain, snow, seeds, leaves, fireworks, bangs, music notes, run blasts). Each
 * method picks a motion type and tint and passes a fixed or random constructor value. It then adds
 * velocity or acceleration vectors and sets size, rotation, alpha and sometimes effect-weight
 * curves, built by ParticleHelper.CreateCurve from lists of keys. Random draws happen on each
 * call, so repeated calls at one position give varied particles. The class holds no state, and the
 * caller supplies the position and texture every time.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class ParticleLibrary
{
    public static ParticleData FireData(Vector2 pos, Texture2D texture)
    {
        ParticleData data = new ParticleData(ParticleDataType.Normal,
            pos,
            texture,
            Color.White,
            ParticleHelper.RandomBetween(0.5f, 2f));
        // Y grows downward in screen space, so this constant negative acceleration makes flames
        // rise faster over time.
        data.AccelerationList.Add(new Vector2(0, -100));

        // One random scalar per particle scales all size keys, so every flame keeps the same
        // shape, holding then growing, at a different overall size. For example, 1.2 gives keys
        // 0.9, 0.9, 1.2.
        float midFrameScalar = ParticleHelper.RandomBetween(0.5f, 1.5f);

        data.SizeCurve = ParticleHelper.CreateCurve(new List<float>() { midFrameScalar * 0.75f,
            midFrameScalar * 0.75f, midFrameScalar});
        float randomRot = ParticleHelper.RandomBetween(-3f, 3f);
        data.RotationCurve = ParticleHelper.CreateCurve(
            new List<float>() { randomRot });
        // Alpha holds at full for the first three keys, then falls through 0.75 and 0.25 to 0, so
        // the flame fades out rather than vanishing abruptly.
        data.AlphaCurve = ParticleHelper.CreateCurve(new List<float>() { 1, 1, 1, 0.75f, 0.25f, 0});
        return data;
    }

    public static ParticleData RainData(Vector2 pos, Texture2D texture)
    {
        ParticleData data = new ParticleData(ParticleDataType.Normal,
            pos,
            texture,
            Color.LightBlue,
            ParticleHelper.RandomBetween(0.5f, 2f));

        float randVal = ParticleHelper.RandomBetween(300f, 600f);
        // X and Y share one magnitude with X negated, so rain always moves at 45 degrees down and
        // to the left. For example, 400 gives (-400, 400).
        data.VelocityList.Add(new Vector2(-randVal, randVal));

        data.SizeCurve = ParticleHelper.CreateCurve(new List<float>() {1f});
        data.RotationCurve = ParticleHelper.CreateCurve(new List<float>() { 0});
        data.AlphaCurve = ParticleHelper.CreateCurve(new List<float>() { 1,1,1,1,1,0.25f, 0});
        return data;
    }

    public static ParticleData SnowData(Vector2 pos, Texture2D texture)
    {
        ParticleData data = new ParticleData(ParticleDataType.Normal,
            pos,
            texture,
            Color.White,
            ParticleHelper.RandomBetween(3f, 5f));

        // X and Y speeds are drawn separately, so snow drifts down-left at varying angles, unlike
        // rain's fixed diagonal.
        float randValY = ParticleHelper.RandomBetween(50f, 100f);
        float randValX = ParticleHelper.RandomBetween(50f, 100f);
        data.VelocityList.Add(new Vector2(-randValX, randValY));

        float randomSize = ParticleHelper.RandomBetween(0.3f, 0.5f);
        data.SizeCurve = ParticleHelper.CreateCurve(
            new List<float>() { randomSize });
        float randomRot = ParticleHelper.RandomBetween(-3f, 3f);
        data.RotationCurve = ParticleHelper.CreateCurve(
            new List<float>() { 0 });
        data.AlphaCurve = ParticleHelper.CreateCurve(new List<float>() { 1, 1, 1, 1, 1, 0.25f, 0 });
        return data;
    }

    public static ParticleData SeedData(Vector2 pos, Texture2D texture)
    {
        // SinY selects a sine-based motion type, and the constant EffectWeight of 2 set below is
        // also used by the leaf and firework presets.
        ParticleData data = new ParticleData(ParticleDataType.SinY,
            pos,
            texture,
            Color.Pink,
            ParticleHelper.RandomBetween(1f, 5f));
 
        // Seeds move fast to the left, 500 to 1000, with only a small vertical speed that can
        // point up or down.
        float randomVelocityY = ParticleHelper.RandomBetween(-100f, 100f);
        float randomVelocityX = ParticleHelper.RandomBetween(500f, 1000f);
        data.VelocityList.Add(new Vector2(-randomVelocityX, randomVelocityY));

        float randomSize = ParticleHelper.RandomBetween(0.5f, 2f);
        data.SizeCurve = ParticleHelper.CreateCurve(
            new List<float>() { randomSize });
        data.RotationCurve = ParticleHelper.CreateCurve(
            new List<float>() { 0 });
        data.AlphaCurve = ParticleHelper.CreateCurve(new List<float>() { 1, 1, 1, 1, 1, 0.25f, 0 });
        data.EffectWeight = ParticleHelper.CreateCurve(new List<float>() { 2f });
        return data;
    }

    public static ParticleData LeafData(Vector2 pos, Texture2D texture)
    {
        ParticleData data = new ParticleData(ParticleDataType.SinX,
            pos,
            texture,
            Color.Orange,
            ParticleHelper.RandomBetween(1f, 5f));

        // Both components are positive before X is negated, so leaves always move left and
        // downward.
        float randomVelocityY = ParticleHelper.RandomBetween(100f, 300f);
        float randomVelocityX = ParticleHelper.RandomBetween(100f, 400f);
        data.VelocityList.Add(new Vector2(-randomVelocityX,  randomVelocityY));


        float randomSize = ParticleHelper.RandomBetween(0.5f, 2f);
        data.SizeCurve = ParticleHelper.CreateCurve(
            new List<float>() { randomSize });
        float randomRot = ParticleHelper.RandomBetween(-2f, 2f);
        data.RotationCurve = ParticleHelper.CreateCurve(
            new List<float>() { randomRot });
        data.AlphaCurve = ParticleHelper.CreateCurve(new List<float>() { 1, 1, 1, 1, 1, 0.25f, 0 });
        data.EffectWeight = ParticleHelper.CreateCurve(new List<float>() { 2f });
        return data;
    }

    public static ParticleData FireworksData(Vector2 pos, Texture2D texture)
    {
        ParticleData data = new ParticleData(ParticleDataType.SinX,
            pos,
            texture,
            Color.LightBlue,
            ParticleHelper.RandomBetween(0.9f, 1.5f));

        float randomVelocityY = ParticleHelper.RandomBetween(-500f, 100f);
        float randomVelocityX = ParticleHelper.RandomBetween(-500f, 500f);

        // The direction is normalized and then scaled by a separate random speed, so direction and
        // speed vary independently. The Y range of -500 to 100 tilts most directions upward. For
        // example, (300, -400) becomes (0.6, -0.8), and speed 250 gives (150, -200).
        Vector2 vel = new Vector2(randomVelocityX, randomVelocityY);
        vel.Normalize();

        data.VelocityList.Add(vel * ParticleHelper.RandomBetween(0f, 500f));
        // A constant downward acceleration works like gravity and pulls the sparks back down after
        // the burst.
        data.AccelerationList.Add(new Vector2(0, 200));


        float randomSize = ParticleHelper.RandomBetween(1f, 2f);
        data.SizeCurve = ParticleHelper.CreateCurve(
            new List<float>() { randomSize });
        float randomRot = ParticleHelper.RandomBetween(5f, 10f);
        data.RotationCurve = ParticleHelper.CreateCurve(
            new List<float>() { randomRot });
        data.AlphaCurve = ParticleHelper.CreateCurve(new List<float>() { 1, 1, 1, 1, 1, 0.25f, 0 });
        data.EffectWeight = ParticleHelper.CreateCurve(new List<float>() { 2f });
        return data;
    }

    /// <summary>
    /// Same as FireworksData, with the same draws and curves, except that it uses the GameScroll
    /// motion type.
    /// </summary>
    public static ParticleData ScrollingFireworksData(Vector2 pos, Texture2D texture)
    {
        ParticleData data = new ParticleData(ParticleDataType.GameScroll,
            pos,
            texture,
            Color.LightBlue,
            ParticleHelper.RandomBetween(0.9f, 1.5f));

        float randomVelocityY = ParticleHelper.RandomBetween(-500f, 100f);
        float randomVelocityX = ParticleHelper.RandomBetween(-500f, 500f);

        Vector2 vel = new Vector2(randomVelocityX, randomVelocityY);
        vel.Normalize();

        data.VelocityList.Add(vel * ParticleHelper.RandomBetween(0f, 500f));
        data.AccelerationList.Add(new Vector2(0, 200));


        float randomSize = ParticleHelper.RandomBetween(1f, 2f);
        data.SizeCurve = ParticleHelper.CreateCurve(
            new List<float>() { randomSize });
        float randomRot = ParticleHelper.RandomBetween(5f, 10f);
        data.RotationCurve = ParticleHelper.CreateCurve(
            new List<float>() { randomRot });
        data.AlphaCurve = ParticleHelper.CreateCurve(new List<float>() { 1, 1, 1, 1, 1, 0.25f, 0 });
        data.EffectWeight = ParticleHelper.CreateCurve(new List<float>() { 2f });
        return data;
    }


    /// <summary>
    /// No velocity, acceleration or rotation is set. The bang stays in place, swelling from 0.9 to
    /// 1.6 while it fades out.
    /// </summary>
    public static ParticleData BangData(Vector2 pos, Texture2D texture)
    {
        ParticleData data = new ParticleData(ParticleDataType.GameScroll,
            pos,
            texture,
            Color.White,
            1f);

        data.SizeCurve = ParticleHelper.CreateCurve(new List<float>(){0.9f, 1.5f, 1.6f});
        data.AlphaCurve = ParticleHelper.CreateCurve(new List<float> { 1, 1, 1, 1, 1, 0.25f, 0 });
        return data;
    }

    
    public static ParticleData MusicNoteData(Vector2 pos, Texture2D texture)
    {
        ParticleData data = new ParticleData(ParticleDataType.GameScroll,
            pos,
            texture,
            Color.White,
            ParticleHelper.RandomBetween(0.9f, 1.5f));

        // Negative Y acceleration makes notes float upward faster over time while they grow and
        // fade.
        data.AccelerationList.Add(new Vector2(0, -200));

        data.SizeCurve = ParticleHelper.CreateCurve(new List<float>() { 0.9f, 1.5f, 1.6f });
        data.AlphaCurve = ParticleHelper.CreateCurve(new List<float> { 1, 1, 1, 1, 1, 0.25f, 0 });
        return data;
    }


    /// <summary>
    /// Only an alpha curve is set: full, half, then transparent. There is no velocity,
    /// acceleration, size or rotation curve.
    /// </summary>
    public static ParticleData RunBlastData(Vector2 pos, Texture2D texture)
    {
        ParticleData data = new ParticleData(ParticleDataType.GameScroll,
            pos,
            texture,
            Color.White,
            1f);

        data.AlphaCurve = ParticleHelper.CreateCurve(new List<float> { 1, 0.5f, 0 });
        return data;
    }

}
