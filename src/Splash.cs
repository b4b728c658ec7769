using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;

namespace Kinetic_Kube_S_Xbox
{
    // Splash class.
    // This class controls rendering for each of the splash screens as well
    // as the title screen. The splash is broken down into 3 states: one, two, and
    // three. Not all elements in this class are rendered/updated throughout each state,
    // rather some elements may be updated in state one and not updated in state two, etc.
    public class Splash
    {
        public Rectangle fullRect;  // the entire screen of 1280, 720

        public Color whiteColor;    // not really needed I don't think.  Hm, might be good to get rid of.

        // This is the first splash screen (studio logo)
        public One one;

        // This is the second splash screen (Microsoft with slogan)
        public Two two;

        // This is the third splash screen, the main title screen
        public Three three;

        /// <summary>
        /// first is the warning screen from VeryFirst. one, two and three follow it in order, and
        /// each state moves only forward.
        /// </summary>
        public enum State { first, one, two, three };
        public State state;

        /// <summary>
        /// In updateOne and updateTwo, loading leads to doneLoading, then to standby, where the
        /// fading happens.
        /// </summary>
        public enum LoadState { verybeginning, standby, loading, doneLoading };
        public LoadState loadState; // Used to start loading the assets of the splash between screen one and two

        public float backAlpha; // When the title screen loads, waiting for the player to press start, this alpha value is used to show the "background".

        public struct VeryFirst
        {
            public Texture2D texture;

            public int timer;
            public int timerCap;
            public bool on;     // Not really used I believe, but isn't harmful to leave here either.

            // Loads this first splash screen
            public void load(ContentManager content)
            {
                on = true;
                texture = content.Load<Texture2D>("Splash\\warning");
                timer = 0;
                timerCap = 290;
            }


            // Updates the first splash screen.
            // Returns true once it's completed, for a quick switch over.
            public bool update()
            {
                // Returns true on the 291st call: 290 calls raise the timer from 0 to 290, and the
                // next call resets it. That is about 4.8 seconds at 60 updates per second.
                if (timer < timerCap)
                    timer++;
                else
                {
                    on = false;
                    timer = 0;
                    return true;
                }

                return false;
            }
        }
        public VeryFirst veryFirst;

        public int firstScreenTimer = 2;

        public struct One
        {
            public Texture2D texture;

            public int alpha;
            public int fader;
        }


        public struct Two
        {
            public Texture2D texture;

            public int alpha;
            public int fader;
        }


        public struct Three
        {
            public Texture2D background;
            public Texture2D titleBack;
            public Texture2D leftLaser;
            public Rectangle leftLaserRect;
            public Texture2D rightLaser;
            public Rectangle rightLaserRect;
            public int laserSpeed;

            public bool playerSelected;
            
            public Texture2D pressStart;
            public Texture2D beam;
            public Texture2D title;

            public float titleAlpha;
            public bool titleAlphaBool;

            public int titleAlphaFader;
            public int minTitleAlpha;
            public int maxTitleAlpha;
        }


        // Starts the process of loading everything.
        public void load(ContentManager content)
        {
            // Every splash texture is stretched to this 1280 by 720 rectangle.
            fullRect = new Rectangle(0, 0, 1280, 720);

            loadState = LoadState.verybeginning;

            whiteColor = Color.White;

            // Start off at the beginning (surprised?)
            state = State.first;


            // Load the very first of the splash screen
            veryFirst = new VeryFirst();
            // VeryFirst is a struct, so load and update have to be called on this field itself.
            // Calling them on a copy would lose the timer and texture.
            veryFirst.load(content);

            one = new One();
            one.texture = content.Load<Texture2D>("Splash\\firstScreen");
            one.alpha = 255;
            one.fader = 4;

            backAlpha = 255;
        }


        // Updates what's happening on the Splash screen, depending on what state it's on
        public void updateSplash(Game1 game1)
        {
            switch(state)
            {
                case State.first: if(veryFirst.update())
                                  {
                                      // Music and sounds are created only once the warning screen
                                      // ends. The radio call below needs game1.music to already
                                      // exist.
                                      game1.music = new Music();
                                      game1.music.load(game1.Content);
                                      game1.sounds = new Sounds();
                                      game1.sounds.loadFirst(game1.Content);
                                      state = State.one;

                                      game1.sounds.ralbevik.radio.play(game1.music);
                                  }
                                  break;

                case State.one:   updateOne(game1);
                                  break;
                                  
                case State.two: updateTwo(game1);
                                break;

                case State.three: updateThree(game1);
                                    break;
            }
        }


