/*
 * Runs the game's four planes: it loads their art, resets each one as gamepad-driven or
 * computer-driven, moves them every frame, resolves contact with blockers, fires and updates
 * bullet pools, tracks health and death explosions, and draws everything. load must run first,
 * because it creates the static shared state (bounds, lockedOn, random) and every per-plane
 * component; setMultiplayer or setSingle then chooses which planes are human, and update and draw
 * run once per frame. Player and its parts are structs stored in an array, so every change goes
 * through player[i] to reach the element itself. update returns true once every plane has finished
 * its death explosion.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Kinetic_Kube_S_Xbox
{
    /// <summary>
    /// Holds the plane array and the static state that the nested structs read directly. Planes
    /// reads and writes many Game1 fields (pads, decision state, pods, blockers, scores,
    /// vibration), so it expects those to be set up before update is called.
    /// </summary>
    public class Planes
    {
        /// <summary>
        /// Font for the name label, which draw shows only above human-controlled planes.
        /// </summary>
        public SpriteFont nameFont;

        /// <summary>
        /// One entry per plane. The index doubles as the controller slot: game1.pad[i],
        /// game1.padAlive[i] and game1.playerIndex[i] all use the same i. Elements are structs, so
        /// calls must stay in the form player[i].x; copying an element into a local would change
        /// only the copy.
        /// </summary>
        public Player[] player;
        /// <summary>
        /// Set to 4 by load. LockedOn hard-codes four slots, so changing this count also means
        /// changing LockedOn.
        /// </summary>
        public int numPlanes;

        /// <summary>
        /// Call counter for spawnRandomBulletParticles, running 0 to 5. Only the call that finds it
        /// at 5 produces a burst, so a burst happens once every six calls.
        /// </summary>
        int randomBulletParticles = 0;

        /// <summary>
        /// Static so that Player.updateBounds, an instance method of a nested struct, can read the
        /// play-area limits without a reference to a Planes object.
        /// </summary>
        public static Bounds bounds;


        public static Rectangle testRect = new Rectangle(1280, 0, 20, 20);

        /// <summary>
        /// Records which pod index each AI plane is attacking, so two living AI planes never pick
        /// the same pod. load fills every slot with 200.
        /// </summary>
        public static LockedOn lockedOn;

        /// <summary>
        /// Must run before any other method: it allocates the array and loads every texture, pool
        /// and helper each plane needs. set and setAi rely on the arrays and sizes made here.
        /// </summary>
        public void load(ContentManager content)
        {
            lockedOn = new LockedOn();
            lockedOn.load();

            nameFont = content.Load<SpriteFont>("PlayerFont");

            bounds = new Bounds();
            bounds.load(content);

            numPlanes = 4;

            // New struct elements start with null arrays and zero sizes until their
            // colour-specific load call below fills them in.
            player = new Player[numPlanes];
            for (int i = 0; i < numPlanes; i++)
            {
                player[i] = new Player();
            }

            // The colour for each index is fixed: 0 red, 1 blue, 2 green, 3 orange. This matches
            // the order of the name labels (PLAYER ONE to FOUR) and of game1.pad.
            player[0].loadRed(content);
            player[1].loadBlue(content);
            player[2].loadGreen(content);
            player[3].loadOrange(content);
        }
        /// <summary>
        /// Every plane whose controller game1 reports as connected becomes human-driven; every
        /// other plane becomes AI-driven. Each plane is fully reset either way: health, bullets,
        /// hover bar, explosion, a random Y and a fixed X spacing.
        /// </summary>
        public void setMultiplayer(Game1 game1)
        {
            for (int i = 0; i < numPlanes; i++)
            {
                if (game1.padAlive[i] == true)
                {
                    player[i].set(i);
                }
                else
                {
                    player[i].setAi(i);
                }
                // Clearing the lock table on each pass leaves every slot at 200 once the loop
                // ends, so no AI plane starts with a stale pod target.
                lockedOn.load();
            }
        }
        /// <summary>
        /// Makes every plane AI-driven, then turns plane 0 back into a human plane. The second
        /// reset is a full set call, so plane 0 gets a new random Y as well as aiControlled false.
        /// </summary>
        public void setSingle()
        {
            for (int i = 0; i < numPlanes; i++)
            {
                player[i].setAi(i);
                lockedOn.load();
            }

            player[0].set(0);

        }

        /// <summary>
        /// A plane that is exploding or gone (any state other than alive) is rebuilt in place,
        /// human or AI by controller connection. A plane that is still alive only has its health
        /// restored.
        /// </summary>
        public void respawn(Game1 game1)
        {
            for (int i = 0; i < numPlanes; i++)
            {
                if (player[i].state != PlaneState.alive)
                {
                    game1.sounds.ships.respawn.playWhenNotPlaying(game1.music);

                    if (game1.padAlive[i] == true)
                    {
                        player[i].set(i);
                    }
                    else
                    {
                        player[i].setAi(i);
                    }

                    // set or setAi has just cleared this plane's bullet pool, so the bursts land
                    // in free slots. spawnRandomBulletParticles bursts only every sixth call, so
                    // these 50 calls produce 8 or 9 bursts at the plane's centre, depending on
                    // where the shared counter stood.
                    for (int j = 0; j < 50; j++)
                    {
                        spawnRandomBulletParticles(i, game1);
                    }
                }
                else
                {
                    // A plane that survived keeps its position and bullets and only gets back to
                    // maxHealth.
                    player[i].healthBar.health = player[i].healthBar.maxHealth;
                }
            }
        }

        /// <summary>
        /// Drives one AI plane for one frame. The branch taken depends on the global decision
        /// state: chase pods, line up on the blocker, wander toward random points during a bomb, or
        /// gather at the left side. It then clamps the plane to the play area and refreshes its
        /// label and health, in the same order as the human path in update.
        /// </summary>
        public void updateAi(Game1 game1, int i)
        {

            if (game1.decisionMaker.state == DecisionMaker.State.pods)
            {
                // Scans active pods in index order and engages the first one that is alive, not
                // claimed by another living plane, and fully to the right of this plane. An
                // allowed pod that overlaps or lies left of the plane is still written into
                // lockedOn, but the scan keeps going.
                for (int j = 0; j < game1.pod.activePods; j++)
                {
                    if (game1.pod.enemy[j].state == Pod.PodState.alive)
                    {
                        if (lockedOn.allow(i, j, this) == true)
                        {
                            // Claiming the pod before acting means AI planes updated later in the
                            // same frame see it in allow and look elsewhere.
                            lockedOn.enemy[i] = j;

                            if (player[i].rect.Right < game1.pod.enemy[j].rect.X)
                            {
                                // Horizontal spacing uses the gap from the plane's left edge to
                                // the pod's left edge. Under 280 px the plane backs off 2 px; over
                                // 800 px it closes at full speed; in between it holds X. Example:
                                // plane X 300, pod X 500 gives a gap of 200, so X becomes 298.
                                if (game1.pod.enemy[j].rect.X - player[i].rect.X < 280)
                                {
                                    player[i].rect.X -= 2;
                                }
                                else if (game1.pod.enemy[j].rect.X - player[i].rect.X > 800)
                                {
                                    player[i].rect.X += player[i].speed;
                                }


                                // Vertical tracking moves at half speed (10 / 2 = 5 px) toward the
                                // pod's centre line, and only when that line is above the plane's
                                // top or below its bottom. All three branches fire. spawnOne
                                // throttles AI planes to one shot every 16 calls, so calling it
                                // every frame does not flood the pool.
                                if (game1.pod.enemy[j].rect.Center.Y > player[i].rect.Bottom)
                                {
                                    player[i].rect.Y += player[i].speed / 2;

                                    player[i].bullet.spawnOne(game1, i, player[i].rect);
                                }
                                else if (game1.pod.enemy[j].rect.Center.Y < player[i].rect.Top)
                                {
                                    player[i].rect.Y -= player[i].speed / 2;

                                    player[i].bullet.spawnOne(game1, i, player[i].rect);
                                }
                                else
                                {
                                    player[i].bullet.spawnOne(game1, i, player[i].rect);
                                }

                                // Stops at the first pod engaged, so each AI plane acts on only
                                // one pod per frame.
                                break;
                            }
                        }
                        else if (j == game1.pod.activePods - 1)
                        {
                            player[i].rect.X -= player[i].speed;
                        }
                    }
                }
            }
            else if (game1.decisionMaker.state == DecisionMaker.State.block)
            {
                // Before reaching a point 100 px short of the top blocker's left edge, the plane
                // flies right at full speed while firing. After that it creeps right 2 px a frame
                // and moves its Y toward 5 px below the top blocker's bottom.
                if (player[i].rect.Right < (game1.blockers.top.rect.X - 100))
                {
                    player[i].rect.X += player[i].speed;
                    player[i].bullet.spawnOne(game1, i, player[i].rect);
                }
                else
                {
                    player[i].rect.X += 2;

                    // Moves up to 5 px toward the target Y, one pixel per step, and stops early on
                    // an exact match. Example: Y 300 with a target of 205 becomes 295 this frame.
                    for (int j = 0; j < 5; j++)
                    {
                        if (player[i].rect.Y > game1.blockers.top.rect.Bottom + 5)
                        {
                            player[i].rect.Y -= 1;
                        }
                        else if (player[i].rect.Y < game1.blockers.top.rect.Bottom + 5)
                        {
                            player[i].rect.Y += 1;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            else if (game1.decisionMaker.state == DecisionMaker.State.bomb)
            {
                // Steps X up to 4 px toward destination.goTo, one pixel at a time. On reaching it
                // exactly, a new random destination is chosen. The Y loop below then continues
                // toward that new point within the same frame.
                for (int bounce = 0; bounce < 4; bounce++)
                {
                    if (player[i].rect.X < player[i].destination.goTo.X)
                    {
                        player[i].rect.X += 1;
                    }
                    else if (player[i].rect.X > player[i].destination.goTo.X)
                    {
                        player[i].rect.X -= 1;
                    }
                    else
                    {
                        player[i].destination.chooseLeftPosition(player[i].rect.Width, player[i].rect.Height);
                        break;
                    }
                }
                // Y moves at most 2 px per frame, so the path toward the destination slants more
                // horizontally than vertically.
                for (int bounce = 0; bounce < 2; bounce++)
                {
                    if (player[i].rect.Y < player[i].destination.goTo.Y)
                    {
                        player[i].rect.Y += 1;
                    }
                    else if (player[i].rect.Y > player[i].destination.goTo.Y)
                    {
                        player[i].rect.Y -= 1;
                    }
                    else
                    {
                        player[i].destination.chooseLeftPosition(player[i].rect.Width, player[i].rect.Height);
                        break;
                    }
                }
                // In bomb mode AI planes fire only while the bomb is in its action state. Until
                // then they only reposition.
                if (game1.bigBomb.state == BigBomb.State.action)
                {
                    player[i].bullet.spawnOne(game1, i, player[i].rect);
                }
            }
            else if (game1.decisionMaker.state == DecisionMaker.State.healthGrab)
            {
                // Each AI plane slides left at full speed until its X is at or below 130 + 25 ×
                // index: plane 0 stops at 130 and plane 3 at 205, so they line up without
                // overlapping horizontally.
                if (player[i].rect.X > 130 + (i * 25))
                {
                    player[i].rect.X -= player[i].speed;
                }
                // Vertical drift is 2 × (index − 2) per frame: plane 0 rises 4 px, plane 1 rises 2
                // px, plane 2 stays put and plane 3 sinks 2 px. updateBounds then holds each plane
                // at the top or bottom limit, which spreads them apart.
                player[i].rect.Y += 2 * (i - 2);
            }
            // Clamping comes after every branch has moved the plane, so no AI behaviour can leave
            // the play area. The label and health bar are positioned from the clamped rect.
            player[i].updateBounds();
            player[i].name.updatePosition(player[i].rect);
            updateHealth(game1, i);
        }
        /// <summary>
        /// Called right after a horizontal-only move, so an overlap that oldRect did not have must
        /// come from sideways motion. The plane is pushed back out on the side it came from. The
        /// top blocker is tested first; the bottom one only matters when the top one is not
        /// touched.
        /// </summary>
        public void checkBlockX(Game1 game1, int i)
        {
            if (game1.decisionMaker.state == DecisionMaker.State.block)
            {
                if (player[i].rect.Intersects(game1.blockers.top.rect) == true)
                {
                    if (player[i].oldRect.Intersects(game1.blockers.top.rect) == false)
                    {
                        // oldRect.X greater than the new X means the plane was moving left, so it
                        // approached the blocker's right side and is placed 1 px past it.
                        // Otherwise it is placed 1 px left of the blocker's left edge.
                        if (player[i].oldRect.X > player[i].rect.X)
                        {
                            player[i].rect.X = game1.blockers.top.rect.Right + 1;
                        }
                        else
                        {
                            player[i].rect.X = game1.blockers.top.rect.X - player[i].rect.Width - 1;
                        }
                    }
                    // Damage, rumble and the throttled burst apply on every frame with any
                    // overlap, including overlap carried over from earlier frames, not only on
                    // first contact.
                    player[i].healthBar.health -= 1;
                    game1.setBigVibration(game1.playerIndex[i], 1f);

                    spawnRandomBulletParticles(i, game1);
                }
                else if (player[i].rect.Intersects(game1.blockers.bottom.rect) == true)
                {
                    if (player[i].oldRect.Intersects(game1.blockers.bottom.rect) == false)
                    {
                        if (player[i].oldRect.X > player[i].rect.X)
                        {
                            player[i].rect.X = game1.blockers.bottom.rect.Right + 1;
                        }
                        else
                        {
                            player[i].rect.X = game1.blockers.bottom.rect.X - player[i].rect.Width - 1;
                        }
                    }
                    player[i].healthBar.health -= 1;
                    game1.setBigVibration(game1.playerIndex[i], 1f);

                    spawnRandomBulletParticles(i, game1);
                }
            }
        }
        /// <summary>
        /// Vertical counterpart of checkBlockX, called after the Y-only move. A fresh overlap with
        /// the top blocker snaps the plane just below it; a fresh overlap with the bottom blocker
        /// snaps it just above. Unlike the X check, damage here is applied only on the frame the
        /// overlap begins.
        /// </summary>
        public void checkBlockY(Game1 game1, int i)
        {
            if (game1.decisionMaker.state == DecisionMaker.State.block)
            {
                if (player[i].rect.Intersects(game1.blockers.top.rect) == true)
                {
                    if (player[i].oldRect.Intersects(game1.blockers.top.rect) == false)
                    {
                        player[i].rect.Y = game1.blockers.top.rect.Bottom + 1;

                        player[i].healthBar.health -= 1;
                        game1.setBigVibration(game1.playerIndex[i], 1f);

                        spawnRandomBulletParticles(i, game1);
                    }
                }
                else if (player[i].rect.Intersects(game1.blockers.bottom.rect) == true)
                {
                    if (player[i].oldRect.Intersects(game1.blockers.bottom.rect) == false)
                    {
                        // Example: a bottom blocker whose top edge is at 500, with a plane 40 px
                        // tall, gives Y = 459 and a plane bottom of 499, one pixel clear.
                        player[i].rect.Y = game1.blockers.bottom.rect.Top - 1 - player[i].rect.Height;

                        player[i].healthBar.health -= 1;
                        game1.setBigVibration(game1.playerIndex[i], 1f);

                        spawnRandomBulletParticles(i, game1);
                    }
                }
            }
        }

        /// <summary>
        /// Advances every plane one frame. Alive planes move (from the stick or from AI), exploding
        /// planes run their explosion, and every plane, whatever its state, updates its special,
        /// bullets and hover bar. The return value is true only when every plane has reached none.
        /// </summary>
        public bool update(Game1 game1)
        {
            for (int i = 0; i < numPlanes; i++)
            {
                switch (player[i].state)
                {
                    case (PlaneState.alive):
                        if (player[i].aiControlled == false)
                        {
                            // Special spawns are driven only for human planes. special.update
                            // below still runs for all planes.
                            player[i].special.updateSpawns(game1, i);

                                // X and Y are applied as separate steps, each with its own oldRect
                                // snapshot, so checkBlockX and checkBlockY can each tell which
                                // axis caused a new overlap.
                                player[i].oldRect = player[i].rect;
                                // The stick value scales speed and is cast to int, which truncates
                                // toward zero. Example: speed 10 with stick X 0.55 gives 5 px; any
                                // deflection under 0.1 gives no movement.
                                player[i].rect.X += (int)(player[i].speed * game1.pad[i].ThumbSticks.Left.X);
                                checkBlockX(game1, i);

                                player[i].oldRect = player[i].rect;
                                // Stick Y is negated because pushing up reports positive Y while
                                // screen Y grows downward.
                                player[i].rect.Y += (int)(player[i].speed * (-1 * game1.pad[i].ThumbSticks.Left.Y));
                                checkBlockY(game1, i);

                                // Clamping runs after blocker resolution, so the final position
                                // always lies inside bounds.
                                player[i].updateBounds();
                                player[i].name.updatePosition(player[i].rect);

                                player[i].bullet.spawnOne(game1, i, player[i].rect);
                            updateHealth(game1, i);

                        }
                        else
                        {
                            updateAi(game1, i);
                        }
                        break;

                    case (PlaneState.particles):
                        // FireParticles.update returns false once no explosion particle is alive.
                        // At that point the plane leaves the particles state and is no longer
                        // drawn.
                        if (player[i].particles.update(11) == false)
                        {
                            player[i].state = PlaneState.none;
                        }
                        break;

                    case (PlaneState.none):
                        break;
                }

                // These run in every state, so bullets already in flight, bursts and special
                // effects keep going after their plane has been destroyed.
                player[i].special.update(game1);

                player[i].bullet.update(game1, i);

                player[i].hover.update(player[i].rect, player[i].state);

            }
            // Returns false at the first plane not in none, and true only when the last index is
            // reached with every plane in none. With a count of zero the loop never runs and the
            // final return gives false.
            for (int i = 0; i < numPlanes; i++)
            {
                if (player[i].state != PlaneState.none)
                {
                    return false;
                }
                if (i == numPlanes - 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Static so the nested structs (Player, RandomPosition, Particle, FireParticles) all share
        /// one generator.
        /// </summary>
        private static Random random = new Random();

        /// <summary>
        /// Decorative spark effect. On every sixth call it takes the first free bullet slot of the
        /// given plane, moves it to the plane's centre and explodes it straight into a particle
        /// burst, without any flight. If every slot is busy, the counter still resets and nothing
        /// appears.
        /// </summary>
        public void spawnRandomBulletParticles(int playerInt, Game1 game1)
        {
            if (randomBulletParticles < 5)
            {
                randomBulletParticles++;
            }
            else
            {
                randomBulletParticles = 0;
                for (int i = 0; i < player[playerInt].bullet.numberOf; i++)
                {
                    if (player[playerInt].bullet.alive[i] == false)
                    {
                        player[playerInt].bullet.alive[i] = true;

                        // The rect must be placed before explode, because spawnBullet takes its
                        // start point from rect[i].
                        player[playerInt].bullet.rect[i].X = player[playerInt].rect.Center.X;
                        player[playerInt].bullet.rect[i].Y = player[playerInt].rect.Center.Y;

                        player[playerInt].bullet.state[i] = BulletState.moving;

                        player[playerInt].bullet.explode(i);

                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Keeps a plane's health, pain flash, death and bar position in step. It must run after
        /// any change to health during the frame, since it detects damage by comparing against
        /// oldHealth.
        /// </summary>
        public void updateHealth(Game1 game1, int playerInt)
        {
            if (game1.decisionMaker.state != DecisionMaker.State.block)
            {
                // While the orange special is active and the game is not in block mode, health is
                // pinned at max and oldHealth is synced with it, so any damage taken this frame is
                // undone and no pain flash starts.
                if (player[playerInt].special.orange.state == SurvivalSpecial.State.active)
                {
                    player[playerInt].healthBar.health = player[playerInt].healthBar.maxHealth;
                    player[playerInt].oldHealth = player[playerInt].healthBar.health;
                }
            }


            // Any difference from the last recorded value, whether a loss or a gain, starts the
            // hurt frame. Recording the new value first ensures the flash starts only once per
            // change.
            if (player[playerInt].oldHealth != player[playerInt].healthBar.health)
            {
                player[playerInt].oldHealth = player[playerInt].healthBar.health;
                player[playerInt].setPain();
            }


            // The pain countdown, the death check and the upper clamp apply only to alive planes.
            // Exploding or gone planes skip them, but their bar is still positioned below.
            if (player[playerInt].state == PlaneState.alive)
            {
                player[playerInt].updatePain();

                if (player[playerInt].healthBar.health <= 0)
                {
                    // Death runs in this order: sound, strong rumble, health clamped to 0 so the
                    // bar fill has zero width, explosion spawned from the current rect, then the
                    // state change. The rect is moved only after the spawn so the explosion
                    // appears where the plane was.
                    game1.sounds.kinetic.exploding.play(game1.music);

                    game1.setBigVibration(game1.playerIndex[playerInt], 1.5f);

                    player[playerInt].healthBar.health = 0;

                    player[playerInt].particles.spawn(player[playerInt].rect);

                    player[playerInt].state = PlaneState.particles;
                    // Parking the rect one width left of x = 0 puts the plane just off the left
                    // edge of the screen while it explodes.
                    player[playerInt].rect.X = -player[playerInt].rect.Width;
                }
                else if (player[playerInt].healthBar.health > player[playerInt].healthBar.maxHealth)
                {
                    player[playerInt].healthBar.health = player[playerInt].healthBar.maxHealth;
                }
            }


            // Runs for every plane on every call. The bar's fill width is taken from health here.
            player[playerInt].healthBar.updateHealthPosition(player[playerInt].rect);
        }
        /// <summary>
        /// Draws each plane according to its state. Alive planes show their sprite, hover bar, name
        /// label (humans only), bullets and health bar. Exploding planes show their explosion
        /// particles and bullets. Gone planes show nothing but their special, which is drawn for
        /// all states.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < numPlanes; i++)
            {

                switch (player[i].state)
                {
                    case (PlaneState.alive):
                        spriteBatch.Draw(player[i].texture, player[i].rect, player[i].sourceRect, Color.White);

                        player[i].hover.draw(spriteBatch);
                        if (player[i].aiControlled == false)
                        {
                            spriteBatch.DrawString(nameFont, player[i].name.text, player[i].name.position, player[i].name.color);
                        }

                        player[i].bullet.draw(spriteBatch);

                        // The back bar is 112 × 20 drawn in black and the fill is 108 × 16, offset
                        // 2 px, giving a 2 px black frame. The fill width equals health, so full
                        // health (108) fills it exactly.
                        spriteBatch.Draw(player[i].healthBar.whiteTexture, player[i].healthBar.backRect, Color.Black);
                        spriteBatch.Draw(player[i].healthBar.whiteTexture, player[i].healthBar.forwardRect, player[i].color);
                        break;

                    case (PlaneState.particles):
                        for (int j = 0; j < player[i].particles.numberOf; j++)
                        {
                            if (player[i].particles.alive[j] == true)
                            {
                                // Each particle's colour is scaled by alpha / 255 to fade it, and
                                // it is rotated about the texture's centre at full scale.
                                spriteBatch.Draw(player[i].particles.texture, player[i].particles.position[j], null, (player[i].particles.color[j] * (player[i].particles.alpha[j] / 255f)), player[i].particles.rotation[j],
                                    player[i].particles.center, 1f, SpriteEffects.None, 0);
                            }
                        }
                        player[i].bullet.draw(spriteBatch);
                        break;

                    case (PlaneState.none):
                        break;
                }
                player[i].special.draw(spriteBatch);
            }
        }
        #region Structs
        /// <summary>
        /// All state for one plane: its sprite, movement, health, bullet pool, explosion, hover
        /// bar, label and special. As a struct held in the array, its methods change the array
        /// element only when called as player[i].method().
        /// </summary>
        public struct Player
        {
            public SurvivalSpecial special;


            /// <summary>
            /// Random target point for AI movement in bomb mode. It is re-chosen on every reset and
            /// whenever the plane reaches it on one axis.
            /// </summary>
            public RandomPosition destination;

            /// <summary>
            /// The rect as it was before the most recent single-axis move. The blocker checks use
            /// it to tell a fresh overlap from one that already existed.
            /// </summary>
            public Rectangle oldRect;

            public bool aiControlled;

            public FireParticles particles;

            public Color color;

            /// <summary>
            /// Scales both the on-screen size of the plane and the muzzle offset used by
            /// Bullets.spawnOne.
            /// </summary>
            public float scale;
            public int speed;

            public PlaneState state;

            public HealthBar healthBar;

            public Hover hover;

            public Name name;

            public Bullets bullet;

            public Texture2D texture;

            public Rectangle rect;
            /// <summary>
            /// Selects one of three side-by-side frames in the plane texture by its X offset.
            /// sourceNormal and sourceHurt are the X offsets that setPain and updatePain switch
            /// between.
            /// </summary>
            public Rectangle sourceRect;
            public int sourceNormal;
            public int sourceAction;
            public int sourceHurt;
            /// <summary>
            /// Health value seen at the last updateHealth call, used to detect any change and start
            /// the pain flash.
            /// </summary>
            public int oldHealth;

            /// <summary>
            /// Frames left in the hurt flash. painCap is the length each flash restarts from.
            /// </summary>
            public int painInt;
            public int painCap;
            /// <summary>
            /// Shows the hurt frame for 16 updatePain calls. A new hit during a flash restarts the
            /// count from 16 rather than adding to it.
            /// </summary>
            public void setPain()
            {
                painCap = 16;
                painInt = painCap;

                sourceRect.X = sourceHurt;
            }
            /// <summary>
            /// Counts the flash down and restores the normal frame on the call that reaches 0. At 0
            /// it does nothing, so the normal frame is not reassigned every frame.
            /// </summary>
            public void updatePain()
            {
                if (painInt > 0)
                {
                    painInt--;
                    if (painInt <= 0)
                    {
                        sourceRect.X = sourceNormal;
                    }
                }
            }

            /// <summary>
            /// Builds every component of the red plane. The four colour loaders differ only in
            /// colour and asset names; position and health are left for set or setAi.
            /// </summary>
            public void loadRed(ContentManager content)
            {
                special = new SurvivalSpecial();
                special.load(content);

                particles = new FireParticles();
                particles.load(content);

                color = Color.Red;

                healthBar = new HealthBar();
                healthBar.load(content);

                hover = new Hover();
                hover.loadRed(content);

                scale = 0.4f;

                speed = 10;

                texture = content.Load<Texture2D>("Planes\\redPlane");

                // The on-screen size is one third of the texture width (one frame) by the full
                // height, times 0.4, with integer division first and then truncation. Example: a
                // 300 px frame gives a width of 120.
                rect = new Rectangle(0, 0, (int)(scale * (texture.Width / 3)), (int)(scale * texture.Height));

                sourceRect = new Rectangle(0, 0, texture.Width / 3, texture.Height);

                sourceNormal = 0;
                sourceAction = 344;
                sourceHurt = 688;

                name = new Name();
                name.loadRed(content);

                bullet = new Bullets();
                bullet.loadRed(content);
            }
            /// <summary>
            /// Same as loadRed, using the blue plane, hover, name and bullet assets.
            /// </summary>
            public void loadBlue(ContentManager content)
            {
                special = new SurvivalSpecial();
                special.load(content);

                particles = new FireParticles();
                particles.load(content);

                color = Color.Blue;

                healthBar = new HealthBar();
                healthBar.load(content);

                hover = new Hover();
                hover.loadBlue(content);

                scale = 0.4f;

                speed = 10;

                texture = content.Load<Texture2D>("Planes\\bluePlane");

                rect = new Rectangle(0, 0, (int)(scale * (texture.Width / 3)), (int)(scale * texture.Height));

                sourceRect = new Rectangle(0, 0, texture.Width / 3, texture.Height);

                sourceNormal = 0;
                sourceAction = 344;
                sourceHurt = 688;

                name = new Name();
                name.loadBlue(content);

                bullet = new Bullets();
                bullet.loadBlue(content);
            }
            /// <summary>
            /// Same as loadRed, using the green assets. The plane tint is LightGreen while its
            /// hover bar and bullet bursts use Green.
            /// </summary>
            public void loadGreen(ContentManager content)
            {
                special = new SurvivalSpecial();
                special.load(content);

                particles = new FireParticles();
                particles.load(content);

                color = Color.LightGreen;

                healthBar = new HealthBar();
                healthBar.load(content);

                hover = new Hover();
                hover.loadGreen(content);

                scale = 0.4f;

                speed = 10;

                texture = content.Load<Texture2D>("Planes\\greenPlane");

                rect = new Rectangle(0, 0, (int)(scale * (texture.Width / 3)), (int)(scale * texture.Height));

                sourceRect = new Rectangle(0, 0, texture.Width / 3, texture.Height);

                sourceNormal = 0;
                sourceAction = 344;
                sourceHurt = 688;

                name = new Name();
                name.loadGreen(content);

                bullet = new Bullets();
                bullet.loadGreen(content);
            }
            /// <summary>
            /// Same as loadRed, using the orange assets.
            /// </summary>
            public void loadOrange(ContentManager content)
            {
                special = new SurvivalSpecial();
                special.load(content);

                particles = new FireParticles();
                particles.load(content);

                color = Color.Orange;

                healthBar = new HealthBar();
                healthBar.load(content);

                hover = new Hover();
                hover.loadOrange(content);

                scale = 0.4f;

                speed = 10;

                texture = content.Load<Texture2D>("Planes\\orangePlane");

                rect = new Rectangle(0, 0, (int)(scale * (texture.Width / 3)), (int)(scale * texture.Height));

                sourceRect = new Rectangle(0, 0, texture.Width / 3, texture.Height);

                sourceNormal = 0;
                sourceAction = 344;
                sourceHurt = 688;

                name = new Name();
                name.loadOrange(content);

                bullet = new Bullets();
                bullet.loadOrange(content);
            }

            /// <summary>
            /// Resets a plane as human-controlled: special, explosion, health, hover and bullets
            /// are cleared and the plane is placed. X is 200 × (index + 1), giving 200, 400, 600
            /// and 800. Y is random and then clamped by updateBounds.
            /// </summary>
            public void set(int playerInt)
            {
                special.set();

                // Needs rect width and height from the colour loader. The destination matters only
                // for AI behaviour, but it is chosen here as well.
                destination.chooseLeftPosition(rect.Width, rect.Height);

                aiControlled = false;

                particles.set();

                healthBar.set();

                hover.set(rect);

                bullet.set();

                state = PlaneState.alive;

                rect.X = 200 * (playerInt + 1);
                // Random.Next excludes its upper bound, so Y is 0 to 719. updateBounds then pulls
                // it into 80 to (640 − height).
                rect.Y = random.Next(0, 720);

                updateBounds();
                name.updatePosition(rect);

                // Matching oldHealth to the fresh max health keeps updateHealth from starting a
                // pain flash on the first frame after a reset.
                oldHealth = healthBar.maxHealth;
            }

            /// <summary>
            /// Identical to set except that aiControlled is true, so update routes this plane
            /// through updateAi.
            /// </summary>
            public void setAi(int playerInt)
            {
                special.set();

                destination.chooseLeftPosition(rect.Width, rect.Height);

                aiControlled = true;

                particles.set();

                healthBar.set();

                hover.set(rect);

                bullet.set();

                state = PlaneState.alive;

                rect.X = 200 * (playerInt + 1);
                rect.Y = random.Next(0, 720);

                updateBounds();
                name.updatePosition(rect);

                oldHealth = healthBar.maxHealth;
            }


            /// <summary>
            /// Clamps the rect inside Planes.bounds, one axis at a time. Left and top are checked
            /// before right and bottom, so they win if the plane is larger than the area. Example:
            /// Y 700 with height 50 gives a bottom of 750, beyond 640, so Y becomes 590.
            /// </summary>
            public void updateBounds()
            {
                if (rect.X < Planes.bounds.left)
                {
                    rect.X = Planes.bounds.left;
                }
                else if (rect.Right > Planes.bounds.right)
                {
                    rect.X = Planes.bounds.right - rect.Width;
                }

                if (rect.Top < Planes.bounds.top)
                {
                    rect.Y = Planes.bounds.top;
                }
                else if (rect.Bottom > Planes.bounds.bottom)
                {
                    rect.Y = Planes.bounds.bottom - rect.Height;
                }
            }
        }
        /// <summary>
        /// Play-area limits in pixels, shared by every plane through Planes.bounds. load sets fixed
        /// values and does not read from content.
        /// </summary>
        public struct Bounds
        {
            public int top;
            public int bottom;
            public int left;
            public int right;

            public void load(ContentManager content)
            {
                top = 80;
                bottom = 640;
                left = 130;
                right = 1150;
            }
        }
        /// <summary>
        /// The text, colour and screen position of the label drawn above a human plane.
        /// </summary>
        public struct Name
        {
            public string text;
            public Vector2 positionOffSet;

            public Vector2 position;
            public Color color;

            public void loadRed(ContentManager content)
            {
                text = "PLAYER ONE";
                positionOffSet = new Vector2(-7f, -70f);
                position = Vector2.Zero;
                color = Color.Red;
            }
            public void loadBlue(ContentManager content)
            {
                text = "PLAYER TWO";
                positionOffSet = new Vector2(-7f, -70f);
                position = Vector2.Zero;
                color = Color.Blue;
            }
            public void loadGreen(ContentManager content)
            {
                text = "PLAYER THREE";
                positionOffSet = new Vector2(-10f, -70f);
                position = Vector2.Zero;
                color = Color.LightGreen;
            }
            public void loadOrange(ContentManager content)
            {
                text = "PLAYER FOUR";
                positionOffSet = new Vector2(-8f, -70f);
                position = Vector2.Zero;
                color = Color.Orange;
            }

            /// <summary>
            /// The label's top-left is the plane's top-left plus the offset. Example: red plane at
            /// (400, 300) with offset (−7, −70) puts the label at (393, 230).
            /// </summary>
            public void updatePosition(Rectangle rect)
            {
                position.X = rect.X + positionOffSet.X;
                position.Y = rect.Y + positionOffSet.Y;
            }
        }
        /// <summary>
        /// Picks a random point for AI movement in bomb mode.
        /// </summary>
        public struct RandomPosition
        {
            public Vector2 goTo;

            public void chooseLeftPosition(int width, int height)
            {
                // Random.Next excludes its upper bound, so X is 130 to 449 and Y is 80 to (639 −
                // height). Example: height 60 gives Y from 80 to 579, which keeps the whole plane
                // above the 640 bottom limit.
                goTo.X = random.Next(130, 450);
                goTo.Y = random.Next(80, 640 - height);
            }
        }
        /// <summary>
        /// A burst of 15 dots shown when a bullet hits something or is exploded. Each dot moves in
        /// a fixed direction and fades out.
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
            /// Allocates the 15 dots and their arrays. Directions stay zero until setBullet runs,
            /// so it must be called (through Bullets.set) before the first burst.
            /// </summary>
            public void loadBullet(ContentManager content)
            {
                numberof = 15;
                texture = content.Load<Texture2D>("whiteCircle");
                alive = new bool[numberof];
                direction = new Vector2[numberof];
                size = new float[numberof];
                life = new int[numberof];
                minLife = new int[numberof];
                maxlife = new int[numberof];
                speed = 5;
                fader = new int[numberof];
                position = new Vector2[numberof];
                alpha = new float[numberof];

                for (int i = 0; i < numberof; i++)
                {
                    alive[i] = false;

                    direction[i] = Vector2.Zero;
                    size[i] = 1;
                    life[i] = 0;
                    minLife[i] = 20;
                    maxlife[i] = 30;
                    fader[i] = 9;
                    position[i] = Vector2.Zero;
                    alpha[i] = 255;
                }
            }
            /// <summary>
            /// Gives each dot a random direction. X is −5 to −1, so dots always move left; Y is −5
            /// to 4. These directions last until the next setBullet, so every burst from this slot
            /// repeats the same spread until the next reset.
            /// </summary>
            public void setBullet()
            {
                for (int i = 0; i < numberof; i++)
                {
                    alive[i] = false;
                    direction[i].X = random.Next(-speed, 0);
                    direction[i].Y = random.Next(-speed, speed);
                }
            }
            /// <summary>
            /// Revives all 15 dots at full opacity, stacked at the left edge of the given rect at
            /// its vertical middle.
            /// </summary>
            public void spawnBullet(Rectangle bulletRect)
            {
                for (int i = 0; i < numberof; i++)
                {
                    alive[i] = true;

                    alpha[i] = 255;

                    position[i].X = bulletRect.X;
                    position[i].Y = bulletRect.Y + (bulletRect.Height / 2);
                }
            }

            /// <summary>
            /// Moves live dots and lowers each one's alpha by fader (9) per frame. It returns true
            /// when no dot is left alive, the opposite of FireParticles.update. Example: from 255,
            /// 28 frames bring alpha to 3, and frame 29 reaches 0 and kills the dot.
            /// </summary>
            public bool update()
            {
                moveOn = true;
                for (int i = 0; i < numberof; i++)
                {
                    if (alive[i] == true)
                    {
                        position[i] += direction[i];

                        // Alpha drops in whole steps from 255, so it hits exactly 0, and the break
                        // stops further decrements once the dot dies.
                        for (int j = 0; j < fader[i]; j++)
                        {
                            if (alpha[i] > 0)
                            {
                                alpha[i]--;
                                if (alpha[i] == 0)
                                {
                                    alive[i] = false;
                                    break;
                                }
                            }
                        }
                    }
                    if (alive[i] == true)
                    {
                        moveOn = false;
                    }
                }
                if (moveOn == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// One plane's pool of 30 bullets. A slot is free when its alive flag is false. A live slot
        /// is either flying (moving) or showing its impact burst (particles). New state entries
        /// default to waiting, which does nothing.
        /// </summary>
        public struct Bullets
        {
            public Color partColor;

            /// <summary>
            /// Auto-fire throttle: while the timer is below spawnCap it counts up; at spawnCap it
            /// resets and a shot fires. With spawnCap 15, a held trigger or an AI plane fires once
            /// every 16 calls.
            /// </summary>
            public int spawnTimer;
            public int spawnCap;

            public int numberOf;

            public Texture2D texture;

            public Rectangle[] rect;
            public Rectangle sourceRect;

            public bool[] alive;

            public int speed;

            public int damage;

            public BulletState[] state;

            public Particle[] particle;

            /// <summary>
            /// Sets up the red pool: throttle, damage 15, speed 15, texture and 30 slots, each with
            /// its own 15-dot burst.
            /// </summary>
            public void loadRed(ContentManager content)
            {
                partColor = Color.Red;

                spawnCap = 15;
                spawnTimer = 0;

                damage = 15;

                texture = content.Load<Texture2D>("Bullets\\redSaber");

                numberOf = 30;

                rect = new Rectangle[numberOf];
                alive = new bool[numberOf];
                state = new BulletState[numberOf];
                particle = new Particle[numberOf];

                speed = 15;

                // Only the top half of the bullet texture is drawn. The hit rect is 0.8 of the
                // full texture width and full texture height.
                sourceRect = new Rectangle(0, 0, texture.Width, texture.Height / 2);

                for (int i = 0; i < numberOf; i++)
                {
                    particle[i] = new Particle();
                    particle[i].loadBullet(content);

                    rect[i] = new Rectangle(0, 0, (int)(.8f * texture.Width), (int)(.8f * texture.Height));
                    alive[i] = false;
                }
            }
            /// <summary>
            /// Same as loadRed with the blue bullet texture and blue burst colour.
            /// </summary>
            public void loadBlue(ContentManager content)
            {
                partColor = Color.Blue;

                spawnCap = 15;
                spawnTimer = 0;

                damage = 15;

                texture = content.Load<Texture2D>("Bullets\\blueSaber");

                numberOf = 30;

                rect = new Rectangle[numberOf];
                alive = new bool[numberOf];
                state = new BulletState[numberOf];
                particle = new Particle[numberOf];

                speed = 15;

                sourceRect = new Rectangle(0, 0, texture.Width, texture.Height / 2);

                for (int i = 0; i < numberOf; i++)
                {
                    particle[i] = new Particle();
                    particle[i].loadBullet(content);

                    rect[i] = new Rectangle(0, 0, (int)(.8f * texture.Width), (int)(.8f * texture.Height));
                    alive[i] = false;
                }
            }
            /// <summary>
            /// Same as loadRed with the green bullet texture and green burst colour.
            /// </summary>
            public void loadGreen(ContentManager content)
            {
                partColor = Color.Green;

                spawnCap = 15;
                spawnTimer = 0;

                damage = 15;

                texture = content.Load<Texture2D>("Bullets\\greenSaber");

                numberOf = 30;

                rect = new Rectangle[numberOf];
                alive = new bool[numberOf];
                state = new BulletState[numberOf];
                particle = new Particle[numberOf];

                speed = 15;

                sourceRect = new Rectangle(0, 0, texture.Width, texture.Height / 2);

                for (int i = 0; i < numberOf; i++)
                {
                    particle[i] = new Particle();
                    particle[i].loadBullet(content);

                    rect[i] = new Rectangle(0, 0, (int)(.8f * texture.Width), (int)(.8f * texture.Height));
                    alive[i] = false;
                }
            }
            /// <summary>
            /// Same as loadRed with the orange bullet texture and orange burst colour.
            /// </summary>
            public void loadOrange(ContentManager content)
            {
                partColor = Color.Orange;

                spawnCap = 15;
                spawnTimer = 0;

                damage = 15;

                texture = content.Load<Texture2D>("Bullets\\orangeSaber");

                numberOf = 30;

                rect = new Rectangle[numberOf];
                alive = new bool[numberOf];
                state = new BulletState[numberOf];
                particle = new Particle[numberOf];

                speed = 15;

                sourceRect = new Rectangle(0, 0, texture.Width, texture.Height / 2);

                for (int i = 0; i < numberOf; i++)
                {
                    particle[i] = new Particle();
                    particle[i].loadBullet(content);

                    rect[i] = new Rectangle(0, 0, (int)(.8f * texture.Width), (int)(.8f * texture.Height));
                    alive[i] = false;
                }
            }

            /// <summary>
            /// Empties the pool and re-randomises every burst direction. Setting the timer to
            /// spawnCap means the first throttled call fires at once instead of waiting 16 calls.
            /// </summary>
            public void set()
            {
                spawnTimer = spawnCap;

                for (int i = 0; i < numberOf; i++)
                {
                    particle[i].setBullet();

                    alive[i] = false;
                }
            }

            /// <summary>
            /// Fires a vertical stack of up to numberToSpawn bullets, placed from game1.ships.rect
            /// rather than from a plane and steered by controller 0. Bullet 0 sits at offset (101,
            /// 31). Bullets 1 to 3 sit one, two and three times (height + 5) lower; any later index
            /// gets no extra offset.
            /// </summary>
            public void spawnXAmount(Game1 game1, int numberToSpawn, bool aiControlled)
            {
                if (aiControlled == false)
                {
                    // A fresh trigger press means the trigger is pressed now and was fully
                    // released last frame. That fires immediately, with no throttle.
                    if (game1.pad[0].Triggers.Right > 0f && game1.oldPad[0].Triggers.Right == 0f)
                    {
                        // Each pass takes the first free slot. If the pool runs out, the remaining
                        // passes find nothing and fire nothing.
                        for (int i = 0; i < numberToSpawn; i++)
                        {
                            for (int j = 0; j < numberOf; j++)
                            {
                                if (alive[j] == false)
                                {
                                    game1.sounds.ships.shoot.playSoundEffectLow(game1.music);

                                    alive[j] = true;

                                    rect[j].X = game1.ships.rect.X + 101;
                                    rect[j].Y = game1.ships.rect.Y + 31;

                                    state[j] = BulletState.moving;

                                    if (i == 1)
                                    {
                                        rect[j].Y += rect[j].Height + 5;
                                    }
                                    else if (i == 2)
                                    {
                                        rect[j].Y += 2 * (rect[j].Height + 5);
                                    }
                                    else if (i == 3)
                                    {
                                        rect[j].Y += 3 * (rect[j].Height + 5);
                                    }

                                    break;
                                }
                            }
                        }
                    }
                    else if (game1.pad[0].Triggers.Right > 0f)
                    {
                        if (spawnTimer < spawnCap)
                        {
                            spawnTimer += 1;
                        }
                        else
                        {
                            spawnTimer = 0;
                            for (int i = 0; i < numberToSpawn; i++)
                            {
                                for (int j = 0; j < numberOf; j++)
                                {
                                    if (alive[j] == false)
                                    {
                                        game1.sounds.ships.shoot.playSoundEffectLow(game1.music);

                                        alive[j] = true;

                                        rect[j].X = game1.ships.rect.X + 101;
                                        rect[j].Y = game1.ships.rect.Y + 31;

                                        state[j] = BulletState.moving;

                                        if (i == 1)
                                        {
                                            rect[j].Y += rect[j].Height + 5;
                                        }
                                        else if (i == 2)
                                        {
                                            rect[j].Y += 2 * (rect[j].Height + 5);
                                        }
                                        else if (i == 3)
                                        {
                                            rect[j].Y += 3 * (rect[j].Height + 5);
                                        }

                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (spawnTimer < spawnCap)
                    {
                        spawnTimer += 1;
                    }
                    else
                    {
                        spawnTimer = 0;
                        for (int i = 0; i < numberToSpawn; i++)
                        {
                            for (int j = 0; j < numberOf; j++)
                            {
                                if (alive[j] == false)
                                {
                                    game1.sounds.ships.shoot.playSoundEffectLow(game1.music);

                                    alive[j] = true;

                                    rect[j].X = game1.ships.rect.X + 101;
                                    rect[j].Y = game1.ships.rect.Y + 31;

                                    state[j] = BulletState.moving;

                                    if (i == 1)
                                    {
                                        rect[j].Y += rect[j].Height + 5;
                                    }
                                    else if (i == 2)
                                    {
                                        rect[j].Y += 2 * (rect[j].Height + 5);
                                    }
                                    else if (i == 3)
                                    {
                                        rect[j].Y += 3 * (rect[j].Height + 5);
                                    }

                                    break;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Fires one bullet from the given plane's muzzle. AI planes are throttled to one shot
            /// every 16 calls. Human planes fire at once on a fresh trigger press and then every 16
            /// calls while the trigger is held. Control mode is read from game1.planes rather than
            /// from this struct.
            /// </summary>
            public void spawnOne(Game1 game1, int playerShooting, Rectangle planeRect)
            {
                if (game1.planes.player[playerShooting].aiControlled == true)
                {
                    if (spawnTimer < spawnCap)
                    {
                        spawnTimer += 1;
                    }
                    else
                    {
                        // The timer resets even when every slot is busy, so a full pool still
                        // costs a full throttle cycle.
                        spawnTimer = 0;

                        for (int i = 0; i < numberOf; i++)
                        {
                            if (alive[i] == false)
                            {
                                game1.sounds.ships.shoot.playSoundEffectLow(game1.music);

                                alive[i] = true;

                                // The muzzle offset scales with the plane. At scale 0.4 it is
                                // (int)137.6 = 137 px right and (int)90.4 = 90 px down from the
                                // plane's top-left.
                                rect[i].X = planeRect.X + (int)(game1.planes.player[playerShooting].scale * 344f);
                                rect[i].Y = planeRect.Y + (int)(game1.planes.player[playerShooting].scale * 226f);

                                state[i] = BulletState.moving;

                                break;
                            }
                        }
                    }
                }
                else
                {
                    // A fresh press bypasses the timer entirely, so tapping the trigger can fire
                    // faster than holding it.
                    if (game1.pad[playerShooting].Triggers.Right > 0f && game1.oldPad[playerShooting].Triggers.Right == 0f)
                    {
                        for (int i = 0; i < numberOf; i++)
                        {
                            if (alive[i] == false)
                            {
                                game1.sounds.ships.shoot.playSoundEffectLow(game1.music);

                                alive[i] = true;

                                rect[i].X = planeRect.X + (int)(game1.planes.player[playerShooting].scale * 344f);
                                rect[i].Y = planeRect.Y + (int)(game1.planes.player[playerShooting].scale * 226f);

                                state[i] = BulletState.moving;

                                break;
                            }
                        }
                    }
                    else if (game1.pad[playerShooting].Triggers.Right > 0f)
                    {
                        if (spawnTimer < spawnCap)
                        {
                            spawnTimer += 1;
                        }
                        else
                        {
                            spawnTimer = 0;
                            for (int i = 0; i < numberOf; i++)
                            {
                                if (alive[i] == false)
                                {
                                    game1.sounds.ships.shoot.playSoundEffectLow(game1.music);

                                    alive[i] = true;

                                    rect[i].X = planeRect.X + (int)(game1.planes.player[playerShooting].scale * 344f);
                                    rect[i].Y = planeRect.Y + (int)(game1.planes.player[playerShooting].scale * 226f);

                                    state[i] = BulletState.moving;

                                    break;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Advances every live bullet by one frame. Flying bullets move right 15 px and are
            /// freed past x 1280. Otherwise they are tested against blockers (block mode),
            /// detonators (bomb mode) and then pods, and a hit turns the slot into a burst. A burst
            /// slot is freed when its burst reports done.
            /// </summary>
            public void update(Game1 game1, int playerInt)
            {
                for (int i = 0; i < numberOf; i++)
                {
                    if (alive[i] == true)
                    {
                        switch (state[i])
                        {
                            case (BulletState.moving):
                                rect[i].X += speed;
                                if (rect[i].X > 1280)
                                {
                                    alive[i] = false;
                                }
                                else
                                {
                                    // A blocker hit always scores, rumbles and bursts, but the
                                    // blocker is pushed right 1 px only while its X is at most
                                    // 700.
                                    if (game1.decisionMaker.state == DecisionMaker.State.block)
                                    {
                                        if (rect[i].Intersects(game1.blockers.top.rect) == true)
                                        {
                                            if (game1.blockers.top.rect.X <= 700)
                                            {
                                                game1.blockers.top.rect.X += 1;

                                                // Every alive plane that the shifted blocker now
                                                // overlaps is dragged right 1 px and loses 1 health.
                                                // updateHealth picks this up on its next call for
                                                // that plane.
                                                for (int j = 0; j < game1.planes.numPlanes; j++)
                                                {
                                                    if (game1.planes.player[j].state == Planes.PlaneState.alive)
                                                    {
                                                        if (game1.blockers.top.rect.Intersects(game1.planes.player[j].rect))
                                                        {
                                                            game1.planes.player[j].rect.X += 1;

                                                            game1.planes.player[j].healthBar.health -= 1;
                                                        }
                                                    }
                                                }
                                            }

                                            state[i] = BulletState.particles;
                                            particle[i].spawnBullet(rect[i]);

                                            // Every hit adds 250 to both the single and
                                            // multiplayer survival scores and shows a 250 popup at
                                            // the hit point.
                                            game1.singleSurvival.currentScore += 250;
                                            game1.multiSurvival.currentScore += 250;
                                            game1.numbers.p_250.spawnOne(rect[i].X, rect[i].Y);

                                            game1.setBigVibration(game1.playerIndex[playerInt], 0.3f);
                                        }
                                        else if (rect[i].Intersects(game1.blockers.bottom.rect) == true)
                                        {
                                            if (game1.blockers.bottom.rect.X <= 700)
                                            {
                                                game1.blockers.bottom.rect.X += 1;

                                                for (int j = 0; j < game1.planes.numPlanes; j++)
                                                {
                                                    if (game1.planes.player[j].state == Planes.PlaneState.alive)
                                                    {
                                                        if (game1.blockers.bottom.rect.Intersects(game1.planes.player[j].rect))
                                                        {
                                                            game1.planes.player[j].rect.X += 1;

                                                            game1.planes.player[j].healthBar.health -= 1;
                                                        }
                                                    }
                                                }
                                            }

                                            state[i] = BulletState.particles;
                                            particle[i].spawnBullet(rect[i]);

                                            game1.singleSurvival.currentScore += 250;
                                            game1.multiSurvival.currentScore += 250;
                                            game1.numbers.p_250.spawnOne(rect[i].X, rect[i].Y);

                                            game1.setBigVibration(game1.playerIndex[playerInt], 0.3f);
                                        }
                                    }
                                    else if (game1.decisionMaker.state == DecisionMaker.State.bomb)
                                    {
                                        // Damages the first live detonator the bullet touches by
                                        // damage (15). The break limits each bullet to one
                                        // detonator.
                                        for (int j = 0; j < game1.bigBomb.numDetonators; j++)
                                        {
                                            if (game1.bigBomb.detonator[j].alive == true)
                                            {
                                                if (rect[i].Intersects(game1.bigBomb.detonator[j].rect) == true)
                                                {
                                                    game1.bigBomb.detonator[j].healthbar.health -= damage;

                                                    game1.setBigVibration(game1.playerIndex[playerInt], 0.35f);

                                                    game1.singleSurvival.currentScore += 250;
                                                    game1.multiSurvival.currentScore += 250;

                                                    game1.numbers.p_250.spawnOne(rect[i].X, rect[i].Y);

                                                    state[i] = BulletState.particles;
                                                    particle[i].spawnBullet(rect[i]);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // The pod check runs in every decision state, after the
                                    // blocker and bomb checks.
                                    for (int j = 0; j < game1.pod.activePods; j++)
                                    {
                                        if (game1.pod.enemy[j].alive == true)
                                        {
                                            if (game1.pod.enemy[j].state == Pod.PodState.alive)
                                            {
                                                if (rect[i].Intersects(game1.pod.enemy[j].rect) == true)
                                                {
                                                    state[i] = BulletState.particles;

                                                    game1.pod.enemy[j].healthbar.health -= damage;

                                                    // For pod hits the burst starts from the pod's rect,
                                                    // not the bullet's, so it appears at the pod's left
                                                    // edge.
                                                    particle[i].spawnBullet(game1.pod.enemy[j].rect);

                                                    game1.singleSurvival.currentScore += 250;
                                                    game1.multiSurvival.currentScore += 250;
                                                    game1.numbers.p_250.spawnOne(game1.pod.enemy[j].rect.X, game1.pod.enemy[j].rect.Y);

                                                    game1.setBigVibration(game1.playerIndex[playerInt], 0.3f);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                break;

                            case (BulletState.waiting):

                                break;

                            case (BulletState.particles):
                                // Particle.update returns true only once all 15 dots have faded,
                                // and that is when the slot returns to the free pool.
                                if (particle[i].update() == true)
                                {
                                    alive[i] = false;
                                }
                                break;
                        }
                    }
                }
            }

            /// <summary>
            /// Turns slot i straight into a burst at its current rect. It does not set alive, so
            /// callers must mark the slot live themselves, as spawnRandomBulletParticles does.
            /// </summary>
            public void explode(int i)
            {
                state[i] = BulletState.particles;
                particle[i].spawnBullet(rect[i]);
            }

            /// <summary>
            /// Draws flying bullets as the sprite and burst slots as their live dots, tinted with
            /// partColor at each dot's alpha.
            /// </summary>
            public void draw(SpriteBatch spriteBatch)
            {
                for (int i = 0; i < numberOf; i++)
                {
                    if (alive[i] == true)
                    {
                        if (state[i] == BulletState.particles)
                        {
                            for (int j = 0; j < particle[i].numberof; j++)
                            {
                                if (particle[i].alive[j] == true)
                                {
                                    spriteBatch.Draw(particle[i].texture, particle[i].position[j], partColor * (particle[i].alpha[j] / 255f));
                                }
                            }
                        }
                        else if (state[i] == BulletState.moving)
                        {
                            spriteBatch.Draw(texture, rect[i], sourceRect, Color.White);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A thin coloured bar under the plane. It repeatedly widens, slides down and fades, then
        /// restarts from the plane's underside while the plane is alive.
        /// </summary>
        public struct Hover
        {
            public Texture2D texture;
            public Rectangle rect;

            public Color color;
            public float alpha;

            public int downPosition;
            public int fadeInt;
            public int speed;

            public int minWidth;

            public void loadRed(ContentManager content)
            {
                minWidth = 20;

                speed = 1;

                texture = content.Load<Texture2D>("whitebox");

                rect = new Rectangle(0, 0, 100, 5);

                color = Color.Red;

                alpha = 255f;

                downPosition = 0;

                fadeInt = 4;
            }
            public void loadBlue(ContentManager content)
            {
                minWidth = 20;

                speed = 1;

                texture = content.Load<Texture2D>("whitebox");

                rect = new Rectangle(0, 0, 100, 5);

                color = Color.Blue;

                alpha = 255f;

                downPosition = 0;

                fadeInt = 4;
            }
            public void loadGreen(ContentManager content)
            {
                minWidth = 20;

                speed = 1;

                texture = content.Load<Texture2D>("whitebox");

                rect = new Rectangle(0, 0, 100, 5);

                color = Color.Green;

                alpha = 255f;

                downPosition = 0;

                fadeInt = 4;
            }
            public void loadOrange(ContentManager content)
            {
                minWidth = 20;

                speed = 1;

                texture = content.Load<Texture2D>("whitebox");

                rect = new Rectangle(0, 0, 100, 5);

                color = Color.Orange;

                alpha = 255f;

                downPosition = 0;

                fadeInt = 4;
            }

            /// <summary>
            /// Restarts the effect narrow (20 px) at the plane's bottom edge with alpha 150.
            /// </summary>
            public void set(Rectangle planeRect)
            {
                rect.Width = minWidth;

                rect.Y = planeRect.Bottom;

                downPosition = 0;

                alpha = 150f;
            }

            /// <summary>
            /// Each frame widens the bar by 4 px, centres it under the plane 10 px left of centre,
            /// moves it down 1 px more and lowers alpha by up to 4. Starting from 150, alpha
            /// reaches 0 on the 38th frame, and the bar then restarts.
            /// </summary>
            public void update(Rectangle planeRect, PlaneState state)
            {
                rect.Width += 4;

                rect.Y = planeRect.Bottom;
                rect.X = planeRect.X + (planeRect.Width / 2) - (rect.Width / 2) - 10;

                downPosition += speed;

                for (int i = 0; i < fadeInt; i++)
                {
                    if (alpha > 0)
                    {
                        alpha--;
                    }
                    else
                    {
                        // Only an alive plane restarts the effect. For a plane that is exploding
                        // or gone, alpha stays at 0, so the bar stays invisible while its width
                        // and drop keep growing.
                        if (state == PlaneState.alive)
                        {
                            downPosition = 0;
                            alpha = 150f;
                            rect.Width = minWidth;
                        }
                        break;
                    }
                }
                // downPosition is added after Y has been reset to the plane's bottom, so the bar's
                // drop is measured from the plane on every frame.
                rect.Y += downPosition;
            }

            public void draw(SpriteBatch spriteBatch)
            {
                spriteBatch.Draw(texture, rect, color * (alpha / 255f));
            }
        }
        /// <summary>
        /// Health is measured in pixels: the fill bar's width equals health, and the maximum of 108
        /// matches the fill's full width.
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
                backRect = new Rectangle(0, 0, 112, 20);

                forwardRect = new Rectangle(0, 0, 108, 16);

                whiteTexture = content.Load<Texture2D>("whitebox");
            }

            /// <summary>
            /// Sets full health and parks both bars one width off the left edge until
            /// updateHealthPosition places them.
            /// </summary>
            public void set()
            {
                health = 108;
                maxHealth = health;
                backRect.X = -backRect.Width;
                forwardRect.X = -forwardRect.Width;
            }

            /// <summary>
            /// Centres the 112 px back bar over the plane, 30 px (20 × 1.5) above its top, and
            /// insets the fill by 2 px. Example: plane X 400 and width 120 give a back bar X of 400
            /// − 56 + 60 = 404.
            /// </summary>
            public void updateHealthPosition(Rectangle kubeRect)
            {
                forwardRect.Width = health;

                backRect.X = kubeRect.X - (backRect.Width / 2) + (kubeRect.Width / 2);
                backRect.Y = kubeRect.Y - (int)(backRect.Height * (1.5f));

                forwardRect.X = backRect.X + 2;
                forwardRect.Y = backRect.Y + 2;
            }
        }
        /// <summary>
        /// The death explosion: up to 100 dots laid out in a 15 px grid over the plane's rect. Each
        /// dot burns for a few frames, darkens toward black, then fades out, while all dots spin
        /// and drift left.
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

            public void load(ContentManager content)
            {
                numberOf = 100;

                texture = content.Load<Texture2D>("60x60circle");

                orange = Color.Orange;
                yellow = Color.Yellow;
                black = Color.Black;

                minSpeed = -4;
                maxSpeed = 4;

                minLife = 2;
                maxLife = 4;

                // Chosen once per load and shared by every dot in this explosion, so each plane
                // fades at a steady rate between 7 and 9 alpha per frame.
                fader = random.Next(7, 10);

                colorChanger = 8;

                width = 15;

                // Rotation origin at the texture's centre, so dots spin in place.
                center.X = texture.Width / 2;
                center.Y = texture.Height / 2;

                position = new Vector2[numberOf];
                color = new Color[numberOf];
                colorInt = new int[numberOf];

                life = new int[numberOf];

                speed = new Vector2[numberOf];

                alive = new bool[numberOf];

                alpha = new int[numberOf];

                rotation = new float[numberOf];
                rotateInt = new int[numberOf];

                for (int i = 0; i < numberOf; i++)
                {
                    // Spin rate of −4 to 3 degrees per frame, fixed per dot at load.
                    rotateInt[i] = random.Next(-4, 4);

                    rotation[i] = MathHelper.ToRadians(random.Next(0, 360));

                    position[i] = new Vector2(15f, 15f);

                    // colorInt is 0 to 19, so about half the dots are orange and half yellow. The
                    // value is kept, and spawn uses it to restore the same colour after
                    // colorToBlack has darkened it.
                    colorInt[i] = random.Next(0, 20);
                    if (colorInt[i] < 10)
                    {
                        color[i] = orange;
                    }
                    else
                    {
                        color[i] = yellow;
                    }
                }
            }
            public void set()
            {
                for (int i = 0; i < numberOf; i++)
                {
                    alive[i] = false;
                }
            }

            /// <summary>
            /// Lays dots in rows 15 px apart, starting 30 px left of the rect. A row wraps once X
            /// passes (Right − 30), and laying stops at the first row below the bottom. Example: a
            /// 120 × 80 rect at the origin gives 9 dots per row (X −30 to 90) and 6 rows (Y 0 to
            /// 75), which is 54 dots.
            /// </summary>
            public void spawn(Rectangle startRect)
            {
                mid.X = startRect.Center.X;
                mid.Y = startRect.Center.Y;

                for (int i = 0; i < numberOf; i++)
                {
                    if (i == 0)
                    {
                        position[i].X = startRect.X + (i * width) - 30;
                        position[i].Y = startRect.Y;
                    }
                    else
                    {
                        position[i].X = position[i - 1].X + width;
                        if (position[i].X > startRect.Right - 30)
                        {
                            position[i].Y = position[i - 1].Y + width;
                            position[i].X = startRect.X - 30;
                        }
                        else
                        {
                            position[i].Y = position[i - 1].Y;
                        }
                    }
                    // Slots past the break keep their earlier alive flag. set() is what guarantees
                    // those stay off after a reset.
                    if (position[i].Y > startRect.Bottom)
                    {
                        break;
                    }

                    alive[i] = true;

                    // Random.Next excludes its upper bound, so each dot burns for 2 or 3 frames. X
                    // speed is −2 to 1 and Y speed is −4 to −1, so every dot rises.
                    life[i] = random.Next(minLife, maxLife);

                    speed[i].X = random.Next(minSpeed / 2, maxSpeed / 2);
                    speed[i].Y = random.Next(minSpeed, 0);

                    alpha[i] = 255;

                    if (colorInt[i] < 10)
                    {
                        color[i] = orange;
                    }
                    else
                    {
                        color[i] = yellow;
                    }
                }
            }

            /// <summary>
            /// Moves each colour channel up to 8 steps toward black per call, leaving alpha
            /// untouched. A channel at 255 needs 32 calls to reach 0.
            /// </summary>
            public void colorToBlack(int i)
            {
                for (int j = 0; j < colorChanger; j++)
                {
                    if (color[i].R < black.R)
                    {
                        color[i].R += 1;
                    }
                    else if (color[i].R > black.R)
                    {
                        color[i].R -= 1;
                    }

                    if (color[i].B < black.B)
                    {
                        color[i].B += 1;
                    }
                    else if (color[i].B > black.B)
                    {
                        color[i].B -= 1;
                    }

                    if (color[i].G < black.G)
                    {
                        color[i].G += 1;
                    }
                    else if (color[i].G > black.G)
                    {
                        color[i].G -= 1;
                    }
                }
            }

            /// <summary>
            /// Spins and moves every dot, alive or not, with an extra 7 px leftward drift per
            /// frame. Live dots count down their life, then darken, then fade by fader per frame
            /// until alpha hits 0. Returns true while any dot is alive, the opposite of
            /// Particle.update.
            /// </summary>
            public bool update(int moveSpeed)
            {
                moveOn = true;

                for (int i = 0; i < numberOf; i++)
                {
                    rotation[i] += MathHelper.ToRadians(rotateInt[i]);

                    position[i].X += (int)speed[i].X;
                    position[i].Y += (int)speed[i].Y;

                    position[i].X -= 7f;

                    if (alive[i] == true)
                    {
                        if (life[i] > 0)
                        {
                            life[i]--;
                        }
                        else if (color[i] != black)
                        {
                            colorToBlack(i);
                        }
                        else
                        {
                            for (int j = 0; j < fader; j++)
                            {
                                if (alpha[i] > 0)
                                {
                                    alpha[i]--;
                                }
                                else
                                {
                                    alive[i] = false;
                                }
                            }
                        }
                    }


                    if (alive[i] == true)
                    {
                        moveOn = false;
                    }
                }
                if (moveOn == true)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        /// <summary>
        /// Pod targets for AI planes, one slot per plane index, sized for exactly four planes.
        /// </summary>
        public struct LockedOn
        {
            public int[] enemy;

            public void load()
            {
                enemy = new int[4];

                for (int i = 0; i < 4; i++)
                {
                    enemy[i] = 200;
                }
            }

            /// <summary>
            /// Refuses a pod index if any other plane that is still alive has it recorded. Locks
            /// held by exploding or gone planes are ignored, and the asking plane's own slot is
            /// skipped, so it can keep its current target.
            /// </summary>
            public bool allow(int playerNumber, int enemyNumber, Planes plane)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (i != playerNumber)
                    {
                        if (plane.player[i].state == PlaneState.alive)
                        {
                            if (enemy[i] == enemyNumber)
                            {
                                return false;
                            }
                        }
                    }
                }

                return true;
            }
        }
        #endregion

        /// <summary>
        /// alive becomes particles on death, and particles becomes none when the explosion ends.
        /// set or setAi returns a plane to alive.
        /// </summary>
        public enum PlaneState
        {
            alive,
            particles,
            none
        }

        /// <summary>
        /// moving means flying, and particles means showing the impact burst. waiting is the
        /// default value of new array entries and is not updated or drawn.
        /// </summary>
        public enum BulletState
        {
            waiting,
            moving,
            particles
        }
    }
}
