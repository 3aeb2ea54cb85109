/*
 * Rumble runs gamepad vibration as a timed pulse: each Rumble_ method sets a duration and a
 * strength and starts the motors at once, and Update, called every frame, counts the timer down
 * and switches the motors off when it runs out. PlatformData and FloorData hold placement data;
 * the FloorData constructor that takes a Random can decide solidity from a percentage chance.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace JadeRunner
{
    public class Rumble
    {
        float rumbleTimer;
        bool enableRumble;

        public Rumble()
        {
            this.enableRumble = false;
        }

        /// <summary>
        /// Call this every frame with the same playerIndex that started the pulse, or that pad
        /// keeps vibrating. The motors stop on the first frame after the timer has already reached
        /// zero or below, so a pulse runs slightly longer than its set time.
        /// </summary>
        public void Update(GameTime gameTime, PlayerIndex playerIndex)
        {
            float delta = (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (enableRumble)
            {
                if (rumbleTimer > 0)
                    rumbleTimer -= delta;
                else
                {
                    enableRumble = false;
                    this.rumbleTimer = 0;
                    GamePad.SetVibration(playerIndex, 0f, 0f);
                }
            }
        }

        /// <summary>
        /// Every trigger overwrites any pulse already running rather than queuing after it, so a
        /// shorter trigger can cut a longer one short.
        /// </summary>
        public void Rumble_Killed(PlayerIndex playerIndex)
        {
            this.rumbleTimer = 0.75f;
            this.enableRumble = true;

            GamePad.SetVibration(playerIndex, 0.75f, 0.75f);
        }

        public void Rumble_EnemyHit(PlayerIndex playerIndex)
        {
            this.rumbleTimer = 0.25f;
            this.enableRumble = true;

            GamePad.SetVibration(playerIndex, 0.9f, 0.9f);
        }

        /// <summary>
        /// amt scales the 0.05 base strength for both motors, for example amt 10 gives 0.5 on each
        /// motor.
        /// </summary>
        public void Rumble_Collect(PlayerIndex playerIndex, float amt)
        {
            this.rumbleTimer = 0.05f;
            this.enableRumble = true;

            GamePad.SetVibration(playerIndex, 0.05f * amt, 0.05f * amt);
        }
    }

    public class PlatformData
    {
        public BlockType type;
        public BlockTextureType textureType;
        public Vector2 startingPos;

        public PlatformData(BlockType type, BlockTextureType texType, Vector2 pos)
        {
            this.type = type;
            this.textureType = texType;
            this.startingPos = pos;
        }
    }

    public class FloorData
    {
        public bool isSolid;
        public Vector2 pos;

        public FloorData(Vector2 pos, bool isSolid)
        {
            this.isSolid = isSolid;
            this.pos = pos;
        }

        /// <summary>
        /// r.Next(100) returns 0 to 99, so chance works as a percentage: 30 makes the cell solid on
        /// 30 of the 100 outcomes, 0 never does, and 100 or more always does.
        /// </summary>
        public FloorData(Vector2 pos, int chance, Random r)
        {
            this.pos = pos;
            if (r.Next(100) < chance)
                isSolid = true;
            else
                isSolid = false;
        }

    }
}