        // Updates what occurs in splash state 1 (studio splash)
        public void updateOne(Game1 game1)
        {
            // Load everything in the background before the firstScreenTimer starts
            if (loadState == LoadState.verybeginning)
            {
                

                // The heavy loading waits one more update, so the studio splash gets drawn at
                // least once before the frame that stalls on loading.
                loadState = LoadState.loading;
            }

            else if (loadState == LoadState.loading)
            {
                // Everything in this branch loads within a single update. Once it finishes, the
                // standby branch takes over and the load never repeats.
                game1.exit = new ExitGame();
                game1.exit.load(game1.Content);
            
                game1.aiming = new Aiming();
                game1.aiming.load(game1.Content);

                game1.planet = new Planet();
                game1.planet.load(game1.Content);

                game1.purpleKube = new PurpleKube();
                game1.purpleKube.load(game1.Content);

                game1.multiPlayerKinetic = new MultiPlayerKinetic();
                game1.multiPlayerKinetic.load(game1.Content);

                game1.chooseControllers = new ChooseControllers();
                game1.chooseControllers.load(game1.Content);

                game1.bigBomb = new BigBomb();
                game1.bigBomb.load(game1.Content);

                game1.decisionMaker = new DecisionMaker();
                game1.decisionMaker.load(game1.Content);

                game1.bombs = new Bombs();
                game1.bombs.load(game1.Content);

                game1.experience = new Experience();
                game1.experience.load(game1.Content);

                game1.preGame = new PreGame();
                game1.preGame.load(game1.Content);

                game1.ships = new Ships();
                game1.ships.load(game1.Content);

                game1.enemy = new Enemy();
                game1.enemy.load(game1.Content);

                game1.score = new Score();
                game1.score.load(game1.Content);

                game1.psychic = new Psychic();
                game1.psychic.load(game1.Content);

                game1.laserBeam = new LaserBeam();
                game1.laserBeam.load(game1.Content);

                game1.background = new Background();
                game1.background.load(game1.Content);

                game1.buildings = new Buildings();
                game1.buildings.load(game1.Content);

                game1.kube = new KineticKube();
                game1.kube.load(game1.Content);

                game1.singleSurvival = new SingleSurvival();
                game1.singleSurvival.load(game1.Content);

                game1.singleJump = new SingleJump();
                game1.singleJump.load(game1.Content);

                game1.singleKinetic = new SingleKinetic();
                game1.singleKinetic.load(game1.Content);

                

                game1.options = new Options();
                game1.options.load(game1.Content);

                game1.extras = new Extras();
                game1.extras.load(game1.Content);

                game1.howTo = new HowTo();
                game1.howTo.load(game1.Content);

                two = new Two();
                two.texture = game1.Content.Load<Texture2D>("Splash\\secondScreen");
                two.alpha = 255;
                two.fader = 4;

                loadState = LoadState.doneLoading;
            }
            else if (loadState == LoadState.doneLoading)
                loadState = LoadState.standby;
            else
            {
                // Counts down from 2, so the fade starts a few updates after loading ends rather
                // than on the same frame.
                if (firstScreenTimer > 0)
                    firstScreenTimer--;
                else
                {
                    // Fade out the first title splash
                    for (int i = 0; i < one.fader; i++)
                        if (one.alpha > 0)
                            one.alpha--;
                        else
                        {
                            // Any exception from setting the volume is swallowed, so a failure
                            // here can't stop the switch to state two.
                            try
                            {
                                MediaPlayer.Volume = 0.7f; // At this moment, we know what the volume is.
                            }
                            catch
                            { }

                            // Starts the menu music
                            game1.music.playMenu();

                            // Setting loading here makes updateTwo load the second batch on its
                            // very first call. It also keeps that batch off the frames of the
                            // first fade.
                            loadState = LoadState.loading;
                            
                            state = State.two;
                            break;
                        }
                }
            }
        }


