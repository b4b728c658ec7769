/*
 * Runs three one-shot ring specials that a player's plane can trigger in survival and tutorial
 * modes. Each ring spawns on the plane's centre, grows outward each frame while its alpha falls,
 * and is drawn faded by that alpha until it finishes. The outer class owns a single Orange, Purple
 * and Green that every player shares, so only one ring of each colour can exist at a time. Callers
 * run load once and set to arm the rings. Then, each frame, they call updateSpawns for each player
 * index, then update, and draw inside an open SpriteBatch. A finished ring ends in loading and
 * cannot fire again until set is called.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace Kinetic_Kube_S_Xbox
{
    public class SurvivalSpecial
    {
        /// <summary>
        /// Shield ring: it follows its owner's plane for a timed hold, then bursts outward and
        /// fades the way the other rings do.
        /// </summary>
        public struct Orange
        {
            /// <summary>
            /// timer counts hold-phase update frames up to timerCap. playerInt picks which plane in
            /// game1.planes.player the ring stays centred on during the hold.
            /// </summary>
            public int timer, timerCap, playerInt;
            public Color color;
            public Texture2D texture;
            public Rectangle rect;
            public State state;
            public Information information;
            /// <summary>
            /// alpha runs from 255 down to 0 and scales the draw colour. Reaching 0 is what ends
            /// the ring.
            /// </summary>
            public int alpha;

            public void load(ContentManager content)
            {
                // The hold lasts 900 update frames before the burst starts.
                timerCap = 900;
                color = Color.Orange;
                texture = content.Load<Texture2D>("Special\\specialRing");
                rect = new Rectangle(0, 0, 0, 0);
                information = new Information();
                information.load();
            }

            public void set()
            {
                state = State.waiting;
            }

            /// <summary>
            /// Does nothing unless the ring is waiting, so pressing again while it is active or
            /// spent has no effect. Width starts at minDiameter, which is 0, so putting the corner
            /// at the plane's centre puts the empty ring at that centre.
            /// </summary>
            public void spawn(Rectangle rectangle, int i)
            {
                if (state == State.waiting)
                {
                    timer = 0;
                    playerInt = i;
                    alpha = 255;
                    state = State.active;
                    rect.Width = information.minDiameter;
                    rect.Height = information.minDiameter;
                    rect.X = rectangle.Center.X;
                    rect.Y = rectangle.Center.Y;
                }
            }

            public void update(Game1 game1)
            {
                if (state == State.active)
                {
                    // Hold phase: the ring grows to shield size and is recentred on its owner
                    // every frame, so it moves with the plane.
                    if (timer < timerCap)
                    {
                        timer++;

                        // With growthRate 12 and shieldDiameter 140, the width goes 0, 12, … 132,
                        // 144 and stops at 144 after 12 frames, just past 140.
                        if (rect.Width < information.shieldDiameter)
                        {
                            rect.Width += information.growthRate;
                            rect.Height += information.growthRate;
                        }

                        // The corner is worked out from the current size, so the growing ring
                        // stays centred on the plane instead of expanding from its corner.
                        rect.X = game1.planes.player[playerInt].rect.Center.X - (rect.Width / 2);
                        rect.Y = game1.planes.player[playerInt].rect.Center.Y - (rect.Height / 2);

                        // This is true only on the frame the timer reaches timerCap, because the
                        // timer stops increasing after that. So the shield sound starts once, as
                        // the hold hands over to the burst.
                        if (timer >= timerCap)
                        {
                            game1.sounds.special.shield.play(game1.music);
                        }
                    }
                    else
                    {
                        // Burst phase: the ring no longer follows the plane. It widens from its
                        // last position and moves its corner back by half the growth, so the
                        // centre stays put.
                        if (rect.Width < information.maxDiameter)
                        {
                            rect.Width += information.growthRate;
                            rect.X -= information.growthRate / 2;
                            rect.Height += information.growthRate;
                            rect.Y -= information.growthRate / 2;
                            // fadeInt steps of 1 take 2 off alpha per frame. From 255, alpha
                            // reaches 1 after 127 frames, and the next frame hits 0 and ends the
                            // ring, 128 burst frames in all. By then the width is 144 + 128 × 12 =
                            // 1680, below maxDiameter 2500.
                            for (int i = 0; i < information.fadeInt; i++)
                            {
                                if (alpha > 0)
                                {
                                    alpha -= 1;
                                }
                                else
                                {
                                    // Stopping the sound and moving to loading end the ring
                                    // together. loading is not waiting, so spawn refuses the ring
                                    // until set runs again.
                                    game1.sounds.special.shield.stop();
                                    state = State.loading;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            public void draw(SpriteBatch spriteBatch)
            {
                if (state == State.active)
                {
                    // Multiplying the colour by alpha/255 scales every channel, so the ring fades
                    // as alpha falls.
                    spriteBatch.Draw(texture, rect, color * (alpha / 255f));
                }
            }
        }

        /// <summary>
        /// Damaging ring: it expands from where it was triggered and, on each active frame, hits
        /// whichever enemies belong to the current decision-maker phase.
        /// </summary>
        public struct Purple
        {
            /// <summary>
            /// playerInt is used here only to pick the controller that rumbles when a detonator is
            /// hit.
            /// </summary>
            public int playerInt;
            public Color color;
            public Texture2D texture;
            public Rectangle rect;
            public State state;
            public Information information;
            public int alpha;

            public void load(ContentManager content)
            {
                color = Color.Purple;
                texture = content.Load<Texture2D>("Special\\specialRing");
                rect = new Rectangle(0, 0, 0, 0);
                information = new Information();
                information.load();
            }

            public void set()
            {
                state = State.waiting;
            }

            /// <summary>
            /// Plays its sound at spawn, while Orange plays its sound only when the burst begins.
            /// </summary>
            public void spawn(Rectangle rectangle, int i, Game1 game1)
            {
                if (state == State.waiting)
                {
                    game1.sounds.special.purple.play(game1.music);
                    playerInt = i;
                    alpha = 255;
                    state = State.active;
                    rect.Width = information.minDiameter;
                    rect.Height = information.minDiameter;
                    rect.X = rectangle.Center.X;
                    rect.Y = rectangle.Center.Y;
                }
            }

            public void update(Game1 game1)
            {
                if (state == State.active)
                {
                    // Nothing ties the position to the plane after spawn, so the ring grows around
                    // the spot where it was triggered. Starting from width 0, it reaches 128 × 12
                    // = 1536 when alpha hits 0.
                    if (rect.Width < information.maxDiameter)
                    {
                        rect.Width += information.growthRate;
                        rect.X -= information.growthRate / 2;
                        rect.Height += information.growthRate;
                        rect.Y -= information.growthRate / 2;
                        for (int i = 0; i < information.fadeInt; i++)
                        {
                            if (alpha > 0)
                            {
                                alpha -= 1;
                            }
                            else
                            {
                                game1.sounds.special.purple.stop();
                                state = State.loading;
                                break;
                            }
                        }
                    }

                    // The active check at the top is made once, so this collision pass still runs
                    // on the frame the fade ends. Hits repeat on every frame of overlap: a target
                    // that stays inside the ring keeps losing 5 health and adding 120 points each
                    // frame.
                    switch (game1.decisionMaker.state)
                    {
                        // Only detonators that are alive and chasing can be hit. Each hit also
                        // rumbles the owner's pad.
                        case DecisionMaker.State.bomb:
                            for (int i = 0; i < game1.bigBomb.numDetonators; i++)
                            {
                                if (game1.bigBomb.detonator[i].alive && game1.bigBomb.detonator[i].state == BigBomb.DetonatorState.chasing)
                                {
                                    if (rect.Intersects(game1.bigBomb.detonator[i].rect))
                                    {
                                        game1.bigBomb.detonator[i].healthbar.health -= 5;
                                        game1.setBigVibration(game1.playerIndex[playerInt], 0.4f);
                                        // Both survival scores go up, so the same code serves
                                        // either mode. The points popup appears at the target's
                                        // top-left corner.
                                        game1.singleSurvival.currentScore += 120;
                                        game1.multiSurvival.currentScore += 120;
                                        game1.numbers.p_120.spawnOne(game1.bigBomb.detonator[i].rect.X, game1.bigBomb.detonator[i].rect.Y);
                                    }
                                }
                            }
                            break;
                        case DecisionMaker.State.healthGrab:
                            for (int i = 0; i < game1.healthGrab.danger.numBalls; i++)
                            {
                                // Danger balls take no health damage. They switch straight to
                                // particles, and the alive check stops a ball that is already in
                                // particles from scoring again, so each ball scores once.
                                if (rect.Intersects(game1.healthGrab.danger.ball[i].rect))
                                {
                                    if (game1.healthGrab.danger.ball[i].state == HealthGrab.BallState.alive)
                                    {
                                        game1.healthGrab.danger.ball[i].state = HealthGrab.BallState.particles;
                                        game1.healthGrab.danger.ball[i].particle.spawnBullet(game1.healthGrab.danger.ball[i].rect);
                                        game1.singleSurvival.currentScore += 120;
                                        game1.multiSurvival.currentScore += 120;
                                        game1.numbers.p_120.spawnOne(game1.healthGrab.danger.ball[i].rect.X, game1.healthGrab.danger.ball[i].rect.Y);
                                    }
                                }
                            }
                            break;
                        case DecisionMaker.State.pods:
                            for (int i = 0; i < game1.pod.numPods; i++)
                            {
                                if (rect.Intersects(game1.pod.enemy[i].rect))
                                {
                                    // A living pod loses 5 health for every frame it overlaps the
                                    // ring.
                                    if (game1.pod.enemy[i].state == Pod.PodState.alive)
                                    {
                                        game1.pod.enemy[i].healthbar.health -= 5;
                                        game1.singleSurvival.currentScore += 120;
                                        game1.multiSurvival.currentScore += 120;
                                        game1.numbers.p_120.spawnOne(game1.pod.enemy[i].rect.X, game1.pod.enemy[i].rect.Y);
                                    }
                                }
                            }
                            break;
                    }
                }
            }

            public void draw(SpriteBatch spriteBatch)
            {
                if (state == State.active)
                {
                    spriteBatch.Draw(texture, rect, color * (alpha / 255f));
                }
            }
        }

        /// <summary>
        /// Ring with no collisions: it only expands and fades. Its gameplay effect is the
        /// planes.respawn call that updateSpawns makes alongside spawn.
        /// </summary>
        public struct Green
        {
            public Color color;
            public Texture2D texture;
            public Rectangle rect;
            public State state;
            public Information information;
            public int alpha;

            public void load(ContentManager content)
            {
                color = new Color(24, 255, 0);
                texture = content.Load<Texture2D>("Special\\specialRing");
                rect = new Rectangle(0, 0, 0, 0);
                information = new Information();
                information.load();
            }

            public void set()
            {
                state = State.waiting;
            }

            /// <summary>
            /// Takes no player index, because nothing in this ring follows or refers back to its
            /// owner.
            /// </summary>
            public void spawn(Rectangle rectangle, Game1 game1)
            {
                if (state == State.waiting)
                {
                    game1.sounds.special.green.play(game1.music);
                    alpha = 255;
                    state = State.active;
                    rect.Width = information.minDiameter;
                    rect.Height = information.minDiameter;
                    rect.X = rectangle.Center.X;
                    rect.Y = rectangle.Center.Y;
                }
            }

            public void update(Game1 game1)
            {
                if (state == State.active)
                {
                    if (rect.Width < information.maxDiameter)
                    {
                        rect.Width += information.growthRate;
                        rect.X -= information.growthRate / 2;
                        rect.Height += information.growthRate;
                        rect.Y -= information.growthRate / 2;
                        for (int i = 0; i < information.fadeInt; i++)
                        {
                            if (alpha > 0)
                            {
                                alpha -= 1;
                            }
                            else
                            {
                                game1.sounds.special.green.stop();
                                state = State.loading;
                                break;
                            }
                        }
                    }
                }
            }

            public void draw(SpriteBatch spriteBatch)
            {
                if (state == State.active)
                {
                    spriteBatch.Draw(texture, rect, color * (alpha / 255f));
                }
            }
        }

        /// <summary>
        /// Sizes and timing shared by the rings. Each ring holds its own copy, filled by its load,
        /// which must run before spawn reads minDiameter.
        /// </summary>
        public struct Information
        {
            /// <summary>
            /// fadeInt is the alpha lost per frame, in steps of 1. The diameters are in pixels, and
            /// growthRate is pixels added to the width and height each frame.
            /// </summary>
            public int fadeInt, minDiameter, maxDiameter, growthRate;
            public int shieldDiameter;

            public void load()
            {
                shieldDiameter = 140;
                minDiameter = 0;
                maxDiameter = 2500;
                growthRate = 12;
                fadeInt = 2;
            }
        }

        /// <summary>
        /// waiting means armed and spawnable. active means updated and drawn. loading means
        /// finished and inert until set.
        /// </summary>
        public enum State { waiting, active, loading }

        /// <summary>
        /// One instance of each colour, shared by all players.
        /// </summary>
        public Orange orange;
        public Green green;
        public Purple purple;

        //LOADING AND SETTING
        public void load(ContentManager content)
        {
            orange = new Orange();
            orange.load(content);

            purple = new Purple();
            purple.load(content);

            green = new Green();
            green.load(content);
        }

        /// <summary>
        /// Puts every ring in waiting whatever its current state, so a ring that is active at that
        /// moment stops updating and drawing at once.
        /// </summary>
        public void set()
        {
            orange.set();
            purple.set();
            green.set();
        }

        //SPAWNING
        public void updateSpawns(Game1 game1, int i)
        {
            // Only a living plane with a connected pad can trigger a special.
            if (game1.planes.player[i].state == Planes.PlaneState.alive)
            {
                if (game1.padAlive[i])
                {
                    // Each pair compares this frame's pad with last frame's, so a held button
                    // fires only on the frame it is pressed. && binds tighter than ||, so a fresh
                    // press of Y, X, A, B or either shoulder counts, and so does the left trigger
                    // crossing 0.1.
                    if (game1.pad[i].Buttons.Y == ButtonState.Pressed && game1.oldPad[i].Buttons.Y == ButtonState.Released ||
                        game1.pad[i].Triggers.Left > 0.1f && game1.oldPad[i].Triggers.Left <= 0.1f ||
                        game1.pad[i].Buttons.LeftShoulder == ButtonState.Pressed && game1.oldPad[i].Buttons.LeftShoulder == ButtonState.Released ||
                        game1.pad[i].Buttons.RightShoulder == ButtonState.Pressed && game1.oldPad[i].Buttons.RightShoulder == ButtonState.Released ||
                        game1.pad[i].Buttons.X == ButtonState.Pressed && game1.oldPad[i].Buttons.X == ButtonState.Released ||
                        game1.pad[i].Buttons.A == ButtonState.Pressed && game1.oldPad[i].Buttons.A == ButtonState.Released ||
                        game1.pad[i].Buttons.B == ButtonState.Pressed && game1.oldPad[i].Buttons.B == ButtonState.Released)
                    {

                        if (game1.gameState.generalState == GameState.GeneralState.multiSurvival)
                        {
                            // Each player has their own equipped special, but all of them use the
                            // shared ring instances. A second player's press does nothing while
                            // that colour's ring is active or spent.
                            switch (game1.multiSurvival.equipState[i])
                            {
                                case MultiSurvival.EquipState.none:
                                    break;
                                // The laser equip state fires the orange shield ring.
                                case MultiSurvival.EquipState.laser:
                                    if (orange.state == State.waiting)
                                    {
                                        orange.spawn(game1.planes.player[i].rect, i);
                                    }
                                    break;
                                case MultiSurvival.EquipState.purple:
                                    if (purple.state == State.waiting)
                                    {
                                        purple.spawn(game1.planes.player[i].rect, i, game1);
                                    }
                                    break;
                                case MultiSurvival.EquipState.green:
                                    if (green.state == State.waiting)
                                    {
                                        green.spawn(game1.planes.player[i].rect, game1);
                                        // Respawn sits inside the waiting check, so it runs only
                                        // when the green ring actually spawns.
                                        game1.planes.respawn(game1);
                                    }
                                    break;
                            }
                        }
                        else if (game1.gameState.generalState == GameState.GeneralState.singlePlayerSurvival ||
                                 game1.gameState.generalState == GameState.GeneralState.tutorial)
                        {
                            // Single-player and tutorial read one shared equip state, so only
                            // player 0's input can trigger a ring.
                            if (i == 0)
                            {
                                switch (game1.singleSurvival.equipState)
                                {
                                    case SingleSurvival.EquipState.none:
                                        break;
                                    case SingleSurvival.EquipState.laser:
                                        if (orange.state == State.waiting)
                                        {
                                            orange.spawn(game1.planes.player[i].rect, i);
                                        }
                                        break;
                                    case SingleSurvival.EquipState.purple:
                                        if (purple.state == State.waiting)
                                        {
                                            purple.spawn(game1.planes.player[i].rect, i, game1);
                                        }
                                        break;
                                    case SingleSurvival.EquipState.green:
                                        if (green.state == State.waiting)
                                        {
                                            green.spawn(game1.planes.player[i].rect, game1);
                                            game1.planes.respawn(game1);
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        //UPDATING
        public void update(Game1 game1)
        {
            // Each ring's update returns at once unless that ring is active, so all three can be
            // called every frame.
            orange.update(game1);
            purple.update(game1);
            green.update(game1);
        }

        //DRAW
        public void draw(SpriteBatch spriteBatch)
        {
            // The caller must already have begun the SpriteBatch. Each ring draws only while
            // active.
            orange.draw(spriteBatch);
            purple.draw(spriteBatch);
            green.draw(spriteBatch);
        }
    }
}
