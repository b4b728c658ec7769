/*
 * Runs the escort ship's per-frame behaviour: a state machine that follows gamepad input or, for
 * some equip choices, steers itself toward enemies, fires pooled bullets, and teleports beside the
 * kube to shield it. load must run once to load textures and allocate the pooled arrays. set then
 * resets the ship to the top-left of its play area before each round, and update and draw are
 * called every frame. The nested structs hold the exhaust flames, shield colour cycle, death fire
 * burst, bullets with hit bursts, health bar and movement limits, and the ship steps and draws
 * each one itself. Opacity runs from 0 to 255, and the jumps between the left edge and the spots
 * beside the kube happen while it is 0.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Kinetic_Kube_S_Xbox
{
    public class Ships
    {
        /// <summary>
        /// Holds the kube-health threshold at or below which the AI ship switches to shielding.
        /// </summary>
        public Ships.AiStruct aiStruct;
        /// <summary>
        /// One generator shared by every nested struct for colours, speeds, spins and rates, so all
        /// instances draw from the same sequence.
        /// </summary>
        private static Random random = new Random();
        /// <summary>
        /// Idle bob: shakeTimer counts moving calls up to shakeTimerCap before the direction flips,
        /// and the ship moves shakeSpeed pixels per call.
        /// </summary>
        public int shakeTimer, shakeTimerCap, shakeSpeed;
        /// <summary>
        /// True while the bob moves down the screen, false while it moves up.
        /// </summary>
        public bool shakeBool;
        public Texture2D texture;
        public Rectangle rect;
        public Color whiteColor;
        /// <summary>
        /// False once health reaches zero. update then advances only the fire burst, bullets and
        /// exhausts, and draw shows only the burst and bullets.
        /// </summary>
        public bool alive;
        /// <summary>
        /// Pixels per frame the ship moves vertically, taken one pixel at a time so every step can
        /// be checked against the boundaries.
        /// </summary>
        public int speed;
        /// <summary>
        /// Opacity from 0 to 255, divided by 255 when drawing. fader is how many single steps it
        /// changes per frame.
        /// </summary>
        public float alpha;
        public int fader;
        public Ships.Boundaries boundaries;
        /// <summary>
        /// Current phase of the attack and shield cycle, shared by the AI and gamepad paths and
        /// read by draw to decide what is shown.
        /// </summary>
        public Ships.DecisionState decisionState;
        /// <summary>
        /// Side of the kube the ship sits on while shielding.
        /// </summary>
        public Ships.ShieldEnum shieldEnum;
        public Ships.HealthBar healthBar;
        public Ships.FireParticles fireParticles;
        public Ships.Bullets bullets;
        public Ships.Shields shields;
        /// <summary>
        /// These are struct fields, so methods called through them change the stored value in
        /// place.
        /// </summary>
        public Ships.ExhuastStruct exhaustOne;
        public Ships.ExhuastStruct exhaustTwo;

        /// <summary>
        /// Creates every sub-system and loads its textures. This must come before set, because set
        /// and the sub-systems' set methods use the arrays and textures made here. The rectangle
        /// takes its size from the ship texture, and set overwrites its starting position.
        /// </summary>
        public void load(ContentManager content)
        {
            this.aiStruct = new Ships.AiStruct();
            this.aiStruct.load(content);
            this.shakeBool = true;
            this.shakeSpeed = 2;
            this.shakeTimer = 0;
            this.shakeTimerCap = 20;
            this.exhaustOne = new Ships.ExhuastStruct();
            this.exhaustOne.loadOne(content);
            this.exhaustTwo = new Ships.ExhuastStruct();
            this.exhaustTwo.loadTwo(content);
            this.shields = new Ships.Shields();
            this.shields.load(content);
            this.bullets = new Ships.Bullets();
            this.bullets.load(content);
            this.fireParticles = new Ships.FireParticles();
            this.fireParticles.load(content);
            this.healthBar = new Ships.HealthBar();
            this.healthBar.load(content);
            this.texture = content.Load<Texture2D>("Ships\\blueShip140");
            this.rect = new Rectangle(90, 90, this.texture.Width, this.texture.Height);
            this.speed = 8;
            this.fader = 11;
            this.whiteColor = Color.White;
            // Created with zero limits; set fills in the real values before anything reads them.
            this.boundaries = new Ships.Boundaries();
        }

        /// <summary>
        /// Resets for a new round. It frees bullets and fire particles, restores health, and makes
        /// the ship invisible with alpha 0. It places the ship at the boundaries' top-left corner
        /// (130, 120) in leftAttacking, where it fades in by fader steps per frame.
        /// </summary>
        public void set()
        {
            this.shields.set();
            this.bullets.set();
            this.fireParticles.set();
            this.alive = true;
            this.healthBar.set();
            this.alpha = 0.0f;
            // The boundaries must be filled before the next lines use them to place the ship.
            this.boundaries.set(this.rect);
            this.alive = true;
            this.rect.X = this.boundaries.leftX;
            this.rect.Y = this.boundaries.topY;
            this.decisionState = Ships.DecisionState.leftAttacking;
        }

        /// <summary>
        /// Fires an AI volley sized by equip state: three bullets for pilotThree, two for pilotTwo
        /// and easy, one for pilotOne. Other equips and other game modes fire nothing. The bullets'
        /// own spawn timer decides whether a volley actually leaves this frame.
        /// </summary>
        public void aiShot(Game1 game1)
        {
            if (game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic || game1.gameState.generalState == GameState.GeneralState.multiKinetic)
            {
                if (game1.experience.equipState == Experience.EquipState.pilotThree)
                    this.bullets.spawnXAmount(game1, 3, true, 0);
                else if (game1.experience.equipState == Experience.EquipState.pilotTwo)
                    this.bullets.spawnXAmount(game1, 2, true, 0);
                else if (game1.experience.equipState == Experience.EquipState.pilotOne)
                    this.bullets.spawnXAmount(game1, 1, true, 0);
                else if (game1.experience.equipState == Experience.EquipState.easy)
                    this.bullets.spawnXAmount(game1, 2, true, 0);
            }
        }

        /// <summary>
        /// Computer-controlled counterpart of the gamepad branch of update. It uses the same states
        /// except switchToUp, so the AI shield always sits to the right of the kube. The ship
        /// attacks until the kube's health falls to aiStruct.health or lower, shields while it
        /// stays there, then fades back to the left edge once health rises above it.
        /// </summary>
        public void updateAi(Game1 game1)
        {
            switch (this.decisionState)
            {
                case Ships.DecisionState.leftAttacking:
                    // Walks enemies in index order, giving each live one up to speed single-pixel
                    // steps toward its centre Y. If the centre lies within the ship's vertical
                    // span, the ship fires and both loops end. Otherwise the loop moves on to the
                    // next live enemy, so one frame can move the ship toward several. Example:
                    // speed 8, ship spanning Y 120 to 220, enemy centre at 300: the ship steps
                    // down 8 pixels to 128, then the next enemy is tried.
                    for (int enemy = 0; enemy < game1.enemy.numEnemies; ++enemy)
                    {
                        if (game1.enemy.enemies[enemy].alive)
                        {
                            for (int move = 0; move < this.speed; ++move)
                            {
                                // Enemy centre below the ship: step down unless the ship's bottom
                                // has reached bottomY.
                                if (game1.enemy.enemies[enemy].rect.Center.Y > this.rect.Bottom)
                                {
                                    if (this.rect.Bottom < this.boundaries.bottomY)
                                        ++this.rect.Y;
                                }
                                else if (game1.enemy.enemies[enemy].rect.Center.Y < this.rect.Y)
                                {
                                    if (this.rect.Y > this.boundaries.topY)
                                        --this.rect.Y;
                                }
                                else
                                {
                                    // Aligned, so fire. Setting the index to the count makes the
                                    // outer loop end right after this break.
                                    this.aiShot(game1);
                                    enemy = game1.enemy.numEnemies;
                                    break;
                                }
                            }
                        }
                        else if (enemy == game1.enemy.numEnemies - 1)
                            this.updateShake();
                    }
                    // Kube health at or below the threshold (35 from AiStruct.load) starts the
                    // teleport. Alpha jumps to 255 so fadeIntoShield always fades out from fully
                    // opaque, even if the ship had not finished fading in.
                    if (game1.kube.healthBar.health <= this.aiStruct.health)
                    {
                        this.alpha = 255f;
                        this.decisionState = Ships.DecisionState.fadeIntoShield;
                        this.shieldEnum = Ships.ShieldEnum.right;
                        break;
                    }
                    else
                    {
                        // Fade-in after a teleport or at round start. At 11 steps per frame, alpha
                        // climbs from 0 to 255 in 24 frames (23 × 11 = 253).
                        for (int i = 0; i < this.fader; ++i)
                        {
                            if (this.alpha < 255)
                                ++this.alpha;
                            else
                                break;
                        }
                        break;
                    }
                case Ships.DecisionState.fadeIntoShield:
                    // Fades out by fader steps per frame. Once alpha is 0, the leftover steps just
                    // assign the next state. switchToRight then fades the ship in beside the kube,
                    // because shieldEnum was set to right.
                    for (int i = 0; i < this.fader; ++i)
                    {
                        if (this.alpha > 0)
                            --this.alpha;
                        else
                            this.decisionState = Ships.DecisionState.switchToRight;
                    }
                    break;
                // Keeps the ship at the kube's side while its health stays at or below the
                // threshold. Once health rises above it, the ship fades out and returns to
                // attacking.
                case Ships.DecisionState.shielding:
                    if (game1.kube.healthBar.health <= this.aiStruct.health)
                    {
                        this.shieldingPosition(game1);
                        break;
                    }
                    else
                    {
                        this.decisionState = Ships.DecisionState.fadeIntoAttack;
                        break;
                    }
                // Two-part switch at double fade speed: 22 steps per frame, so 12 frames for a
                // full fade. While shieldEnum is up, the ship fades out and then flips to right.
                // While it is right, the ship fades in and settles into shielding at 255. Position
                // is recomputed every frame, so the jump to the new side happens while the ship is
                // invisible.
                case Ships.DecisionState.switchToRight:
                    if (this.shieldEnum == Ships.ShieldEnum.up)
                    {
                        for (int i = 0; i < this.fader * 2; ++i)
                        {
                            if (this.alpha > 0)
                                --this.alpha;
                            else
                                this.shieldEnum = Ships.ShieldEnum.right;
                        }
                    }
                    else if (this.shieldEnum == Ships.ShieldEnum.right)
                    {
                        for (int i = 0; i < this.fader * 2; ++i)
                        {
                            if (this.alpha < 255)
                                ++this.alpha;
                            else
                                this.decisionState = Ships.DecisionState.shielding;
                        }
                    }
                    this.shieldingPosition(game1);
                    break;
                // Fades out at normal speed. At alpha 0 the ship is put back at (leftX, topY),
                // where leftAttacking fades it in again.
                case Ships.DecisionState.fadeIntoAttack:
                    for (int i = 0; i < this.fader; ++i)
                    {
                        if (this.alpha > 0)
                            --this.alpha;
                        else
                        {
                            this.decisionState = Ships.DecisionState.leftAttacking;
                            this.rect.X = this.boundaries.leftX;
                            this.rect.Y = this.boundaries.topY;
                        }
                    }
                    break;
            }
            // Runs after the state step, so a death this frame is handled and the health bar
            // follows the ship's final position.
            this.updateHealth(game1);
        }

        /// <summary>
        /// Per-frame entry point. gamepadInt selects which entry of game1.pad and game1.oldPad
        /// controls the ship. While alive, the ship is driven by updateAi or by the gamepad. While
        /// dead, only the fire burst advances, but bullets and exhausts update either way, so shots
        /// already in flight can still hit after the ship dies.
        /// </summary>
        public void update(Game1 game1, int gamepadInt)
        {
            if (this.alive)
            {
                // The AI takes over only in the two kinetic modes with a pilot or easy equip. The
                // tutorial and all other equips use the gamepad branch below.
                if (game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic && (game1.experience.equipState == Experience.EquipState.pilotOne || game1.experience.equipState == Experience.EquipState.pilotTwo || game1.experience.equipState == Experience.EquipState.pilotThree || game1.experience.equipState == Experience.EquipState.easy))
                {
                    this.updateAi(game1);
                }
                else if (game1.gameState.generalState == GameState.GeneralState.multiKinetic && (game1.experience.equipState == Experience.EquipState.pilotOne || game1.experience.equipState == Experience.EquipState.pilotTwo || game1.experience.equipState == Experience.EquipState.pilotThree || game1.experience.equipState == Experience.EquipState.easy))
                {
                    this.updateAi(game1);
                }
                else
                {
                    switch (this.decisionState)
                    {
                        case Ships.DecisionState.leftAttacking:
                            // Pushing the right stick up gives a positive Y, which moves the ship
                            // up the screen by decreasing rect.Y. Each pixel step is checked
                            // against topY. A centred stick starts the idle bob instead.
                            if (game1.pad[gamepadInt].ThumbSticks.Right.Y > 0)
                            {
                                for (int i = 0; i < this.speed; ++i)
                                {
                                    if (this.rect.Y > this.boundaries.topY)
                                        --this.rect.Y;
                                }
                            }
                            else if (game1.pad[gamepadInt].ThumbSticks.Right.Y < 0)
                            {
                                for (int i = 0; i < this.speed; ++i)
                                {
                                    if (this.rect.Bottom < this.boundaries.bottomY)
                                        ++this.rect.Y;
                                }
                            }
                            else
                                this.updateShake();
                            // Shooting works only in the two kinetic modes and the tutorial. The
                            // doubleShot equips fire volleys of 2, 3 or 4 bullets, and any other
                            // equip fires single shots through spawnOne.
                            if (game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic || game1.gameState.generalState == GameState.GeneralState.multiKinetic || game1.gameState.generalState == GameState.GeneralState.tutorial)
                            {
                                if (game1.experience.equipState == Experience.EquipState.doubleShotOne)
                                {
                                    this.bullets.spawnXAmount(game1, 2, false, gamepadInt);
                                }
                                else if (game1.experience.equipState == Experience.EquipState.doubleShotTwo)
                                {
                                    this.bullets.spawnXAmount(game1, 3, false, gamepadInt);
                                }
                                else if (game1.experience.equipState == Experience.EquipState.doubleShotThree)
                                {
                                    this.bullets.spawnXAmount(game1, 4, false, gamepadInt);
                                }
                                else
                                {
                                    bullets.spawnOne(game1, gamepadInt);
                                }
                            }
                            // A left trigger past 0.1 starts the teleport to the kube's right
                            // side, fading out from full opacity as in the AI path. Without it,
                            // the ship keeps fading in.
                            if (game1.pad[gamepadInt].Triggers.Left > 0.1f)
                            {
                                game1.sounds.ships.teleport.play(game1.music);
                                this.alpha = 255f;
                                this.decisionState = Ships.DecisionState.fadeIntoShield;
                                this.shieldEnum = Ships.ShieldEnum.right;
                            }
                            else
                            {
                                for (int i = 0; i < this.fader; ++i)
                                {
                                    if (this.alpha < 255)
                                        ++this.alpha;
                                    else
                                        break;
                                }
                            }
                            break;
                        // The trigger is not read during this fade or during switchToRight.
                        // Releasing it mid-teleport therefore still completes the move into
                        // shielding, and shielding then sees the release and starts
                        // fadeIntoAttack.
                        case Ships.DecisionState.fadeIntoShield:
                            for (int i = 0; i < this.fader; ++i)
                            {
                                if (this.alpha > 0)
                                    --this.alpha;
                                else
                                    this.decisionState = Ships.DecisionState.switchToRight;
                            }
                            break;
                        case Ships.DecisionState.shielding:
                            // Any left-trigger pressure holds the shield, a lower bar than the 0.1
                            // needed to start it. Right stick up at 0.4 or more moves the ship
                            // from the right side to above the kube. Right stick to the right at
                            // 0.4 or more moves it back. Each move is accepted only from the
                            // opposite side.
                            if (game1.pad[gamepadInt].Triggers.Left > 0)
                            {
                                if (game1.pad[gamepadInt].ThumbSticks.Right.Y >= 0.4f)
                                {
                                    if (this.shieldEnum == Ships.ShieldEnum.right)
                                    {
                                        game1.sounds.ships.teleport.play(game1.music);
                                        this.decisionState = Ships.DecisionState.switchToUp;
                                    }
                                }
                                else if (game1.pad[gamepadInt].ThumbSticks.Right.X >= 0.4f && this.shieldEnum == Ships.ShieldEnum.up)
                                {
                                    game1.sounds.ships.teleport.play(game1.music);
                                    this.decisionState = Ships.DecisionState.switchToRight;
                                }
                                this.shieldingPosition(game1);
                                // The block equips let the ship keep firing volleys of 1, 2 or 3
                                // bullets while shielding in the kinetic modes. The spawn point
                                // follows the ship's rect, so these shots leave from its position
                                // beside the kube.
                                if (game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic || game1.gameState.generalState == GameState.GeneralState.multiKinetic)
                                {
                                    if (game1.experience.equipState == Experience.EquipState.blockOne)
                                    {
                                        this.bullets.spawnXAmount(game1, 1, false, gamepadInt);
                                        break;
                                    }
                                    else if (game1.experience.equipState == Experience.EquipState.blockTwo)
                                    {
                                        this.bullets.spawnXAmount(game1, 2, false, gamepadInt);
                                        break;
                                    }
                                    else if (game1.experience.equipState == Experience.EquipState.blockThree)
                                    {
                                        this.bullets.spawnXAmount(game1, 3, false, gamepadInt);
                                        break;
                                    }
                                    else
                                        break;
                                }
                                else
                                    break;
                            }
                            else
                            {
                                // Trigger released: the ship fades out and returns to the left
                                // edge.
                                game1.sounds.ships.teleport.play(game1.music);
                                this.decisionState = Ships.DecisionState.fadeIntoAttack;
                                break;
                            }
                        case Ships.DecisionState.switchToRight:
                            if (this.shieldEnum == Ships.ShieldEnum.up)
                            {
                                for (int i = 0; i < this.fader * 2; ++i)
                                {
                                    if (this.alpha > 0)
                                        --this.alpha;
                                    else
                                        this.shieldEnum = Ships.ShieldEnum.right;
                                }
                            }
                            else if (this.shieldEnum == Ships.ShieldEnum.right)
                            {
                                for (int i = 0; i < this.fader * 2; ++i)
                                {
                                    if (this.alpha < 255)
                                        ++this.alpha;
                                    else
                                        this.decisionState = Ships.DecisionState.shielding;
                                }
                            }
                            this.shieldingPosition(game1);
                            break;
                        // Mirror of switchToRight. The ship fades out while on the right, flips to
                        // up at alpha 0, fades in above the kube, then enters shielding at 255.
                        case Ships.DecisionState.switchToUp:
                            if (this.shieldEnum == Ships.ShieldEnum.right)
                            {
                                for (int i = 0; i < this.fader * 2; ++i)
                                {
                                    if (this.alpha > 0)
                                        --this.alpha;
                                    else
                                        this.shieldEnum = Ships.ShieldEnum.up;
                                }
                            }
                            else if (this.shieldEnum == Ships.ShieldEnum.up)
                            {
                                for (int i = 0; i < this.fader * 2; ++i)
                                {
                                    if (this.alpha < 255)
                                        ++this.alpha;
                                    else
                                        this.decisionState = Ships.DecisionState.shielding;
                                }
                            }
                            this.shieldingPosition(game1);
                            break;
                        case Ships.DecisionState.fadeIntoAttack:
                            for (int i = 0; i < this.fader; ++i)
                            {
                                if (this.alpha > 0)
                                    --this.alpha;
                                else
                                {
                                    this.decisionState = Ships.DecisionState.leftAttacking;
                                    this.rect.X = this.boundaries.leftX;
                                    this.rect.Y = this.boundaries.topY;
                                }
                            }
                            break;
                    }
                }
                this.updateHealth(game1);
            }
            else
                this.fireParticles.update(game1.kube.speed);
            this.bullets.update(game1);
            this.exhaustOne.updateOne(this.rect);
            this.exhaustTwo.updateTwo(this.rect);
        }

        /// <summary>
        /// At zero health or below, this starts the revive spawn, vibrates the first player's pad,
        /// clamps health to 0, spawns the fire burst and marks the ship dead. Health above
        /// maxHealth, as after regenThree hits, is clamped back down. The bar position is refreshed
        /// even when the ship is dead.
        /// </summary>
        public void updateHealth(Game1 game1)
        {
            if (this.alive)
            {
                if (this.healthBar.health <= 0)
                {
                    game1.revive.spawn();
                    game1.setBigVibration(game1.playerIndex[0], 1.5f);
                    this.healthBar.health = 0;
                    this.fireParticles.spawn(this.rect);
                    this.alive = false;
                    // Done after the burst spawn, so the fire appears where the ship died. The
                    // health bar and exhausts then follow the rectangle off the left edge.
                    this.rect.X = -this.rect.Width;
                }
                else if (this.healthBar.health > this.healthBar.maxHealth)
                    this.healthBar.health = this.healthBar.maxHealth;
            }
            this.healthBar.updateHealthPosition(this.rect);
        }

        /// <summary>
        /// Idle bob: moves shakeSpeed (2) pixels per call in the shakeBool direction. After
        /// shakeTimerCap (20) moving calls, one call only flips the direction and clears the timer,
        /// so an unobstructed bob travels 40 pixels each way. Reaching bottomY or topY flips the
        /// direction early and restarts the timer.
        /// </summary>
        public void updateShake()
        {
            if (this.shakeTimer < this.shakeTimerCap)
            {
                ++this.shakeTimer;
                for (int shake = 0; shake < this.shakeSpeed; ++shake)
                {
                    if (this.shakeBool)
                    {
                        if (this.rect.Bottom < this.boundaries.bottomY)
                            ++this.rect.Y;
                        else
                        {
                            // At the bottom edge the bob reverses at once, and the rest of this
                            // call's steps are skipped.
                            this.shakeTimer = 0;
                            this.shakeBool = false;
                            break;
                        }
                    }
                    else if (this.rect.Y > this.boundaries.topY)
                        --this.rect.Y;
                    else
                    {
                        // At the top edge the direction flips without a break, so the remaining
                        // steps of this call already move down.
                        this.shakeTimer = 0;
                        this.shakeBool = true;
                    }
                }
            }
            else
            {
                if (this.shakeBool)
                    this.shakeBool = false;
                else
                    this.shakeBool = true;
                this.shakeTimer = 0;
            }
        }

        /// <summary>
        /// Places the ship 40 pixels to the right of the kube and centred vertically, or 40 pixels
        /// above it and centred horizontally, and advances the shield colour cycle. Example with a
        /// 100×100 kube at (300, 400) and a 140×100 ship: right gives (440, 400); up gives (280,
        /// 260). While the kube is in its particles state, nothing moves and the shields do not
        /// update.
        /// </summary>
        public void shieldingPosition(Game1 game1)
        {
            if (game1.kube.state != KineticKube.State.particles)
            {
                this.shields.update();
                if (this.shieldEnum == Ships.ShieldEnum.right)
                {
                    this.rect.X = game1.kube.rect.Right + 40;
                    this.rect.Y = game1.kube.rect.Y + game1.kube.rect.Height / 2 - this.rect.Height / 2;
                }
                else
                {
                    if (this.shieldEnum != Ships.ShieldEnum.up)
                        return;
                    this.rect.X = game1.kube.rect.X + game1.kube.rect.Width / 2 - this.rect.Width / 2;
                    // Keeps the raised ship from sitting left of leftX (130) when the kube is near
                    // the left edge.
                    this.rect.Y = game1.kube.rect.Y - 40 - this.rect.Height;
                    if (this.rect.X < this.boundaries.leftX)
                        this.rect.X = this.boundaries.leftX;
                }
            }
        }

        /// <summary>
        /// Draws the ship with its colour scaled by alpha/255. The exhaust flames appear only in
        /// leftAttacking and shielding, so they are hidden during every fade. The health bar is a
        /// black back with a green front whose width equals health. When the ship is dead, only the
        /// fire burst is drawn, each particle rotated about the texture centre and faded by its own
        /// alpha. Bullets are drawn in every case.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            if (this.alive)
            {
                switch (this.decisionState)
                {
                    case Ships.DecisionState.leftAttacking:
                        spriteBatch.Draw(this.texture, this.rect, this.whiteColor * (this.alpha / 255f));
                        spriteBatch.Draw(this.exhaustOne.texture, this.exhaustOne.rect, this.exhaustOne.sourceRect, Color.White, 0.0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0.0f);
                        spriteBatch.Draw(this.exhaustTwo.texture, this.exhaustTwo.rect, this.exhaustTwo.sourceRect, Color.White, 0.0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0.0f);
                        break;
                    case Ships.DecisionState.fadeIntoShield:
                        spriteBatch.Draw(this.texture, this.rect, this.whiteColor * (this.alpha / 255f));
                        break;
                    case Ships.DecisionState.shielding:
                        spriteBatch.Draw(this.texture, this.rect, this.whiteColor * (this.alpha / 255f));
                        spriteBatch.Draw(this.exhaustOne.texture, this.exhaustOne.rect, this.exhaustOne.sourceRect, Color.White, 0.0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0.0f);
                        spriteBatch.Draw(this.exhaustTwo.texture, this.exhaustTwo.rect, this.exhaustTwo.sourceRect, Color.White, 0.0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0.0f);
                        break;
                    case Ships.DecisionState.switchToRight:
                        spriteBatch.Draw(this.texture, this.rect, this.whiteColor * (this.alpha / 255f));
                        break;
                    case Ships.DecisionState.switchToUp:
                        spriteBatch.Draw(this.texture, this.rect, this.whiteColor * (this.alpha / 255f));
                        break;
                    case Ships.DecisionState.fadeIntoAttack:
                        spriteBatch.Draw(this.texture, this.rect, this.whiteColor * (this.alpha / 255f));
                        break;
                }
                spriteBatch.Draw(this.healthBar.whiteTexture, this.healthBar.backRect, Color.Black);
                spriteBatch.Draw(this.healthBar.whiteTexture, this.healthBar.forwardRect, Color.Green);
            }
            else
            {
                for (int i = 0; i < this.fireParticles.numberOf; ++i)
                {
                    if (this.fireParticles.alive[i])
                        spriteBatch.Draw(this.fireParticles.texture, this.fireParticles.position[i], null, this.fireParticles.color[i] * (this.fireParticles.alpha[i] / 255f), this.fireParticles.rotation[i], this.fireParticles.center, 1f, SpriteEffects.None, 0.0f);
                }
            }
            this.bullets.draw(spriteBatch);
        }

        /// <summary>
        /// Holds the kube health at or below which the AI ship shields; load sets it to 35.
        /// </summary>
        public struct AiStruct
        {
            public int health;

            public void load(ContentManager content)
            {
                this.health = 35;
            }

        }

        /// <summary>
        /// Two-frame flame animation behind the ship. Each update snaps the 30×30 destination to
        /// the ship's left edge. On every fifth call, the update swaps the 40-pixel source window
        /// between x 0 and x 40.
        /// </summary>
        public struct ExhuastStruct
        {
            public Texture2D texture;
            public Rectangle rect;
            public Rectangle sourceRect;
            public int timer;
            public int timerCap;
            public int sourceOne;
            public int sourceTwo;

            public void loadOne(ContentManager content)
            {
                this.texture = content.Load<Texture2D>("Enemy\\blueExhaust");
                this.timer = 0;
                this.timerCap = 4;
                this.rect = new Rectangle(0, 0, 30, 30);
                this.sourceRect = new Rectangle(0, 0, 40, 40);
                this.sourceOne = 0;
                this.sourceTwo = 40;
            }

            public void loadTwo(ContentManager content)
            {
                this.texture = content.Load<Texture2D>("Enemy\\blueExhaust");
                // Starting at the cap makes this flame swap frames on its first update, offsetting
                // its animation from the flame loaded by loadOne.
                this.timer = 4;
                this.timerCap = 4;
                this.rect = new Rectangle(0, 0, 30, 30);
                this.sourceRect = new Rectangle(0, 0, 40, 40);
                this.sourceOne = 0;
                this.sourceTwo = 40;
            }

            /// <summary>
            /// Upper flame, 20 pixels below the ship's top. The timer counts 0 to 4, and the fifth
            /// call resets it and swaps frames.
            /// </summary>
            public void updateOne(Rectangle rectangle)
            {
                this.rect.X = rectangle.X - this.rect.Width;
                this.rect.Y = rectangle.Y + 20;
                if (this.timer < this.timerCap)
                {
                    ++this.timer;
                }
                else
                {
                    this.timer = 0;
                    if (this.sourceRect.X == this.sourceOne)
                        this.sourceRect.X = this.sourceTwo;
                    else
                        this.sourceRect.X = this.sourceOne;
                }
            }

            /// <summary>
            /// Same timing as updateOne, but the flame sits 61 pixels below the ship's top, placing
            /// it lower.
            /// </summary>
            public void updateTwo(Rectangle rectangle)
            {
                this.rect.X = rectangle.X - this.rect.Width;
                this.rect.Y = rectangle.Y + 61;
                if (this.timer < this.timerCap)
                {
                    ++this.timer;
                }
                else
                {
                    this.timer = 0;
                    if (this.sourceRect.X == this.sourceOne)
                        this.sourceRect.X = this.sourceTwo;
                    else
                        this.sourceRect.X = this.sourceOne;
                }
            }
        }

        /// <summary>
        /// Colour and opacity cycle for the shield, advanced by shieldingPosition while the ship
        /// shields. Each channel bounces between 0 and 255 at its own random rate of 5 to 7 steps
        /// per call, so the hues drift out of sync.
        /// </summary>
        public struct Shields
        {
            public Color color;
            public Texture2D texture;
            public bool alive;
            public bool alphaBool;
            public float alpha;
            public int fader;
            public int redChanger;
            public bool redBool;
            public int greenChanger;
            public bool greenBool;
            public int blueChanger;
            public bool blueBool;
            public int maxAlpha;
            public int minAlpha;
            public bool camoOn;

            /// <summary>
            /// Starting channels are random from 0 to 254, and every channel starts moving down.
            /// The alpha pulse between 100 and 200 runs only when camoOn is true, and load sets it
            /// false.
            /// </summary>
            public void load(ContentManager content)
            {
                this.camoOn = false;
                this.minAlpha = 100;
                this.maxAlpha = 200;
                this.alpha = 170f;
                this.alphaBool = true;
                this.color = Color.White;
                this.texture = content.Load<Texture2D>("Shields\\whiteShield");
                this.fader = 5;
                this.redChanger = Ships.random.Next(5, 8);
                this.greenChanger = Ships.random.Next(5, 8);
                this.blueChanger = Ships.random.Next(5, 8);
                this.blueBool = true;
                this.redBool = true;
                this.greenBool = true;
                this.color.R = (byte)Ships.random.Next(0, 255);
                this.color.G = (byte)Ships.random.Next(0, 255);
                this.color.B = (byte)Ships.random.Next(0, 255);
            }

            public void set()
            {
                this.alive = false;
            }

            public void update()
            {
                // Pulse: alpha falls by fader steps per call to minAlpha, then rises to maxAlpha.
                // Reaching either bound ends that call's steps.
                if (this.camoOn)
                {
                    for (int i = 0; i < this.fader; ++i)
                    {
                        if (this.alphaBool)
                        {
                            if (this.alpha > this.minAlpha)
                                --this.alpha;
                            else
                            {
                                this.alphaBool = false;
                                break;
                            }
                        }
                        else if (this.alpha < this.maxAlpha)
                            ++this.alpha;
                        else
                        {
                            this.alphaBool = true;
                            break;
                        }
                    }
                }
                // Example: blue at 3, moving down, with blueChanger 6. Three steps reach 0, the
                // fourth flips blueBool and breaks, and the next call starts rising.
                for (int j = 0; j < this.blueChanger; ++j)
                {
                    if (this.blueBool)
                    {
                        if (this.color.B > 0)
                            --this.color.B;
                        else
                        {
                            this.blueBool = false;
                            break;
                        }
                    }
                    else if (this.color.B < 255)
                        ++this.color.B;
                    else
                    {
                        this.blueBool = true;
                        break;
                    }
                }
                for (int k = 0; k < this.redChanger; ++k)
                {
                    if (this.redBool)
                    {
                        if (this.color.R > 0)
                            --this.color.R;
                        else
                        {
                            this.redBool = false;
                            break;
                        }
                    }
                    else if (this.color.R < 255)
                        ++this.color.R;
                    else
                    {
                        this.redBool = true;
                        break;
                    }
                }
                for (int k = 0; k < this.greenChanger; ++k)
                {
                    if (this.greenBool)
                    {
                        if (this.color.G > 0)
                            --this.color.G;
                        else
                        {
                            this.greenBool = false;
                            break;
                        }
                    }
                    else if (this.color.G < 255)
                        ++this.color.G;
                    else
                    {
                        this.greenBool = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Death burst of up to 100 rotating circles laid over the ship's rectangle. Each circle
        /// starts yellow or orange, drifts, holds its colour for a short life, then darkens toward
        /// black and fades out. update returns true once none are alive.
        /// </summary>
        public struct FireParticles
        {
            public int numberOf;
            public Texture2D texture;
            public Color orange;
            public Color yellow;
            public Color black;
            public int minSpeed;
            public int maxSpeed;
            public int minLife;
            public int maxLife;
            public int fader;
            public int colorChanger;
            public bool moveOn;
            public Vector2 mid;
            public Vector2[] position;
            public Color[] color;
            public int[] colorInt;
            public int[] life;
            public Vector2[] speed;
            public bool[] alive;
            public int[] alpha;
            public float[] rotation;
            public int width;
            public int[] rotateInt;
            public Vector2 center;

            /// <summary>
            /// rotateInt gives each particle a spin of −4 to 3 degrees per update, and colorInt
            /// picks its colour: 10 to 19 is yellow, 0 to 9 orange. Both are chosen once here and
            /// reused for every burst. fader is one random value from 7 to 9 shared by all
            /// particles.
            /// </summary>
            public void load(ContentManager content)
            {
                this.numberOf = 100;
                this.texture = content.Load<Texture2D>("60x60circle");
                this.orange = Color.Orange;
                this.yellow = Color.Yellow;
                this.black = Color.Black;
                this.minSpeed = -4;
                this.maxSpeed = 4;
                this.minLife = 2;
                this.maxLife = 4;
                this.fader = Ships.random.Next(7, 10);
                this.colorChanger = 8;
                this.width = 15;
                this.center.X = this.texture.Width / 2;
                this.center.Y = this.texture.Height / 2;
                this.position = new Vector2[this.numberOf];
                this.color = new Color[this.numberOf];
                this.colorInt = new int[this.numberOf];
                this.life = new int[this.numberOf];
                this.speed = new Vector2[this.numberOf];
                this.alive = new bool[this.numberOf];
                this.alpha = new int[this.numberOf];
                this.rotation = new float[this.numberOf];
                this.rotateInt = new int[this.numberOf];
                for (int i = 0; i < this.numberOf; ++i)
                {
                    this.rotateInt[i] = Ships.random.Next(-4, 4);
                    this.rotation[i] = MathHelper.ToRadians(Ships.random.Next(0, 360));
                    this.position[i] = new Vector2(15f, 15f);
                    this.colorInt[i] = Ships.random.Next(0, 20);
                    if (this.colorInt[i] >= 10)
                        this.color[i] = this.yellow;
                    else
                        this.color[i] = this.orange;
                }
            }

            public void set()
            {
                for (int i = 0; i < this.numberOf; ++i)
                    this.alive[i] = false;
            }

            /// <summary>
            /// Lays particles on a 15-pixel grid starting 30 pixels left of the rectangle's
            /// top-left corner. A row wraps when x passes Right − 30, and spawning stops at the
            /// first row below Bottom, leaving later slots as they were. Example: rect (0, 0, 90,
            /// 45) gives rows with x from −30 to 60 (seven particles) at y 0, 15, 30 and 45, so 28
            /// particles spawn.
            /// </summary>
            public void spawn(Rectangle startRect)
            {
                this.mid.X = startRect.Center.X;
                this.mid.Y = startRect.Center.Y;
                for (int i = 0; i < this.numberOf; ++i)
                {
                    if (i == 0)
                    {
                        this.position[i].X = startRect.X + i * this.width - 30;
                        this.position[i].Y = startRect.Y;
                    }
                    else
                    {
                        this.position[i].X = this.position[i - 1].X + this.width;
                        if (this.position[i].X > startRect.Right - 30)
                        {
                            this.position[i].Y = this.position[i - 1].Y + this.width;
                            this.position[i].X = startRect.X - 30;
                        }
                        else
                            this.position[i].Y = this.position[i - 1].Y;
                    }
                    if (this.position[i].Y > startRect.Bottom)
                        break;
                    this.alive[i] = true;
                    // Life is 2 or 3 updates. Horizontal speed is −2 to 1 and vertical speed −4 to
                    // −1, so particles rise while update also pushes them 7 pixels left per call.
                    this.life[i] = Ships.random.Next(this.minLife, this.maxLife);
                    this.speed[i].X = Ships.random.Next(this.minSpeed / 2, this.maxSpeed / 2);
                    this.speed[i].Y = Ships.random.Next(this.minSpeed, 0);
                    this.alpha[i] = 255;
                    if (this.colorInt[i] >= 10)
                        this.color[i] = this.yellow;
                    else
                        this.color[i] = this.orange;
                }
            }

            /// <summary>
            /// Moves each RGB channel colorChanger (8) steps toward black per call and leaves the
            /// alpha channel alone. Orange (255, 165, 0) needs 32 calls for red to reach 0.
            /// </summary>
            public void colorToBlack(int i)
            {
                for (int j = 0; j < this.colorChanger; ++j)
                {
                    if (this.color[i].R < this.black.R)
                        ++this.color[i].R;
                    else if (this.color[i].R > this.black.R)
                        --this.color[i].R;
                    if (this.color[i].B < this.black.B)
                        ++this.color[i].B;
                    else if (this.color[i].B > this.black.B)
                        --this.color[i].B;
                    if (this.color[i].G < this.black.G)
                        ++this.color[i].G;
                    else if (this.color[i].G > this.black.G)
                        --this.color[i].G;
                }
            }

            /// <summary>
            /// Every slot rotates and moves on each call, alive or not, but only alive ones count
            /// down life, darken and fade. The comparison with black includes the alpha channel,
            /// which both starting colours and Black keep at 255. It therefore succeeds once R, G
            /// and B reach 0, after which the particle loses fader alpha per call and is marked
            /// dead at 0.
            /// </summary>
            public bool update(int moveSpeed)
            {
                this.moveOn = true;
                for (int i = 0; i < this.numberOf; ++i)
                {
                    this.rotation[i] += MathHelper.ToRadians(this.rotateInt[i]);
                    this.position[i].X += (int)this.speed[i].X;
                    this.position[i].Y += (int)this.speed[i].Y;
                    this.position[i].X -= 7f;
                    if (this.alive[i])
                    {
                        if (this.life[i] > 0)
                        {
                            --this.life[i];
                        }
                        else
                        {
                            if (this.color[i] != this.black)
                            {
                                this.colorToBlack(i);
                            }
                            else
                            {
                                for (int fade = 0; fade < this.fader; ++fade)
                                {
                                    if (this.alpha[i] > 0)
                                        --this.alpha[i];
                                    else
                                        this.alive[i] = false;
                                }
                            }
                        }
                    }
                    if (this.alive[i])
                        this.moveOn = false;
                }
                if (this.moveOn)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Hit burst of 15 dots belonging to one bullet. Directions are drawn in setBullet and
        /// reused for every burst from that bullet: x from −5 to −1, always leftward, and y from −5
        /// to 4.
        /// </summary>
        public struct Particle
        {
            public Texture2D texture;
            public bool[] alive;
            public Vector2[] direction;
            public Vector2[] position;
            public float[] size;
            public int[] life;
            public int[] minLife;
            public int[] maxlife;
            public int speed;
            public int[] fader;
            public float[] alpha;
            public int numberof;
            public bool moveOn;

            /// <summary>
            /// Allocates the per-dot arrays and starts every dot dead at full alpha with fader 9,
            /// the values spawnBullet and update rely on.
            /// </summary>
            public void loadBullet(ContentManager content)
            {
                this.numberof = 15;
                this.texture = content.Load<Texture2D>("whiteCircle");
                this.alive = new bool[this.numberof];
                this.direction = new Vector2[this.numberof];
                this.size = new float[this.numberof];
                this.life = new int[this.numberof];
                this.minLife = new int[this.numberof];
                this.maxlife = new int[this.numberof];
                this.speed = 5;
                this.fader = new int[this.numberof];
                this.position = new Vector2[this.numberof];
                this.alpha = new float[this.numberof];
                for (int i = 0; i < this.numberof; ++i)
                {
                    this.alive[i] = false;
                    this.direction[i] = Vector2.Zero;
                    this.size[i] = 1f;
                    this.life[i] = 0;
                    this.minLife[i] = 20;
                    this.maxlife[i] = 30;
                    this.fader[i] = 9;
                    this.position[i] = Vector2.Zero;
                    this.alpha[i] = 255f;
                }
            }

            public void setBullet()
            {
                for (int i = 0; i < this.numberof; ++i)
                {
                    this.alive[i] = false;
                    this.direction[i].X = Ships.random.Next(-this.speed, 0);
                    this.direction[i].Y = Ships.random.Next(-this.speed, this.speed);
                }
            }

            /// <summary>
            /// Revives all 15 dots at the left edge of the hit rectangle, halfway down it, at full
            /// alpha.
            /// </summary>
            public void spawnBullet(Rectangle bulletRect)
            {
                for (int i = 0; i < this.numberof; ++i)
                {
                    this.alive[i] = true;
                    this.alpha[i] = 255f;
                    this.position[i].X = bulletRect.X;
                    this.position[i].Y = bulletRect.Y + bulletRect.Height / 2;
                }
            }

            /// <summary>
            /// Moves each live dot by its direction and takes up to 9 from its alpha per call.
            /// Alpha reaches 0 partway through the 29th call, which kills the dot. Returns true
            /// when no dot is alive, which lets Bullets.update free the slot.
            /// </summary>
            public bool update()
            {
                this.moveOn = true;
                for (int i = 0; i < this.numberof; ++i)
                {
                    if (this.alive[i])
                    {
                        this.position[i] += this.direction[i];
                        for (int j = 0; j < this.fader[i]; ++j)
                        {
                            if (this.alpha[i] > 0)
                            {
                                --this.alpha[i];
                                if (this.alpha[i] == 0)
                                {
                                    this.alive[i] = false;
                                    break;
                                }
                            }
                        }
                    }
                    if (this.alive[i])
                        this.moveOn = false;
                }
                if (this.moveOn)
                    return true;
                else
                    return false;
            }
        }

        public enum BulletState
        {
            waiting,
            moving,
            particles,
        }

        /// <summary>
        /// Pool of 100 shots shared by AI and player firing. A slot is free when alive is false. A
        /// hit keeps the slot alive in the particles state until its burst ends. If no free slot is
        /// found, nothing fires and no sound plays.
        /// </summary>
        public struct Bullets
        {
            public int spawnTimer;
            public int spawnCap;
            public int numberOf;
            public Texture2D texture;
            public Rectangle[] rect;
            public bool[] alive;
            public int speed;
            public int damage;
            public Ships.BulletState[] state;
            public Ships.Particle[] particle;

            public void load(ContentManager content)
            {
                this.spawnCap = 15;
                this.spawnTimer = 0;
                this.damage = 15;
                this.texture = content.Load<Texture2D>("Bullets\\blueSaber");
                this.numberOf = 100;
                this.rect = new Rectangle[this.numberOf];
                this.alive = new bool[this.numberOf];
                this.state = new Ships.BulletState[this.numberOf];
                this.particle = new Ships.Particle[this.numberOf];
                this.speed = 15;
                for (int i = 0; i < this.numberOf; ++i)
                {
                    // The array holds structs, so calls such as particle[i].update() change the
                    // stored element. Copying one into a local first would lose those changes.
                    this.particle[i] = new Ships.Particle();
                    this.particle[i].loadBullet(content);
                    this.rect[i] = new Rectangle(0, 0, this.texture.Width, this.texture.Height);
                    this.alive[i] = false;
                }
            }

            /// <summary>
            /// Starts spawnTimer at the cap so the first timed volley fires at once, re-rolls every
            /// burst direction and frees all slots.
            /// </summary>
            public void set()
            {
                this.spawnTimer = this.spawnCap;
                for (int i = 0; i < this.numberOf; ++i)
                {
                    this.particle[i].setBullet();
                    this.alive[i] = false;
                }
            }

            /// <summary>
            /// Fires a volley of numberToSpawn bullets, each taking the lowest free slot. A player
            /// gets an immediate volley on a fresh right-trigger press, meaning pressed now and at
            /// exactly 0 last frame. Holding the trigger fires again whenever spawnTimer is at
            /// spawnCap: every 16th held frame after a timed volley. AI volleys ignore the pad and
            /// use only the timer.
            /// </summary>
            public void spawnXAmount(Game1 game1, int numberToSpawn, bool aiControlled, int gamepadInt)
            {
                if (!aiControlled)
                {
                    if (game1.pad[gamepadInt].Triggers.Right > 0 && game1.oldPad[gamepadInt].Triggers.Right == 0)
                    {
                        for (int spawn = 0; spawn < numberToSpawn; ++spawn)
                        {
                            for (int i = 0; i < this.numberOf; ++i)
                            {
                                if (!this.alive[i])
                                {
                                    game1.sounds.ships.shoot.playSoundEffectLow(game1.music);
                                    this.alive[i] = true;
                                    // The spawn point is 101 pixels right of and 31 below the
                                    // top-left of game1.ships, not of the struct's owner. Extra
                                    // bullets stack downward by their height plus 5. Example: a
                                    // ship at (130, 120) and bullets 10 high give a three-bullet
                                    // volley at y 151, 166 and 181.
                                    this.rect[i].X = game1.ships.rect.X + 101;
                                    this.rect[i].Y = game1.ships.rect.Y + 31;
                                    this.state[i] = Ships.BulletState.moving;
                                    if (spawn == 1)
                                        this.rect[i].Y += this.rect[i].Height + 5;
                                    else if (spawn == 2)
                                        this.rect[i].Y += 2 * (this.rect[i].Height + 5);
                                    else if (spawn == 3)
                                        this.rect[i].Y += 3 * (this.rect[i].Height + 5);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (game1.pad[gamepadInt].Triggers.Right <= 0)
                            return;
                        if (this.spawnTimer < this.spawnCap)
                        {
                            ++this.spawnTimer;
                            return;
                        }
                        // Reset before spawning, so the next timed volley needs 16 more calls.
                        this.spawnTimer = 0;
                        for (int spawn = 0; spawn < numberToSpawn; ++spawn)
                        {
                            for (int i = 0; i < this.numberOf; ++i)
                            {
                                if (!this.alive[i])
                                {
                                    game1.sounds.ships.shoot.playSoundEffectLow(game1.music);
                                    this.alive[i] = true;
                                    this.rect[i].X = game1.ships.rect.X + 101;
                                    this.rect[i].Y = game1.ships.rect.Y + 31;
                                    this.state[i] = Ships.BulletState.moving;
                                    if (spawn == 1)
                                        this.rect[i].Y += this.rect[i].Height + 5;
                                    else if (spawn == 2)
                                        this.rect[i].Y += 2 * (this.rect[i].Height + 5);
                                    else if (spawn == 3)
                                        this.rect[i].Y += 3 * (this.rect[i].Height + 5);
                                    break;
                                } 
                            }
                        }
                    }
                }
                else
                {
                    // Only the timer gates AI fire. aiShot is called only on frames when the ship
                    // lines up with an enemy, so the count advances only on those frames.
                    if (this.spawnTimer < this.spawnCap)
                    {
                        ++this.spawnTimer;
                        return;
                    }
                    this.spawnTimer = 0;
                    for (int spawn = 0; spawn < numberToSpawn; ++spawn)
                    {
                        for (int i = 0; i < this.numberOf; ++i)
                        {
                            if (!this.alive[i])
                            {
                                game1.sounds.ships.shoot.playSoundEffectLow(game1.music);
                                this.alive[i] = true;
                                this.rect[i].X = game1.ships.rect.X + 101;
                                this.rect[i].Y = game1.ships.rect.Y + 31;
                                this.state[i] = Ships.BulletState.moving;
                                if (spawn == 1)
                                    this.rect[i].Y += this.rect[i].Height + 5;
                                else if (spawn == 2)
                                    this.rect[i].Y += 2 * (this.rect[i].Height + 5);
                                else if (spawn == 3)
                                    this.rect[i].Y += 3 * (this.rect[i].Height + 5);
                                break;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Single-bullet version of the player branch of spawnXAmount, with the same
            /// fresh-press and held-trigger timing.
            /// </summary>
            public void spawnOne(Game1 game1, int gamepadInt)
            {
                if (game1.pad[gamepadInt].Triggers.Right > 0 && game1.oldPad[gamepadInt].Triggers.Right == 0)
                {
                    for (int i = 0; i < this.numberOf; ++i)
                    {
                        if (!this.alive[i])
                        {
                            game1.sounds.ships.shoot.playSoundEffectLow(game1.music);
                            this.alive[i] = true;
                            this.rect[i].X = game1.ships.rect.X + 101;
                            this.rect[i].Y = game1.ships.rect.Y + 31;
                            this.state[i] = Ships.BulletState.moving;
                            break;
                        } 
                    }
                }
                else
                {
                    if (game1.pad[gamepadInt].Triggers.Right <= 0)
                        return;
                    if (this.spawnTimer < this.spawnCap)
                    {
                        ++this.spawnTimer;
                    }
                    else
                    {
                        this.spawnTimer = 0;
                        for (int i = 0; i < this.numberOf; ++i)
                        {
                            if (!this.alive[i])
                            {
                                game1.sounds.ships.shoot.playSoundEffectLow(game1.music);
                                this.alive[i] = true;
                                this.rect[i].X = game1.ships.rect.X + 101;
                                this.rect[i].Y = game1.ships.rect.Y + 31;
                                this.state[i] = Ships.BulletState.moving;
                                break;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Moving bullets advance 15 pixels per call and test each live enemy in turn. The
            /// first overlap deals 15 damage and adds 250 to both the single and multiplayer score
            /// counters. It also shows a 250 popup at the enemy and starts the burst. With
            /// regenThree in a kinetic mode, it heals the ship by 1 as well. A bursting bullet is
            /// freed once its burst reports no live dots.
            /// </summary>
            public void update(Game1 game1)
            {
                for (int i = 0; i < this.numberOf; ++i)
                {
                    if (this.alive[i])
                    {
                        switch (this.state[i])
                        {
                            case Ships.BulletState.moving:
                                this.rect[i].X += this.speed;
                                for (int e = 0; e < game1.enemy.numEnemies; ++e)
                                {
                                    if (game1.enemy.enemies[e].alive)
                                    {
                                        if (this.rect[i].Intersects(game1.enemy.enemies[e].rect))
                                        {
                                            if ((game1.gameState.generalState == GameState.GeneralState.singlePlayerKinetic || game1.gameState.generalState == GameState.GeneralState.multiKinetic) && game1.experience.equipState == Experience.EquipState.regenThree)
                                                ++game1.ships.healthBar.health;
                                            // The bullet stays alive in the particles state, so
                                            // its slot is not reused until the burst finishes.
                                            this.state[i] = Ships.BulletState.particles;
                                            this.particle[i].spawnBullet(game1.enemy.enemies[e].rect);
                                            game1.enemy.enemies[e].healthbar.health -= this.damage;
                                            game1.singleKinetic.currentScore += 250;
                                            game1.multiPlayerKinetic.currentScore += 250;
                                            game1.numbers.p_250.spawnOne(game1.enemy.enemies[e].rect.X, game1.enemy.enemies[e].rect.Y);
                                            break;
                                        }
                                        else if (this.rect[i].X > 1280)
                                        {
                                            alive[i] = false;
                                            break;
                                        }
                                    }
                                }
                                // Frees a missed shot past x 1280. This also covers frames with no
                                // live enemy, where the loop above never reaches its own
                                // off-screen check.
                                if (this.state[i] == Ships.BulletState.moving && this.rect[i].X > 1280)
                                    this.alive[i] = false;
                                break;
                            case Ships.BulletState.particles:
                                if (this.particle[i].update())
                                {
                                    this.alive[i] = false;
                                    break;
                                }
                                else
                                    break;
                        }
                    }
                }
            }
            /// <summary>
            /// Moving bullets draw at their rectangle in white. Bursting ones draw only their live
            /// dots, tinted blue.
            /// </summary>
            public void draw(SpriteBatch spriteBatch)
            {
                for (int i = 0; i < this.numberOf; ++i)
                {
                    if (this.alive[i])
                    {
                        if (this.state[i] == Ships.BulletState.particles)
                        {
                            for (int j = 0; j < this.particle[i].numberof; ++j)
                            {
                                if (this.particle[i].alive[j])
                                    spriteBatch.Draw(this.particle[i].texture, this.particle[i].position[j], Color.Blue);
                            }
                        }
                        else
                        {
                            if (this.state[i] == Ships.BulletState.moving)
                                spriteBatch.Draw(this.texture, this.rect[i], Color.White);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Bar drawn above the ship. The green front's width is set to health on each update, so
        /// 108 health fills it and each point is one pixel.
        /// </summary>
        public struct HealthBar
        {
            public int health;
            public int maxHealth;
            public Rectangle backRect;
            public Rectangle forwardRect;
            public Texture2D whiteTexture;

            public void load(ContentManager content)
            {
                this.backRect = new Rectangle(0, 0, 112, 20);
                this.forwardRect = new Rectangle(0, 0, 108, 16);
                this.whiteTexture = content.Load<Texture2D>("whitebox");
            }

            /// <summary>
            /// Full health is 108, and maxHealth copies it. Both bars start off the left edge until
            /// the first update positions them.
            /// </summary>
            public void set()
            {
                this.health = 108;
                this.maxHealth = this.health;
                this.backRect.X = -this.backRect.Width;
                this.forwardRect.X = -this.forwardRect.Width;
            }

            /// <summary>
            /// Centres the 112-wide back on the given rectangle and lifts it 30 pixels (20 × 1.5)
            /// above the top. The front sits 2 pixels inside. Example: a rectangle at (130, 120)
            /// that is 140 wide puts the back at (144, 90) and the front at (146, 92).
            /// </summary>
            public void updateHealthPosition(Rectangle kubeRect)
            {
                this.forwardRect.Width = this.health;
                this.backRect.X = kubeRect.X - this.backRect.Width / 2 + kubeRect.Width / 2;
                this.backRect.Y = kubeRect.Y - (int)(this.backRect.Height * 1.5f);
                this.forwardRect.X = this.backRect.X + 2;
                this.forwardRect.Y = this.backRect.Y + 2;
            }
        }

        public struct Boundaries
        {
            public int topY;
            public int bottomY;
            public int leftX;

            /// <summary>
            /// Assigns fixed limits: the ship moves between y 120 and 640 and returns to x 130
            /// after attacks.
            /// </summary>
            public void set(Rectangle shipRect)
            {
                this.topY = 120;
                this.bottomY = 640;
                this.leftX = 130;
            }
        }

        public enum ShieldEnum
        {
            right,
            up,
        }

        /// <summary>
        /// Cycle: leftAttacking, fadeIntoShield, switchToRight, shielding, then fadeIntoAttack back
        /// to leftAttacking. From shielding, the gamepad path can also go through switchToUp and
        /// back through switchToRight.
        /// </summary>
        public enum DecisionState
        {
            leftAttacking,
            fadeIntoShield,
            shielding,
            switchToUp,
            switchToRight,
            fadeIntoAttack,
        }
    }
}