        // Updates what occurs in splash state 2 (Microso splash)
        public void updateTwo(Game1 game1)
        {
            if (loadState == LoadState.loading)
            {
                // This stuff loaded before... it was in the previous state, don't remember why it was there.
                // It's up here for now.
                game1.theTheater = new TheTheater();
                game1.theTheater.load(game1.Content);

                game1.sounds.loadSecond(game1.Content);

                game1.multiSurvival = new MultiSurvival();
                game1.multiSurvival.load(game1.Content);

                game1.blockers = new Blockers();
                game1.blockers.load(game1.Content);

                game1.healthGrab = new HealthGrab();
                game1.healthGrab.load(game1.Content);

                game1.pod = new Pod();
                game1.pod.load(game1.Content);

                game1.planes = new Planes();
                game1.planes.load(game1.Content);

                game1.numbers = new Numbers();
                game1.numbers.load(game1.Content);

                // Load in last because we don't want to load it far before it's used, causing a delay
                game1.revive = new Revive();
                game1.revive.load(game1.Content);

                // Load the main menu in the background
                game1.mainMenu = new MainMenu();
                game1.mainMenu.load(game1.Content);

                three = new Three();
                three.background = game1.Content.Load<Texture2D>("Background\\background");
                three.titleBack = game1.Content.Load<Texture2D>("Splash\\spTitleBack");
                three.leftLaser = game1.Content.Load<Texture2D>("Splash\\spLeftLaser");
                three.rightLaser = game1.Content.Load<Texture2D>("Splash\\spRightLaser");
                three.pressStart = game1.Content.Load<Texture2D>("Splash\\spPressStart");
                three.beam = game1.Content.Load<Texture2D>("Splash\\spBeam");

                game1.tutorials = new Tutorials();
                game1.tutorials.load(game1.Content);

                three.title = game1.Content.Load<Texture2D>("Splash\\spTitle");
                three.titleAlpha = 0;
                three.titleAlphaBool = true;
                three.titleAlphaFader = 4;
                // The title never fades below 60, so it stays faintly visible between blinks.
                three.minTitleAlpha = 60;
                three.maxTitleAlpha = 255;


                // Rectangle is a struct, so each laser gets its own copy of fullRect. Moving X
                // changes only the laser, never fullRect.
                three.leftLaserRect = fullRect;
                three.rightLaserRect = fullRect;
                // The lasers start 152 pixels off centre and close one pixel per update each. They
                // meet at X = 0 after 152 updates.
                three.leftLaserRect.X = -152;
                three.rightLaserRect.X = 152;
                three.laserSpeed = 1;

                // The trial flag is captured once, while the title screen loads.
                if (Guide.IsTrialMode)
                    game1.trialOn = true;
                else
                    game1.trialOn = false;
                three.playerSelected = false;

                loadState = LoadState.doneLoading;
            }
            else if (loadState == LoadState.doneLoading)
                loadState = LoadState.standby;

            else
            {
                // Fade out the crappy splash screen
                for (int i = 0; i < one.fader; i++)
                    if (two.alpha > 0)
                        two.alpha--;
                    else
                    {
                        state = State.three;
                        break;
                    }
            }
        }


