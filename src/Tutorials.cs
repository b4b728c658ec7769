/*
 * Runs a tutorial section in two phases: a menu where the first pad picks one of three lesson
 * groups and a lesson inside it, then play of that lesson until Back or Start returns to the menu.
 * update compares pad[0] with oldPad[0] to find fresh presses, then cycles the selection fields
 * or, on A, calls set on the chosen lesson and switches to Playing. While Playing, update and draw
 * both dispatch on the same majorState and minor-state fields, which only change in the menu, so
 * the lesson that was set is the one that runs. load must run before update or draw, because it
 * creates the lesson holders, textures, font and fullRect that both read.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Kinetic_Kube_S_Xbox
{
    /// <summary>
    /// Holds the lesson objects, their menu artwork and instruction text, and the current
    /// selection. One instance keeps its selection between visits because only load resets it.
    /// </summary>
    public class Tutorials
    {
        /// <summary>
        /// Menu shows the selection screens and reads navigation input, while Playing forwards
        /// update and draw to one lesson. state is never assigned in load, so it starts as Menu,
        /// the enum's zero value.
        /// </summary>
        public enum State {Menu, Playing};
        /// <summary>
        /// Cycling between groups is written out by hand in moveMajorState, so reordering these
        /// members does not change the navigation order.
        /// </summary>
        public enum MajorState {Kinetic, Survival, Bomb};
        /// <summary>
        /// Right-stepping in moveMinorState follows this declared order and wraps from aim back to
        /// kube.
        /// </summary>
        public enum KineticState {kube, ship, lasers, aim};
        /// <summary>
        /// Right-stepping follows this declared order and wraps from Shield back to HealthGrab.
        /// </summary>
        public enum SurvivalState {HealthGrab, Block, LaserBomb, PodBarrage, Revive, Explode, Shield};
        /// <summary>
        /// Navigation does not follow this declared order: stepping right goes GreenBomb, RedBomb,
        /// SlowMotion, and load starts the selection at GreenBomb.
        /// </summary>
        public enum BombState {RedBomb, GreenBomb, SlowMotion};

        /// <summary>
        /// Created in load; each exposes named lesson members, and this class calls set, update and
        /// draw on them.
        /// </summary>
        public KineticTutorials kineticTutorials;
        public SurvivalTutorial survivalTutorials;
        public BombTutorials bombTutorials;

        /// <summary>
        /// Static, so every instance shares it; load assigns 0,0,1280,720 and every menu background
        /// and overlay is stretched to it.
        /// </summary>
        public static Rectangle fullRect;

        public SpriteFont font;

        /// <summary>
        /// These are structs held in fields: load calls their load method directly on the field, so
        /// the loaded textures and strings stay in the field. Copying a struct into a local and
        /// loading that copy would leave the field empty.
        /// </summary>
        public KineticStruct kineticStruct;
        public SurvivalStruct survivalStruct;
        public BombStruct bombStruct;
        
        /// <summary>
        /// Drawn full-screen in the menu underneath the overlay for the selected lesson.
        /// </summary>
        public Texture2D kineticBackground, survivalBackground, bombBackground;

        /// <summary>
        /// Top-left corner of the instruction text while Playing. Vector2 is a struct, so
        /// drawTextBackground receives a copy and its offsets never move this field.
        /// </summary>
        public Vector2 textPosition = new Vector2(128, 80);

        /// <summary>
        /// The selection fields below keep their values between visits; setFromMainMenu resets only
        /// state, so the player returns to the last lesson picked.
        /// </summary>
        public MajorState majorState;
        public KineticState kineticState;
        public SurvivalState survivalState;
        public BombState bombState;
        public State state;

        /// <summary>
        /// Menu overlay texture and on-screen instruction text for each kinetic lesson, one pair
        /// per KineticState member.
        /// </summary>
        public struct KineticStruct {

            public Texture2D kubeOver, shipOver, laserOver, aimOver;
            public string kubeText, shipText, laserText, aimText;

            /// <summary>
            /// Asset names are relative to the ContentManager root; each \r\n in the text starts a
            /// new drawn line.
            /// </summary>
            public void load(ContentManager content) {
                kubeOver = content.Load<Texture2D>("Tutorials\\Kinetic\\kubeOver");
                shipOver = content.Load<Texture2D>("Tutorials\\Kinetic\\shipOver");
                laserOver = content.Load<Texture2D>("Tutorials\\Kinetic\\laserOver");
                aimOver = content.Load<Texture2D>("Tutorials\\Kinetic\\aimOver");

                kubeText = "Move - Left Stick, Dpad\r\nJump - A Button, Left Shoulder, Right Shoulder";
                shipText = "Move - Right Stick\r\nShoot - Right Trigger\r\nTeleport - Hold Left Trigger\r\nSwitch Defense - Right Stick (up or right while defending)";
                laserText = "Purple - Destroys enemies\r\nGreen - Heals Kinetic\r\nRed - Damages Kinetic quickly";
                aimText = "Move - Right Stick\r\nShoot - Right Trigger";
            }
        }

        /// <summary>
        /// Overlay texture and instruction text for each survival lesson, one pair per
        /// SurvivalState member.
        /// </summary>
        public struct SurvivalStruct
        {

            public Texture2D healthGrabOver, blockerOver, laserBombOver, podSwarmOver, reviveOver, explodeOver, shieldOver;
            public string healthGrabText, blockerText, laserBombText, podSwarmText, reviveText, explodeText, shieldText;

            /// <summary>
            /// The revive, explode and shield texts list the same button set after a blank line.
            /// </summary>
            public void load(ContentManager content)
            {
                healthGrabOver = content.Load<Texture2D>("Tutorials\\Survival\\healthGrabOver");
                blockerOver = content.Load<Texture2D>("Tutorials\\Survival\\blockerOver");
                laserBombOver = content.Load<Texture2D>("Tutorials\\Survival\\laserBombOver");
                podSwarmOver = content.Load<Texture2D>("Tutorials\\Survival\\podSwarmOver");
                reviveOver = content.Load<Texture2D>("Tutorials\\Survival\\reviveOver");
                explodeOver = content.Load<Texture2D>("Tutorials\\Survival\\explodeOver");
                shieldOver = content.Load<Texture2D>("Tutorials\\Survival\\shieldOver");

                healthGrabText = "Green - restores health\r\nRed - damages players";
                blockerText = "Tip: Try to fit between the blocks.";
                laserBombText = "Tip: Shoot the detonators before the bomb fully develops.";
                podSwarmText = "Tip: Destroy the pods.";
                reviveText = "Respawns and heals all players.\r\n\r\nX, Y, A, B, Left Shoulder, Right Shoulder, Left Trigger.";
                explodeText = "Damages all enemies it comes in contact with.\r\n\r\nX, Y, A, B, Left Shoulder, Right Shoulder, Left Trigger.";
                shieldText = "Protects the user from enemies.\r\n\r\nX, Y, A, B, Left Shoulder, Right Shoulder, Left Trigger.";
            }
        }

        /// <summary>
        /// Overlay texture and instruction text for each bomb lesson, one pair per BombState
        /// member.
        /// </summary>
        public struct BombStruct
        {

            public Texture2D greenOver, redOver, slowMotionOver;
            public string greenText, redText, slowMotionText;

            /// <summary>
            /// Loads textures from the Tutorials\Bomb folder; the strings are fixed text.
            /// </summary>
            public void load(ContentManager content)
            {
                greenOver = content.Load<Texture2D>("Tutorials\\Bomb\\greenOver");
                redOver = content.Load<Texture2D>("Tutorials\\Bomb\\redOver");
                slowMotionOver = content.Load<Texture2D>("Tutorials\\Bomb\\slowMotionOver");

                greenText = "Heals Kinetic";
                redText = "Damages Kinetic\r\nTip: Can be blocked with the ship.";
                slowMotionText = "Press Y";
            }
        }

        /// <summary>
        /// Puts the section back on the menu screen without touching majorState or the minor
        /// states, so the last selection is still highlighted.
        /// </summary>
        public void setFromMainMenu()
        {
                state = State.Menu;
        }

        /// <summary>
        /// Order matters only in that everything update and draw use is assigned here. The final
        /// four assignments reset the selection, so calling load again puts the menu back on the
        /// first kinetic lesson. state is left as it was.
        /// </summary>
        public void load(ContentManager content) {
            kineticTutorials = new KineticTutorials();
            kineticTutorials.load(content);

            survivalTutorials = new SurvivalTutorial();
            survivalTutorials.load(content);

            bombTutorials = new BombTutorials();
            bombTutorials.load(content);

            kineticStruct = new KineticStruct();
            kineticStruct.load(content);

            survivalStruct = new SurvivalStruct();
            survivalStruct.load(content);

            bombStruct = new BombStruct();
            bombStruct.load(content);

            font = content.Load<SpriteFont>("TutorialText");

            fullRect = new Rectangle(0, 0, 1280, 720);

            kineticBackground = content.Load<Texture2D>("Tutorials\\kineticTutorialBack");
            survivalBackground = content.Load<Texture2D>("Tutorials\\survivalTutorialBack");
            bombBackground = content.Load<Texture2D>("Tutorials\\bombTutorialBack");

            majorState = MajorState.Kinetic;
            kineticState = KineticState.kube;
            survivalState = SurvivalState.HealthGrab;
            bombState = BombState.GreenBomb;
        }

        /// <summary>
        /// Calls set on the selected kinetic lesson, passing game1, and then switches to Playing.
        /// Every KineticState member has a case. If kineticState held a value outside the enum, no
        /// lesson would be set, yet state would still become Playing.
        /// </summary>
        public void startKineticTutorial(Game1 game1) {
            switch (kineticState) {
                case (KineticState.kube):
                    kineticTutorials.kubeMode.set(game1);
                    break;
                case (KineticState.ship):
                    kineticTutorials.shipMode.set(game1);
                    break;
                case (KineticState.lasers):
                    kineticTutorials.laserMode.set(game1);
                    break;
                case (KineticState.aim):
                    kineticTutorials.aimMode.set(game1);
                    break;
            }

            state = State.Playing;
        }

        /// <summary>
        /// Same pattern as startKineticTutorial: one case per SurvivalState member calls set on its
        /// lesson, and then state becomes Playing.
        /// </summary>
        public void startSurvivalTutorial(Game1 game1)
        {
            switch (survivalState)
            {
                case (SurvivalState.HealthGrab):
                    survivalTutorials.healthGrabTutorial.set(game1);
                    break;
                case (SurvivalState.Block):
                    survivalTutorials.blockerTutorial.set(game1);
                    break;
                case (SurvivalState.LaserBomb):
                    survivalTutorials.laserBombTutorial.set(game1);
                    break;
                case (SurvivalState.PodBarrage):
                    survivalTutorials.podSwarmTutorial.set(game1);
                    break;
                case (SurvivalState.Revive):
                    survivalTutorials.reviveTutorial.set(game1);
                    break;
                case (SurvivalState.Explode):
                    survivalTutorials.explodeTutorial.set(game1);
                    break;
                case (SurvivalState.Shield):
                    survivalTutorials.shieldTutorial.set(game1);
                    break;
            }

            state = State.Playing;
        }

        /// <summary>
        /// Same pattern for bombs: set the selected lesson, then enter Playing.
        /// </summary>
        public void startBombTutorial(Game1 game1)
        {
            switch (bombState)
            {
                case (BombState.GreenBomb):
                    bombTutorials.greenBombMode.set(game1);
                    break;
                case (BombState.RedBomb):
                    bombTutorials.redBombMode.set(game1);
                    break;
                case (BombState.SlowMotion):
                    bombTutorials.slowMotionMode.set(game1);
                    break;
            }

            state = State.Playing;
        }

        /// <summary>
        /// Cycles the group with wraparound; any character other than 'l' or 'r' leaves it
        /// unchanged. 'l' steps forward in declared order, for example Kinetic to Survival and Bomb
        /// to Kinetic, while 'r' steps backward, for example Kinetic to Bomb. This is the opposite
        /// of moveMinorState, where 'r' moves forward.
        /// </summary>
        public void moveMajorState(char direction) {
            if (direction == 'l') {
                switch (majorState) {
                    case (MajorState.Kinetic):
                        majorState = MajorState.Survival;
                        break;
                    case (MajorState.Survival):
                        majorState = MajorState.Bomb;
                        break;
                    case (MajorState.Bomb):
                        majorState = MajorState.Kinetic;
                        break;
                }
            }
            else if (direction == 'r') {
                switch (majorState) {
                    case (MajorState.Kinetic):
                        majorState = MajorState.Bomb;
                        break;
                    case (MajorState.Survival):
                        majorState = MajorState.Kinetic;
                        break;
                    case (MajorState.Bomb):
                        majorState = MajorState.Survival;
                        break;
                }
            }
        }

        /// <summary>
        /// Changes only the minor state of the current group; the other groups keep their lessons,
        /// so switching groups and back lands on the lesson chosen there before. Example: in
        /// Kinetic with kineticState kube, 'l' gives aim and 'r' gives ship.
        /// </summary>
        public void moveMinorState(char direction) {
            if (direction == 'l') {
                switch (majorState) {
                    case (MajorState.Kinetic):
                        // This must stay an else-if chain: with separate ifs, a state moved by one
                        // branch would match the next test and move again in the same call.
                        if (kineticState == KineticState.kube) {
                            kineticState = KineticState.aim;
                        }
                        else if (kineticState == KineticState.ship) {
                            kineticState = KineticState.kube;
                        }
                        else if (kineticState == KineticState.lasers) {
                            kineticState = KineticState.ship;
                        }
                        else if (kineticState == KineticState.aim) {
                            kineticState = KineticState.lasers;
                        }
                        break;
                    case (MajorState.Survival):
                        // Wraps backward from the first survival lesson to Shield, the last.
                        if (survivalState == SurvivalState.HealthGrab) {
                            survivalState = SurvivalState.Shield;
                        }
                        else if (survivalState == SurvivalState.Block) {
                            survivalState = SurvivalState.HealthGrab;
                        }
                        else if (survivalState == SurvivalState.LaserBomb)
                        {
                            survivalState = SurvivalState.Block;
                        }
                        else if (survivalState == SurvivalState.PodBarrage)
                        {
                            survivalState = SurvivalState.LaserBomb;
                        }
                        else if (survivalState == SurvivalState.Revive)
                        {
                            survivalState = SurvivalState.PodBarrage;
                        }
                        else if (survivalState == SurvivalState.Explode)
                        {
                            survivalState = SurvivalState.Revive;
                        }
                        else if (survivalState == SurvivalState.Shield)
                        {
                            survivalState = SurvivalState.Explode;
                        }
                        break;
                    case (MajorState.Bomb):
                        // Left order is GreenBomb to SlowMotion to RedBomb to GreenBomb, the
                        // reverse of the right-step order below.
                        if (bombState == BombState.GreenBomb) {
                            bombState = BombState.SlowMotion;
                        }
                        else if (bombState == BombState.RedBomb) {
                            bombState = BombState.GreenBomb;
                        }
                        else if (bombState == BombState.SlowMotion) {
                            bombState = BombState.RedBomb;
                        }
                        break;
                }
            }
            else if (direction == 'r')
            {
                switch (majorState)
                {
                    case (MajorState.Kinetic):
                        // Right steps go kube, ship, lasers, aim, then wrap to kube.
                        if (kineticState == KineticState.kube) {
                            kineticState = KineticState.ship;
                        }
                        else if (kineticState == KineticState.ship) {
                            kineticState = KineticState.lasers;
                        }
                        else if (kineticState == KineticState.lasers) {
                            kineticState = KineticState.aim;
                        }
                        else if (kineticState == KineticState.aim) {
                            kineticState = KineticState.kube;
                        }
                        break;
                    case (MajorState.Survival):
                        // Right steps follow the declared SurvivalState order and wrap from Shield
                        // to HealthGrab.
                        if (survivalState == SurvivalState.HealthGrab)
                        {
                            survivalState = SurvivalState.Block;
                        }
                        else if (survivalState == SurvivalState.Block)
                        {
                            survivalState = SurvivalState.LaserBomb;
                        }
                        else if (survivalState == SurvivalState.LaserBomb)
                        {
                            survivalState = SurvivalState.PodBarrage;
                        }
                        else if (survivalState == SurvivalState.PodBarrage)
                        {
                            survivalState = SurvivalState.Revive;
                        }
                        else if (survivalState == SurvivalState.Revive)
                        {
                            survivalState = SurvivalState.Explode;
                        }
                        else if (survivalState == SurvivalState.Explode)
                        {
                            survivalState = SurvivalState.Shield;
                        }
                        else if (survivalState == SurvivalState.Shield)
                        {
                            survivalState = SurvivalState.HealthGrab;
                        }
                        break;
                    case (MajorState.Bomb):
                        // Right order is GreenBomb, RedBomb, SlowMotion, then back to GreenBomb.
                        if (bombState == BombState.GreenBomb) {
                            bombState = BombState.RedBomb;
                        }
                        else if (bombState == BombState.RedBomb) {
                            bombState = BombState.SlowMotion;
                        }
                        else if (bombState == BombState.SlowMotion) {
                            bombState = BombState.GreenBomb;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Only the selected lesson is updated each frame; the other lessons get no update calls
        /// while it runs.
        /// </summary>
        public void updateKineticTutorials(Game1 game1) {

            switch (kineticState) {
                case (KineticState.kube):
                    kineticTutorials.kubeMode.update(game1);
                    break;
                case (KineticState.ship):
                    kineticTutorials.shipMode.update(game1);
                    break;
                case (KineticState.lasers):
                    kineticTutorials.laserMode.update(game1);
                    break;
                case (KineticState.aim):
                    kineticTutorials.aimMode.update(game1);
                    break;
            }
        }

        /// <summary>
        /// Forwards the frame to the one survival lesson that matches survivalState.
        /// </summary>
        public void updateSurvivalTutorials(Game1 game1)
        {
            switch (survivalState)
            {
                case (SurvivalState.HealthGrab):
                    survivalTutorials.healthGrabTutorial.update(game1);
                    break;
                case (SurvivalState.Block):
                    survivalTutorials.blockerTutorial.update(game1);
                    break;
                case (SurvivalState.LaserBomb):
                    survivalTutorials.laserBombTutorial.update(game1);
                    break;
                case (SurvivalState.PodBarrage):
                    survivalTutorials.podSwarmTutorial.update(game1);
                    break;
                case (SurvivalState.Revive):
                    survivalTutorials.reviveTutorial.update(game1);
                    break;
                case (SurvivalState.Explode):
                    survivalTutorials.explodeTutorial.update(game1);
                    break;
                case (SurvivalState.Shield):
                    survivalTutorials.shieldTutorial.update(game1);
                    break;
            }
        }

        /// <summary>
        /// Forwards the frame to the one bomb lesson that matches bombState.
        /// </summary>
        public void updateBombTutorials(Game1 game1)
        {
            switch (bombState)
            {
                case (BombState.GreenBomb):
                    bombTutorials.greenBombMode.update(game1);
                    break;
                case (BombState.RedBomb):
                    bombTutorials.redBombMode.update(game1);
                    break;
                case (BombState.SlowMotion):
                    bombTutorials.slowMotionMode.update(game1);
                    break;
            }
        }

        /// <summary>
        /// In the menu, at most one action runs per frame, tested in this priority: left trigger,
        /// right trigger, DPad left, DPad right, A, then B. Each test compares this frame's pad[0]
        /// with oldPad[0], so a held input acts once rather than every frame. In Playing, only Back
        /// or Start is checked here; everything else is left to the lesson.
        /// </summary>
        public void update(Game1 game1) {

            if (state == State.Menu) {
                // A trigger counts only when it crosses 0.1 upward. Example: oldPad 0.05 and pad
                // 0.30 moves the group; on the next frame, with both at 0.30, nothing happens.
                if ((game1.pad[0].Triggers.Left > 0.1f && game1.oldPad[0].Triggers.Left <= 0.1f)) {
                    moveMajorState('l');
                }
                else if ((game1.pad[0].Triggers.Right > 0.1f && game1.oldPad[0].Triggers.Right <= 0.1f)) {
                    moveMajorState('r');
                }
                else if ((game1.pad[0].DPad.Left == ButtonState.Pressed && game1.oldPad[0].DPad.Left == ButtonState.Released) || game1.holdingLefttoLeft(0)) {
                    moveMinorState('l');
                }
                else if ((game1.pad[0].DPad.Right == ButtonState.Pressed && game1.oldPad[0].DPad.Right == ButtonState.Released) || game1.holdingLefttoRight(0)) {
                    moveMinorState('r');
                }
                else if (game1.pad[0].Buttons.A == ButtonState.Pressed && game1.oldPad[0].Buttons.A == ButtonState.Released) {
                    switch (majorState) {
                        case (MajorState.Kinetic):
                            startKineticTutorial(game1);
                            break;
                        case (MajorState.Survival):
                            startSurvivalTutorial(game1);
                            break;
                        case (MajorState.Bomb):
                            startBombTutorial(game1);
                            break;
                    }
                }
                else if (game1.pad[0].Buttons.B == ButtonState.Pressed && game1.oldPad[0].Buttons.B == ButtonState.Released) {
                    // Leaves the tutorials for the main menu. state stays Menu, so on return the
                    // selection screen shows again.
                    game1.gameState.generalState = GameState.GeneralState.mainMenu;
                    game1.mainMenu.set();
                }
            }

            else if (state == State.Playing) {

                // && binds tighter than ||, so each button's new-press pair is tested as a unit.
                // Sounds are stopped before returning to the menu, and the lesson gets no update
                // on that frame; the next A press calls set on it again.
                if (game1.pad[0].Buttons.Back == ButtonState.Pressed && game1.oldPad[0].Buttons.Back == ButtonState.Released || game1.pad[0].Buttons.Start == ButtonState.Pressed && game1.oldPad[0].Buttons.Start == ButtonState.Released) {
                    game1.sounds.stopAllSounds();
                    state = State.Menu;
                }
                else
                {
                    // Dispatch uses the same fields that chose the lesson in startKineticTutorial
                    // and its siblings; they cannot change while Playing, because moveMinorState
                    // and moveMajorState are only called from the Menu branch.
                    switch (majorState)
                    {
                        case (MajorState.Kinetic):
                            updateKineticTutorials(game1);
                            break;
                        case (MajorState.Survival):
                            updateSurvivalTutorials(game1);
                            break;
                        case (MajorState.Bomb):
                            updateBombTutorials(game1);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// In the menu, the group background is drawn and then the selected lesson's overlay on
        /// top, both stretched to fullRect with an untinted white color. While Playing, the lesson
        /// draws first, then the black outline, then the white text. When the caller's SpriteBatch
        /// draws in submission order, this keeps the text above the lesson and inside its outline.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, Game1 game1) {

            if (state == State.Menu) {
                switch (majorState) {
                    case (MajorState.Kinetic):
                        spriteBatch.Draw(kineticBackground, fullRect, Color.White);
                        if (kineticState == KineticState.kube) {
                            spriteBatch.Draw(kineticStruct.kubeOver, fullRect, Color.White);
                        }
                        else if (kineticState == KineticState.ship) {
                            spriteBatch.Draw(kineticStruct.shipOver, fullRect, Color.White);
                        }
                        else if (kineticState == KineticState.lasers) {
                            spriteBatch.Draw(kineticStruct.laserOver, fullRect, Color.White);
                        }
                        else if (kineticState == KineticState.aim) {
                            spriteBatch.Draw(kineticStruct.aimOver, fullRect, Color.White);
                        }
                        break;
                    case (MajorState.Survival):
                        spriteBatch.Draw(survivalBackground, fullRect, Color.White);
                        if (survivalState == SurvivalState.HealthGrab)
                        {
                            spriteBatch.Draw(survivalStruct.healthGrabOver, fullRect, Color.White);
                        }
                        else if (survivalState == SurvivalState.Block)
                        {
                            spriteBatch.Draw(survivalStruct.blockerOver, fullRect, Color.White);
                        }
                        else if (survivalState == SurvivalState.LaserBomb)
                        {
                            spriteBatch.Draw(survivalStruct.laserBombOver, fullRect, Color.White);
                        }
                        else if (survivalState == SurvivalState.PodBarrage)
                        {
                            spriteBatch.Draw(survivalStruct.podSwarmOver, fullRect, Color.White);
                        }
                        else if (survivalState == SurvivalState.Revive)
                        {
                            spriteBatch.Draw(survivalStruct.reviveOver, fullRect, Color.White);
                        }
                        else if (survivalState == SurvivalState.Explode)
                        {
                            spriteBatch.Draw(survivalStruct.explodeOver, fullRect, Color.White);
                        }
                        else if (survivalState == SurvivalState.Shield)
                        {
                            spriteBatch.Draw(survivalStruct.shieldOver, fullRect, Color.White);
                        }

                        break;
                    case (MajorState.Bomb):
                        spriteBatch.Draw(bombBackground, fullRect, Color.White);
                        // The branches are exclusive, so testing RedBomb before GreenBomb does not
                        // change which overlay appears.
                        if (bombState == BombState.RedBomb) {
                            spriteBatch.Draw(bombStruct.redOver, fullRect, Color.White);
                        }
                        else if (bombState == BombState.GreenBomb) {
                            spriteBatch.Draw(bombStruct.greenOver, fullRect, Color.White);
                        }
                        else if (bombState == BombState.SlowMotion) {
                            spriteBatch.Draw(bombStruct.slowMotionOver, fullRect, Color.White);
                        }
                        break;
                }
            }

            // A separate if rather than else-if; state has one value, and nothing in draw changes
            // it, so only one of the two blocks runs per call.
            if (state == State.Playing) {
                switch (majorState) {
                    case (MajorState.Kinetic):
                        switch (kineticState) {
                            case (KineticState.kube):
                                kineticTutorials.kubeMode.draw(spriteBatch, game1);
                                // The outline must come before the white DrawString at the same
                                // position; reversing them would cover the white text in black.
                                drawTextBackground(spriteBatch, textPosition, kineticStruct.kubeText);
                                spriteBatch.DrawString(font, kineticStruct.kubeText, textPosition, Color.White);
                                break;
                            case (KineticState.ship):
                                kineticTutorials.shipMode.draw(spriteBatch, game1);
                                drawTextBackground(spriteBatch, textPosition, kineticStruct.shipText);
                                spriteBatch.DrawString(font, kineticStruct.shipText, textPosition, Color.White);
                                break;
                            case (KineticState.lasers):
                                kineticTutorials.laserMode.draw(spriteBatch, game1);
                                drawTextBackground(spriteBatch, textPosition, kineticStruct.laserText);
                                spriteBatch.DrawString(font, kineticStruct.laserText, textPosition, Color.White);
                                break;
                            case (KineticState.aim):
                                kineticTutorials.aimMode.draw(spriteBatch, game1);
                                drawTextBackground(spriteBatch, textPosition, kineticStruct.aimText);
                                spriteBatch.DrawString(font, kineticStruct.aimText, textPosition, Color.White);
                                break;
                        }
                        break;
                    case (MajorState.Survival):
                        switch (survivalState)
                        {
                            case (SurvivalState.HealthGrab):
                                survivalTutorials.healthGrabTutorial.draw(spriteBatch, game1);
                                drawTextBackground(spriteBatch, textPosition, survivalStruct.healthGrabText);
                                spriteBatch.DrawString(font, survivalStruct.healthGrabText, textPosition, Color.White);
                                break;
                            case (SurvivalState.Block):
                                survivalTutorials.blockerTutorial.draw(spriteBatch, game1);
                                drawTextBackground(spriteBatch, textPosition, survivalStruct.blockerText);
                                spriteBatch.DrawString(font, survivalStruct.blockerText, textPosition, Color.White);
                                break;
                            case (SurvivalState.LaserBomb):
                                survivalTutorials.laserBombTutorial.draw(spriteBatch, game1);
                                drawTextBackground(spriteBatch, textPosition, survivalStruct.laserBombText);
                                spriteBatch.DrawString(font, survivalStruct.laserBombText, textPosition, Color.White);
                                break;
                            case (SurvivalState.PodBarrage):
                                survivalTutorials.podSwarmTutorial.draw(spriteBatch, game1);
                                drawTextBackground(spriteBatch, textPosition, survivalStruct.podSwarmText);
                                spriteBatch.DrawString(font, survivalStruct.podSwarmText, textPosition, Color.White);
                                break;
                            case (SurvivalState.Revive):
                                survivalTutorials.reviveTutorial.draw(spriteBatch, game1);
                                drawTextBackground(spriteBatch, textPosition, survivalStruct.reviveText);
                                spriteBatch.DrawString(font, survivalStruct.reviveText, textPosition, Color.White);
                                break;
                            case (SurvivalState.Explode):
                                survivalTutorials.explodeTutorial.draw(spriteBatch, game1);
                                drawTextBackground(spriteBatch, textPosition, survivalStruct.explodeText);
                                spriteBatch.DrawString(font, survivalStruct.explodeText, textPosition, Color.White);
                                break;
                            case (SurvivalState.Shield):
                                survivalTutorials.shieldTutorial.draw(spriteBatch, game1);
                                drawTextBackground(spriteBatch, textPosition, survivalStruct.shieldText);
                                spriteBatch.DrawString(font, survivalStruct.shieldText, textPosition, Color.White);
                                break;
                        }
                        break;
                    case (MajorState.Bomb):
                        switch (bombState) {
                            case (BombState.GreenBomb):
                                bombTutorials.greenBombMode.draw(spriteBatch, game1);
                                drawTextBackground(spriteBatch, textPosition, bombStruct.greenText);
                                spriteBatch.DrawString(font, bombStruct.greenText, textPosition, Color.White);
                                break;
                            case (BombState.RedBomb):
                                bombTutorials.redBombMode.draw(spriteBatch, game1);
                                drawTextBackground(spriteBatch, textPosition, bombStruct.redText);
                                spriteBatch.DrawString(font, bombStruct.redText, textPosition, Color.White);
                                break;
                            case (BombState.SlowMotion):
                                bombTutorials.slowMotionMode.draw(spriteBatch, game1);
                                drawTextBackground(spriteBatch, textPosition, bombStruct.slowMotionText);
                                spriteBatch.DrawString(font, bombStruct.slowMotionText, textPosition, Color.White);
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Draws eight black copies of the text around back, leaving the centre for the white text
        /// drawn afterwards. Tracing the steps, the copies sit at offsets (-2,0), (-1,-1), (-1,1),
        /// (2,0), (1,-1), (1,1), (0,2) and (0,-2), a diamond of radius two. With textPosition
        /// 128,80 the first copy is at 126,80 and the last at 128,78.
        /// </summary>
        public void drawTextBackground(SpriteBatch spriteBatch, Vector2 back, string text) {
            // back is a copy, so these running adjustments only move this method's local position;
            // each change is relative to the previous copy, not to the original point.
            back.X -= 2;
            spriteBatch.DrawString(font, text, back, Color.Black);
            back.X += 1;
            back.Y -= 1;
            spriteBatch.DrawString(font, text, back, Color.Black);
            back.Y += 2;
            spriteBatch.DrawString(font, text, back, Color.Black);
            back.Y -= 1;
            back.X += 3;
            spriteBatch.DrawString(font, text, back, Color.Black);
            back.Y -= 1;
            back.X -= 1;
            spriteBatch.DrawString(font, text, back, Color.Black);
            back.Y += 2;
            spriteBatch.DrawString(font, text, back, Color.Black);
            back.Y += 1;
            back.X -= 1;
            spriteBatch.DrawString(font, text, back, Color.Black);
            // Jumps from +2 to -2 on Y and skips the centre offset, which the caller fills with
            // the white text.
            back.Y -= 4;
            spriteBatch.DrawString(font, text, back, Color.Black);
        }
    }
}
