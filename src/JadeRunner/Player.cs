/*
 * Controls the runner character: a Farseer physics body moved by input, collision callbacks that
 * decide when it stands on ground, timers for hit, swing, jump and death, animation choice and
 * drawing. The collision callbacks set the private isOnGround flag. HandleInput reads that flag to
 * allow jumps, and SetAnimation reads it to pick ground or air animations. Each frame Update first
 * updates powerups, then either runs the death countdown or decrements the hit and swing timers,
 * handles input and keeps the body inside the level walls. Death leads to a fairy revival when the
 * save holds that powerup, and otherwise the level ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.Collision;
using FarseerPhysics.Dynamics.Contacts;

namespace JadeRunner
{
    public class Player
    {
        //Level object
        public Level level;


        //Player PowerupsObject
        public PlayerPowerup playerPowerup;

        //Player Arm
        public Texture2D PlayerArm;
        /// <summary>
        /// The center of the arm texture, used as the pivot when the net swing is drawn.
        /// </summary>
        public Vector2 swingOrigin;
        public bool isSwinging = false;
        public float swingRot;
        /// <summary>
        /// Counts down from SwingTime after SwingNet; Update clears isSwinging once it drops below
        /// zero.
        /// </summary>
        public TimeSpan SwingTimer;
        public float SwingTime = 0.5f;
        //Animations
        public Animation RunAnimation;
        public Animation IdleAnimation;
        public Animation RunJumpAnimation;
        public Animation HurtAnimation;
        public Animation FallAnimation;
        public Animation JumpAnimation;
        public Animation FlyAnimation;
        public Animation WaspSprayAnimation;

        public AnimationPlayer spraySprite;
        public AnimationPlayer sprite;
        public SpriteEffects flip = SpriteEffects.None;

        /// <summary>
        /// This is read from the level each time, so horizontal speed follows the level's current
        /// MaxGameSpeed.
        /// </summary>
        public float playerSpeed { get { return level.MaxGameSpeed; } }

        public bool isHit = false;
        public float HitTime = 0.5f;
        /// <summary>
        /// Update clears isHit once this timer drops below zero.
        /// </summary>
        public TimeSpan HitTimer;

        public bool isDead = false;
        public float DeathTime = 2.0f;
        /// <summary>
        /// Time left before a dead player is revived or the level ends; Die sets it to DeathTime
        /// for a hit and to zero for a pit.
        /// </summary>
        public TimeSpan DeathTimer = TimeSpan.Zero;

        //PhysicsBody
        public Body Body;
        /// <summary>
        /// The collision callbacks set and clear this flag; it gates jumping and decides between
        /// ground and air animations.
        /// </summary>
        private bool isOnGround = false;

        //Movement
        private float PlayerVelocityX;
        /// <summary>
        /// Recomputed from input each frame; PlayerVelocityX is zeroed at the end of every
        /// HandleInput call, so horizontal velocity does not build up across frames.
        /// </summary>
        private float PlayerAccelerationX;

        //Jump
        private float JumpTime = 0.25f;
        private TimeSpan JumpTimer;
        private bool isJumping = false;
        /// <summary>
        /// Maps the fraction of JumpTime already spent to an upward force that is strongest at the
        /// start of a jump.
        /// </summary>
        private Curve JumpForceCurve;

        //Vectors
        public Vector2 Position { get { return ConvertUnits.ToDisplayUnits(Body.Position); } }

        //Collision boxes
        public List<Fixture> CollisionList = new List<Fixture>();
        /// <summary>
        /// A 10 by 10 display-unit box centered on the body, the same size as the physics rectangle
        /// created in Initialize.
        /// </summary>
        public Rectangle PlayerRectangle { get { return new Rectangle((int)ConvertUnits.ToDisplayUnits(Body.Position.X) - 5,
            (int)ConvertUnits.ToDisplayUnits(Body.Position.Y) - 5, 10, 10); } }
        public Rectangle BoundingRectangle
        {
            get
            {
                Vector2 pos = ConvertUnits.ToDisplayUnits(Body.Position);
                // The box is 10% of an idle frame's width and 60% of its height, and its
                // bottom-right corner sits at the body position: a 200 by 300 frame gives a 20 by
                // 180 box extending up and left from that point.
                Vector2 origin = new Vector2(IdleAnimation.FrameWidth * 0.1f, IdleAnimation.FrameHeight * 0.6f);
                int left = (int)(pos.X - origin.X);
                int top = (int)(pos.Y - origin.Y);
                return new Rectangle(left, top, (int)(IdleAnimation.FrameWidth * 0.1f), (int)(IdleAnimation.FrameHeight * 0.6f));
            }
        }

        public Player(Level level)
        {
            this.level = level;
            playerPowerup = new PlayerPowerup(this);

            // Initialize builds the physics body and the jump curve, and LoadContent then sets up
            // animations and textures.
            Initialize();
            LoadContent();

        }

        #region Loading Methods
        /// <summary>
        /// Sets the player animations
        /// </summary>
        private void LoadContent()
        {

            RunAnimation = new Animation(level.game.textureLoader.spriteTextures.PlayerRunTexture, 0.1f, true);
            IdleAnimation = new Animation(level.game.textureLoader.spriteTextures.PlayerIdleTexture, 1.0f, true);
            RunJumpAnimation = new Animation(level.game.textureLoader.spriteTextures.PlayerRunJumpTexture, 0.1f, false);
            HurtAnimation = new Animation(level.game.textureLoader.spriteTextures.PlayerHurtTexture, 1.0f, false);
            FallAnimation = new Animation(level.game.textureLoader.spriteTextures.PlayerFallTexture, 1.0f, true);
            JumpAnimation = new Animation(level.game.textureLoader.spriteTextures.PlayerJumpTexture, 1.0f, true);
            FlyAnimation = new Animation(level.game.textureLoader.spriteTextures.PlayerFlyTexture, 0.1f, true);

            WaspSprayAnimation = new Animation(level.game.textureLoader.spriteTextures.PlayerWaspSprayTexture, 0.1f, true);
            spraySprite.PlayAnimation(WaspSprayAnimation);

            PlayerArm = level.game.textureLoader.spriteTextures.PlayerArm;
            swingOrigin = new Vector2((float)PlayerArm.Width/2,(float)PlayerArm.Height/2);

            sprite.PlayAnimation(IdleAnimation);
        }

        /// <summary>
        /// Player physics initialization.
        /// </summary>
        private void Initialize()
        {
            JumpForceCurve = new Curve();
            // The keys give 600 at the start, 100 after a tenth of the jump, 15 at half, 1 at nine
            // tenths and 0 at the end, so most of the lift comes early.
            JumpForceCurve.Keys.Add(new CurveKey(0, 600));
            JumpForceCurve.Keys.Add(new CurveKey(.1f, 100));
            JumpForceCurve.Keys.Add(new CurveKey(.5f, 15));
            JumpForceCurve.Keys.Add(new CurveKey(.9f, 1));
            JumpForceCurve.Keys.Add(new CurveKey(1, 0));

            // A 10 by 10 display-unit box with density 250; FixedRotation keeps it upright, and
            // Cat1 is its collision category.
            Body = BodyFactory.CreateRectangle(level.world, ConvertUnits.ToSimUnits(10), ConvertUnits.ToSimUnits(10), 250.0f);
            Body.BodyType = BodyType.Dynamic;
            Body.AngularDamping = 0.0f;
            Body.Position = ConvertUnits.ToSimUnits(new Vector2(300, 100));
            Body.Friction = 5;
            Body.Restitution = 0.0f;
            Body.FixedRotation = true;
            Body.CollisionCategories = Category.Cat1;

            //Set collision and declare a callback
            Body.OnCollision += new OnCollisionEventHandler(Player_OnCollision);
            Body.OnSeparation += new OnSeparationEventHandler(Player_OnSeparation);
        }
        #endregion


        /// <summary>
        /// Resets player position when player dies or is otherwise reset.
        /// </summary>
        public void Reset()
        {
            isDead = false;
            level.ResetWaspCounter();
            level.ResetEnemies();
            playerPowerup.ResetActivePowerups();
            // ResetDynamics clears leftover velocity, so the body does not keep sliding or falling
            // after it is moved back to (100, 100).
            Body.ResetDynamics();
            Body.Position = ConvertUnits.ToSimUnits(new Vector2(100, 100));
        }

        #region Collision Management
        private bool Player_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            // While dead the callback returns false, and Farseer then does not resolve the
            // contact.
            if (isDead == false)
            {
                // Cat2 fixtures always count as ground and are never added to CollisionList.
                if (fixtureB.CollisionCategories == Category.Cat2)
                {
                    SetCollision();
                    return true;
                }

                // Every other fixture is tracked until it separates. Only a contact whose
                // direction is Bottom grounds the player and is kept; side or top contacts clear
                // the ground flag and are rejected by returning false.
                CollisionList.Add(fixtureB);

                //Sprite collision
                if (CollisionHelper.Direction(contact) == CollisionDirection.Bottom)
                {
                    SetCollision();
                    return true;
                }
                else
                {
                    RemoveCollision();
                    return false;
                }
            }
            else
                return false;
        }

        private void Player_OnSeparation(Fixture fixtureA, Fixture fixtureB)
        {
            // This removes one matching entry, and removing a fixture that was never added, such
            // as a Cat2 one, changes nothing. The ground flag is cleared only when no tracked
            // contacts remain.
            CollisionList.Remove(fixtureB);

            if (CollisionList.Count <= 0)
                RemoveCollision();
        }

        /// <summary>
        /// Setter method for player collision
        /// </summary>
        private void SetCollision()
        {
            isOnGround = true;
        }

        /// <summary>
        /// Remover method for player collision
        /// </summary>
        private void RemoveCollision()
        {
            isOnGround = false;
        }
        #endregion
        /// <summary>
        /// Updates player state
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            playerPowerup.Update(gameTime);

            if (isDead)
                UpdateDead(gameTime);
            else
            {
                if (playerPowerup.CheckActive(PowerupType.MonarchSong))
                {
                    // Notes spawn 150 pixels above the player on every frame the powerup is
                    // active.
                    level.particles.SpawnMusicNotes(Position + new Vector2(0f, -150f));
                }
                // Player hit updating
                HitTimer -= gameTime.ElapsedGameTime;
                if (HitTimer < TimeSpan.Zero)
                    isHit = false;
                SwingTimer -= gameTime.ElapsedGameTime;
                if (SwingTimer < TimeSpan.Zero)
                {
                    isSwinging = false;
                }

                HandleInput(gameTime);

                CheckWalls(); //kill the player if they fall too far.
            }
        }

        /// <summary>
        /// Updates Before-Death state
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateDead(GameTime gameTime)
        {
            // Runs every frame while dead; after the countdown check the game speed is held at
            // zero and the hurt animation is kept.
            DeathTimer -= gameTime.ElapsedGameTime;

            // At zero, a FairyAlly in the save is spent to spawn a fairy, and the timer is pushed
            // to 99 seconds so this branch does not fire again next frame. Without a FairyAlly the
            // level ends.
            if (DeathTimer <= TimeSpan.Zero)
            {
                //Power up goes here.
                if (level.game.mySaveGame.powerups.Contains(PowerupType.FairyAlly))
                {
                    //prevent recusion loop with an arbitrary amount of time. Must be at least one second to register as not 0.
                    DeathTimer = TimeSpan.FromSeconds(99);

                    //Remove the powerup from the active powerup list
                    level.game.mySaveGame.powerups.Remove(PowerupType.FairyAlly);

                    //spawn the fairy on the map
                    level.SpawnFairy();
                }
                else
                    level.EndLevel();
            }
            // CheckWalls can call Die(true) here, but Die does nothing once isDead is set.
            CheckWalls();
            SetAnimation();
            level.gameSpeed = 0;
        }

        public void SwingNet()
        {
            isSwinging = true;
            // Update clears isSwinging once this timer drops below zero.
            SwingTimer = TimeSpan.FromSeconds(SwingTime);
        }

        /// <summary>
        /// Player Death. Has two death types: Falling in a pit and getting hit with a projectile or touching a vine on the ground.
        /// </summary>
        /// <param name="pit"></param>
        public void Die(bool pit)
        {

            // The guard means later hits or a pit after a hit do not replay the sound or rumble or
            // restart the death timer.
            if (isDead == false)
            {
                PlayDeathSound(pit);
                level.game.rumble.Rumble_Killed(level.game.gameInput.gamePlayerIndex);
                if (pit == false)
                {
                    // The upward force is applied before the velocity is zeroed, so the stopped
                    // body still gets that push on the next physics step. A pit death sets the
                    // timer to zero so UpdateDead acts on the next frame.
                    Body.ApplyForce(new Vector2(0, -1000));
                    Body.LinearVelocity = new Vector2(0, 0);
                    level.gameSpeed = 0;
                    isDead = true;
                    DeathTimer = TimeSpan.FromSeconds(DeathTime);
                }
                else
                {
                    isDead = true;
                    Body.LinearVelocity = new Vector2(0, 0);
                    level.gameSpeed = 0;
                    DeathTimer = TimeSpan.Zero;
                }
            }
        }

        private void PlayDeathSound(bool isPit)
        {
            // A held FairyAlly takes the call sound first; otherwise a pit plays DeathPit and any
            // other death plays Hit.
            level.game.gameAudio.playSound(level.game.mySaveGame.powerups.Contains(PowerupType.FairyAlly) ? "PowerAllyCall" : isPit ? "DeathPit" : "Hit");
        }

        /// <summary>
        /// If player falls off of the map, they die.
        /// </summary>
        private void CheckWalls()
        {
            Vector2 pos = ConvertUnits.ToDisplayUnits(Body.Position);
            // X is clamped to the walls without changing velocity, and a Y below PitDepth (Y grows
            // downward) counts as a pit death.
            if (pos.X < GameConstants.LeftWall)
            {
                Body.Position = ConvertUnits.ToSimUnits(GameConstants.LeftWall, pos.Y);
            }
            if (pos.X > GameConstants.RightWall)
            {
                Body.Position = ConvertUnits.ToSimUnits(GameConstants.RightWall, pos.Y);
            }
            if (pos.Y > GameConstants.PitDepth)
            {
                Die(true);
            }
        }

        /// <summary>
        /// handles all player input, such as keypresses and whatnot.
        /// </summary>
        /// <param name="gameTime"></param>
        private void HandleInput(GameTime gameTime)
        {
            //handle powerup selection here.
            if (level.game.gameInput.SelectLeftButton.isNewPress) { playerPowerup.SelectDown(); }
            if (level.game.gameInput.SelectRightButton.isNewPress) { playerPowerup.SelectUp(); }
            if (level.game.gameInput.ActivateButton.isNewPress) { playerPowerup.ActivateSelected(); }

            //handle animation flipping here
            if (level.game.gameInput.HMovement > 0)
                flip = SpriteEffects.FlipHorizontally;
            else if (level.game.gameInput.HMovement < 0)
                flip = SpriteEffects.None;
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // With HMovement 1 and a 1/60 s frame, PlayerVelocityX becomes 1 and the body moves at
            // ToSimUnits(1 * playerSpeed). It is reset to zero below, so each frame's speed
            // depends only on that frame's input and length.
            PlayerAccelerationX = level.game.gameInput.HMovement *60;

            PlayerVelocityX += PlayerAccelerationX * elapsed;

            // On the ground with no input the physics velocity is left alone, so friction brings
            // the body to rest. In the air with no input the horizontal velocity is set to zero.
            if (isOnGround == false || PlayerAccelerationX != 0f)
            {
                Body.LinearVelocity = new Vector2(ConvertUnits.ToSimUnits(PlayerVelocityX * playerSpeed), Body.LinearVelocity.Y);
            }

            else
            {
                PlayerVelocityX = 0;
            }
            PlayerVelocityX = 0;

            // Wings apply jump force for as long as the button is held, on the ground or not. Once
            // JumpTimer runs out, any downward velocity is zeroed each frame, so the player hovers
            // instead of falling.
            if (playerPowerup.CheckActive(PowerupType.ButterflyWings) && level.game.gameInput.JumpButton.isPressed == true)
            {
                // Fraction spent: with JumpTime 0.25 and 0.2 seconds left, (0.25 - 0.2) / 0.25 =
                // 0.2, between the 0.1 and 0.5 keys. The force is negated because up is negative
                // Y.
                Body.ApplyForce(new Vector2(0f,(JumpForceCurve.Evaluate((float)(JumpTime - JumpTimer.TotalSeconds) / JumpTime) * -1f))); 
                // This block and the normal jump below both decrement JumpTimer, so while both run
                // the timer drops twice per frame.
                JumpTimer -= gameTime.ElapsedGameTime;
                if (JumpTimer < TimeSpan.Zero)
                {
                    if (Body.LinearVelocity.Y > 0)
                    {
                        Body.LinearVelocity = new Vector2(Body.LinearVelocity.X, 0);
                    }
                }
            }

            //Apply jump force here.
            if (level.game.gameInput.JumpButton.isNewPress == true && isOnGround == true)
            {
                // A jump starts only on a fresh press while grounded, and isOnGround is cleared at
                // once so the same press cannot start a second jump before a collision callback
                // runs.
                isJumping = true;
                isOnGround = false;
                JumpTimer = TimeSpan.FromSeconds(JumpTime);
                level.game.gameAudio.playSound("Jump");
            }
            // Force keeps coming while the button is held, up to JumpTime. Releasing early ends
            // isJumping, so shorter presses give lower jumps.
            if (level.game.gameInput.JumpButton.isPressed == true && isJumping == true)
            {
                Body.ApplyForce(new Vector2(0f, (JumpForceCurve.Evaluate((float)(JumpTime - JumpTimer.TotalSeconds) / JumpTime) * -1f)));
                JumpTimer -= gameTime.ElapsedGameTime;
                if (JumpTimer < TimeSpan.Zero)
                {
                    isJumping = false;
                }

            }
            if (level.game.gameInput.JumpButton.isPressed == false) { isJumping = false; }

            SetAnimation();
        }
        /// <summary>
        /// Applies animations to the player.
        /// </summary>
        public void SetAnimation()
        {
            // Priority order: dead or hit shows the hurt animation, then wings in the air, then
            // running or idle on the ground, then run-jump, fall or jump in the air.
            if (isDead)
                sprite.PlayAnimation(HurtAnimation);
            else if (isHit)
                sprite.PlayAnimation(HurtAnimation);
            else if (playerPowerup.CheckActive(PowerupType.ButterflyWings) && isOnGround == false)
            {
                sprite.PlayAnimation(FlyAnimation);
                SetSpeedBoostParticles();
            }
            else
            {
                if (isOnGround == true)
                {
                    if (level.game.gameInput.HMovement != 0)
                    {
                        sprite.PlayAnimation(RunAnimation);
                        SetSpeedBoostParticles();
                    }
                    else
                        sprite.PlayAnimation(IdleAnimation);
                }
                else
                {
                    if (level.game.gameInput.HMovement != 0)
                    {
                        sprite.PlayAnimation(RunJumpAnimation);
                        SetSpeedBoostParticles();
                    }
                    else
                    {
                        // Positive Y velocity means moving down, which shows the fall animation.
                        if (Body.LinearVelocity.Y > 0)
                        {
                            sprite.PlayAnimation(FallAnimation);
                        }
                        else
                        {
                            sprite.PlayAnimation(JumpAnimation);
                        }

                    }
                }
            }
        }

        private void SetSpeedBoostParticles()
        {
            // Particles appear only when SpeedBoost is active and input points to positive X. They
            // spawn 50 pixels to the left, and half an idle frame height minus 20 pixels above the
            // player.
            if (playerPowerup.CheckActive(PowerupType.SpeedBoost) && level.game.gameInput.HMovement > 0)
                level.particles.SpawnRunBlast(Position + new Vector2(-50, -IdleAnimation.FrameHeight / 2 + 20));
        }

        #region Drawing
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Sin ranges from -1 to 1 and Lerp extrapolates outside 0 to 1, so the angle is -0.1 +
            // 0.3 * sin, swinging between -0.4 and 0.2 radians about 1.6 times a second.
            float armRot = MathHelper.Lerp(-0.1f, 0.2f, (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * 10));
            
            //Rotate the wasp net if the player is running.
            if (sprite.Animation == RunAnimation || sprite.Animation == RunJumpAnimation || sprite.Animation == FlyAnimation)
            {
                Vector2 pos;
                // With no horizontal input the arm goes on the left-hand offset.
                if (level.game.gameInput.HMovement > 0)
                    pos = ConvertUnits.ToDisplayUnits(Body.Position) + new Vector2(45, -60);
                else
                    pos = ConvertUnits.ToDisplayUnits(Body.Position) + new Vector2(-45, -60);
                spriteBatch.Draw(level.game.textureLoader.spriteTextures.PlayerArm, pos, null,
                            Color.White, armRot, new Vector2(100, 100), 1, flip, 0);
            }
            if (playerPowerup.CheckActive(PowerupType.WaspRepellant) == true)
            {
                spraySprite.Draw(gameTime, spriteBatch, ConvertUnits.ToDisplayUnits(Body.Position) + new Vector2(0f, -185f), SpriteEffects.None);
            }

            sprite.Draw(gameTime, spriteBatch, ConvertUnits.ToDisplayUnits(Body.Position) + new Vector2(0, -85), flip);
        }

        private void DrawNetSwing(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // At the start of a swing SwingTimer equals SwingTime, which gives amount 1 and angle
            // 0. As the timer counts to zero the angle grows to PiOver2, a quarter turn about
            // swingOrigin.
            float armRot = MathHelper.Lerp(MathHelper.PiOver2, 0f, (float)(SwingTimer.TotalSeconds / SwingTime));
            spriteBatch.Draw(PlayerArm, Position - new Vector2(0f, 50f), null, Color.White, armRot, swingOrigin, 1f, flip, 0f);
        }
        #endregion
    }
}