        // This was originally named just "update", but renamed to this since for updating
        // the splash itself (stripped from the main update).
        public bool updateThree(Game1 game1)
        {
            for (int i = 0; i < three.laserSpeed; i++)
            {
                // Open up the lasers to either full extent, or partway to beam during laser splash
                // commercial thing.
                if (three.leftLaserRect.X != 0)
                {
                    three.leftLaserRect.X++;
                    three.rightLaserRect.X--;
                }
                else
                    break;
            }

            // Start is only polled once the lasers have fully opened. draw uses the same test to
            // show the beam, title and press-start prompt.
            if (three.leftLaserRect.X == 0)
            {
                if (!three.playerSelected)
                {
                    // While no one has been chosen, controller assignments and every padAlive flag
                    // are cleared again on each update.
                    game1.chooseControllers.controllerCenter.resetAll(5);
                    for (int i = 0; i < 4; i++)
                        game1.padAlive[i] = false;

                    // Get the player who's pressing start and make him the main player.
                    for (int i = 0; i <= 3; i++)
                    {
                        // pad[0] is reused as a scratch slot for each pad in turn. The
                        // lowest-numbered pad holding Start wins, and the loop stops there.
                        game1.padAlive[0] = false;
                        game1.pad[0] = GamePad.GetState((PlayerIndex)i);
                        if (game1.pad[0].Buttons.Start == ButtonState.Pressed)
                        {
                            game1.score.playerHasChangedTheirName = false;

                            game1.chooseControllers.controllerCenter.changeCenter(0, (PlayerIndex)i);

                            game1.padAlive[0] = true;

                            game1.playerIndex[0] = (PlayerIndex)i;

                            game1.gameState.generalState = GameState.GeneralState.mainMenu;
                            game1.mainMenu.set();

                            game1.setBigVibration((PlayerIndex)i, 1f);

                            game1.score.storageManager.chooseADevice(game1.playerIndex[0]);

                            // Get the gamertag.
                            try
                            {
                                // If no profile is signed in on that pad, reading the gamertag
                                // fails. The catch then falls back to the guest name.
                                SignedInGamer gamer = Gamer.SignedInGamers[(PlayerIndex)i];
                                game1.score.playersName = gamer.Gamertag;
                            }
                            catch
                            {
                                game1.score.playersName = "Guest Player";
                            }

                            break;
                        }
                    }
                }

                // Update the title's alpha depending on what state
                updateTitleAlpha();
            }




            // Always returns true.
            return true;
        }
        
        
        // Updates the alpha for Three's title while it blinks
        public void updateTitleAlpha()
        {
            if (three.titleAlphaBool)
            {
                // The title brightens at twice its dimming speed, 8 versus 4 per update. It takes
                // about 32 updates to climb from 0 to 255 and about 49 to drop from 255 to 60.
                for (int i = 0; i < three.titleAlphaFader * 2; i++)
                {
                    // The direction flips on the first step that finds alpha at its limit, and the
                    // rest of that update's steps are skipped.
                    if (three.titleAlpha < three.maxTitleAlpha)
                        three.titleAlpha++;
                    else
                    {
                        three.titleAlphaBool = false;
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < three.titleAlphaFader; i++)
                {
                    if (three.titleAlpha > three.minTitleAlpha)
                        three.titleAlpha--;
                    else
                    {
                        three.titleAlphaBool = true;
                        break;
                    }
                }
            }
        }
        
        // Draws the splash
        public void draw(SpriteBatch spriteBatch)
        {
            switch (state)
            {
                case State.first: spriteBatch.Draw(veryFirst.texture, fullRect, Color.White);
                                  break;

                // Alpha runs from 0 to 255, and dividing by 255f turns it into the 0 to 1 factor
                // used to scale the colour. For example, 128 gives about 0.5.
                case State.one: spriteBatch.Draw(one.texture, fullRect, whiteColor * (one.alpha / 255f));
                                break;

                case State.two: spriteBatch.Draw(two.texture, fullRect, whiteColor * (two.alpha / 255f));
                                break;

                // backAlpha is set to 255 in load, so the background starts fully opaque.
                case State.three: spriteBatch.Draw(three.background, fullRect, whiteColor * (backAlpha / 255f));
                                  spriteBatch.Draw(three.titleBack, fullRect, Color.White);

                                  // The beam is drawn before the lasers so they overlap it. The
                                  // title and prompt are drawn after the lasers so they sit on
                                  // top.
                                  if (three.leftLaserRect.X == 0)
                                      spriteBatch.Draw(three.beam, fullRect, Color.White);

                                  spriteBatch.Draw(three.leftLaser, three.leftLaserRect, Color.White);
                                  spriteBatch.Draw(three.rightLaser, three.rightLaserRect, Color.White);

                                  if (three.leftLaserRect.X == 0)
                                  {
                                      spriteBatch.Draw(three.title, fullRect, whiteColor * (three.titleAlpha / 255f));
                                      spriteBatch.Draw(three.pressStart, fullRect, Color.White);
                                  }

                                  break;
            }
        }
    }
}
