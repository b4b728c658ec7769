/*
 * Runs the game loop as a state machine. The constructor asks for a 1280x720 full-screen back
 * buffer. LoadContent sets up four per-controller slots and creates the state holder and the
 * splash screen. Update and Draw then switch on gameState.generalState and hand each frame to one
 * screen object, or to the theTheater overlay while its pauseGame flag is set. In each input mode
 * the current GamePadState goes into pad, the screen compares it with oldPad, and pad is then
 * copied into oldPad. After the switch, stick repeat counters are cleared for centred sticks and
 * rumble is decayed. Each screen field must be assigned before gameState enters its mode, because
 * Update and Draw call it with no null check.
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
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        //gamerservices for highscores
        GamerServicesComponent gamerServices;

        /// <summary>
        /// Created in the constructor. XNA looks for a GraphicsDeviceManager made there when it
        /// creates the device that GraphicsDevice and Draw use.
        /// </summary>
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Created in LoadContent. Draw wraps every screen in one Begin/End pair, so screens only
        /// issue Draw calls and must not call Begin or End themselves.
        /// </summary>
        SpriteBatch spriteBatch;

        /// <summary>
        /// Slot i is read from controller playerIndex[i]. A button counts as newly pressed only
        /// when pad shows Pressed and oldPad shows Released, so oldPad must be copied from pad
        /// after the screen has read input in the same frame.
        /// </summary>
        public GamePadState[] pad,oldPad;

        /// <summary>
        /// Current rumble strength per slot. setBigVibration sets it, and decreaseVibration lowers
        /// it by 0.05 each Update until it reaches 0, when the motors are stopped.
        /// </summary>
        public float[] vibrationFloat;

        //player indexer
        public PlayerIndex[] playerIndex;

        //bool to determine if player is alive or not
        public bool[] padAlive;

        //extra classes
        public ExitGame exit;
        public TheTheater theTheater;
        public Tutorials tutorials;
        public Sounds sounds;
        public Aiming aiming;
        public Planet planet;
        public PurpleKube purpleKube;
        public MultiPlayerKinetic multiPlayerKinetic;
        public ChooseControllers chooseControllers;
        public MultiSurvival multiSurvival;
        public BigBomb bigBomb;
        public Blockers blockers;
        public HealthGrab healthGrab;
        public DecisionMaker decisionMaker;
        public Pod pod;
        public Planes planes;
        public Experience experience;
        public PreGame preGame;
        public Numbers numbers;
        public Score score;
        public saveLoadFour storageSaveLoad;

        //active classes
        public Buildings buildings;
        public KineticKube kube;
        public SingleKinetic singleKinetic;
        public SingleSurvival singleSurvival;
        public SingleJump singleJump;
        public GameState gameState;
        public Splash splash;
        public MainMenu mainMenu;
        public Extras extras;
        public HowTo howTo;
        public Options options;
        public Music music;
        public Background background;
        public LaserBeam laserBeam;
        public Psychic psychic;
        public Enemy enemy;
        public Ships ships;
        public Revive revive;
        public Bombs bombs;

        /// <summary>
        /// Starts true. The only place shown that sets it false is Update, once the Guide reports
        /// the game is not in trial mode, and nothing sets it back. The exit screen is drawn only
        /// while it stays true.
        /// </summary>
        public bool trialOn = true;

        //joystickint 
        public int[] joystickInt;
        /// <summary>
        /// Per-player countdowns for the right stick (joystickIntR) and left stick (joystickInt).
        /// While a countdown is above zero, the holding methods for that stick return false and
        /// decrement it.
        /// </summary>
        public int[] joystickIntR;
        /// <summary>
        /// Repeat delay in calls to a holding method. It drops by one per call, not per frame, so
        /// at XNA's default 60 updates per second a stick held and polled once a frame repeats
        /// about once a second.
        /// </summary>
        public int joystickIntCap = 60;


        /// <summary>
        /// Gates setBigVibration and is passed to the options screens so they can show its state.
        /// Turning it off does not stop a rumble already running; decreaseVibration still ends it.
        /// </summary>
        public bool vibrationOn = true;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);

            //set resolution to 1280 x 720
            graphics.PreferredBackBufferHeight = 720;
            graphics.PreferredBackBufferWidth = 1280;

            //set fullscreen
            graphics.IsFullScreen = true;

            graphics.ApplyChanges();
            // Content names resolve under this folder, so Share's "Share\\shareScreen" loads from
            // Content/Share.
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            // In XNA, base.Initialize calls LoadContent. LoadContent therefore runs before the
            // gamer services component below is added.
            base.Initialize();

            gamerServices = new GamerServicesComponent(this);
            Components.Add(gamerServices);
            // The component is initialized by hand right after it is added, and before the first
            // Update uses the Guide.
            gamerServices.Initialize();
        }

        protected override void LoadContent()
        {
            //the spriteBatch what draws everything into a batch and then onto the screen
            spriteBatch = new SpriteBatch(GraphicsDevice);

            //initialize the players alive
            padAlive = new bool[4];

            // All four strengths start at zero, so decreaseVibration does nothing until
            // setBigVibration sets one.
            vibrationFloat = new float[4];

            //loads the game state
            loadGameState();

            //loads the splash class
            loadSplash();




            //initialize the joysticks
            joystickInt = new int[4];
            // Counters start at zero, so the first stick push after load fires at once.
            joystickIntR = new int[4];



            //load the pad and index
            playerIndex = new PlayerIndex[4];
            pad = new GamePadState[4];
            // pad and oldPad start as default states for all four slots. resetLeftJoyStick and
            // resetRightJoyStick read them every frame, even for slots never polled.
            oldPad = new GamePadState[4];

            //initialize all the values
            for (int i = 0; i < 4; i++)
            {
                // Every slot starts not alive and mapped to controller one. Multiplayer polling
                // and rumble ignore a slot until padAlive is set for it.
                padAlive[i] = false;
                joystickInt[i] = 0;
                joystickIntR[i] = 0;
                playerIndex[i] = PlayerIndex.One;
            }
        }

        //initializes the gameState
        public void loadGameState()
        {
            // Replaces the state holder with a fresh instance each call and loads its starting
            // state.
            gameState = new GameState();
            gameState.loadGeneralState();
        }

        //initializes the splash screen
        public void loadSplash()
        {
            splash = new Splash();
            // The splash screen loads its content right away, because it is the only screen this
            // class creates itself.
            splash.load(Content);
        }

        protected override void UnloadContent()
        {
        }

        protected override void Update(GameTime gameTime)
        {
            //deactivate trial mode as long as no trial
            if (trialOn)
            {
                // Runs only while trialOn. The check is skipped while the Guide overlay is
                // showing. Any exception is swallowed, and since trialOn stays true the check is
                // simply tried again next frame.
                try
                {
                    //if not visisble
                    if (!Guide.IsVisible)
                    {
                        //check if it's trial mode
                        if (!Guide.IsTrialMode)
                        {
                            trialOn = false;
                        }
                    }
                }
                catch
                {
                }
            }

            //get the gamestape and update
            switch (gameState.generalState)
            {
                //-----------------SPLASH SCREEN------------------
                case GameState.GeneralState.splash:
                    splash.updateSplash(this);
                    break;
                //------------TUTORIALS--------------
                case GameState.GeneralState.tutorial:
                    //update gamepad
                    pad[0] = GamePad.GetState(playerIndex[0]);

                    //update tutorials
                    tutorials.update(this);

                    //update theater
                    if (tutorials.state == Tutorials.State.Menu)
                        theTheater.updateTutorials(this, gameTime);

                    //update oldPad
                    oldPad[0] = pad[0];
                    break;
                //-----------------MAIN MENU---------------------
                case GameState.GeneralState.mainMenu:
                    //update gamepad
                    pad[0] = GamePad.GetState(playerIndex[0]);

                    //update the pause if paused
                    if (theTheater.pauseGame)
                        theTheater.updateConversion(this, gameTime);
                    else
                        mainMenu.update(this);

                    //update oldpad
                    oldPad[0] = pad[0];
                    break;
                //--------------SINGLE PLAYER KINETIC----------
                case GameState.GeneralState.singlePlayerKinetic:
                    //update gamepad
                    pad[0] = GamePad.GetState(playerIndex[0]);

                    //pause the game
                    if (theTheater.pauseGame)
                        theTheater.updateConversion(this, gameTime);
                    else
                        singleKinetic.update(this);

                    //update oldpad
                    oldPad[0] = pad[0];

                    //load and save a file
                    score.storageManager.SaveGameSK(score, this);
                    score.storageManager.LoadGameSK(score, this);

                    break;
                //--------------MULTI PLAYER KINETIC----------
                case GameState.GeneralState.multiKinetic:
                    //update gamepad as long as player alive
                    for (int i = 0; i < 4; i++)
                    {
                        // Only alive slots are polled. A slot that is not alive keeps its previous
                        // pad, and the stick resets below still read it.
                        if (padAlive[i])
                            pad[i] = GamePad.GetState(playerIndex[i]);
                    }

                    //pause the game
                    if (theTheater.pauseGame)
                        theTheater.updateConversion(this, gameTime);
                    else
                        multiPlayerKinetic.update(this);

                    //update oldpad
                    for (int i = 0; i < 4; i++)
                    {
                        if (padAlive[i])
                            oldPad[i] = pad[i];
                    }

                    //load and save a file
                    if (multiPlayerKinetic.state == MultiPlayerKinetic.State.preGame)
                    {
                        score.storageManager.SaveGameSK(score, this);
                        score.storageManager.LoadGameSK(score, this);
                    }


                    break;
                //--------------SINGLE PLAYER SURVIVAL----------
                case GameState.GeneralState.singlePlayerSurvival:
                    //update gamepad
                    pad[0] = GamePad.GetState(playerIndex[0]);

                    //pause the game
                    if (theTheater.pauseGame)
                        theTheater.updateConversion(this, gameTime);
                    else
                        singleSurvival.update(this);

                    //update oldpad
                    oldPad[0] = pad[0];

                    //load & save a file
                    if (singleSurvival.state == SingleSurvival.State.preGame)
                    {
                        // Survival modes write the SK file and the survival file, then read both
                        // back. A load therefore always follows the matching save in the same
                        // frame.
                        score.storageManager.SaveGameSK(score, this);
                        score.storageManager.SaveGameSingleSurvival(score, this);
                        score.storageManager.LoadGameSK(score, this);
                        score.storageManager.LoadGameSingleSurvival(score, this);
                    }

                    break;
                //--------------MULTI PLAYER SURVIVAL----------
                case GameState.GeneralState.multiSurvival:
                    //update gamepad
                    for (int i = 0; i < 4; i++)
                    {
                        if(padAlive[i])
                        pad[i] = GamePad.GetState(playerIndex[i]);
                    }
                    //pause the game
                    if (theTheater.pauseGame)
                        theTheater.updateConversion(this, gameTime);
                    else
                        multiSurvival.update(this);

                    //update oldpad
                    for (int i = 0; i < 4; i++)
                    {
                        if(padAlive[i])
                        oldPad[i] = pad[i];
                    }

                    //load & save a file
                    if (multiSurvival.state == MultiSurvival.State.preGame)
                    {
                        score.storageManager.SaveGameSK(score, this);
                        score.storageManager.SaveGameSingleSurvival(score, this);
                        score.storageManager.LoadGameSK(score, this);
                        score.storageManager.LoadGameSingleSurvival(score, this);
                    }

                    break;
                //--------------SINGLE PLAYER Jump----------
                case GameState.GeneralState.singlePlayerJump:
                    //update gamepad
                    pad[0] = GamePad.GetState(playerIndex[0]);

                    //pause the game
                    if (theTheater.pauseGame)
                        theTheater.updateConversion(this, gameTime);
                    else
                        singleJump.update(this);

                    //update oldpad
                    oldPad[0] = pad[0];

                    
                    //load & save a file
					   if (singleJump.state == SingleJump.State.preGame)
					   {
						   // Jump mode pairs the SK file with the jump file, in the same
						   // save-then-load order.
						   score.storageManager.SaveGameSK(score, this);
                           score.storageManager.SaveGameJump(score, this);
						   score.storageManager.LoadGameSK(score, this);
                           score.storageManager.LoadGameJump(score, this);
					   }
                        
                    break;
                //--------------EXIT GAME------------
                case GameState.GeneralState.exit:
                    //update gamepad
                    pad[0] = GamePad.GetState(playerIndex[0]);

                    //pause the game
                    if (theTheater.pauseGame)
                        theTheater.updateConversion(this, gameTime);
                    else
                        exit.update(this);

                    //update oldpad
                    oldPad[0] = pad[0];

                    break;
                //--------------OPTIONS-------------
                case GameState.GeneralState.options:
                    //update gamepad
                    pad[0] = GamePad.GetState(playerIndex[0]);

                    // Options and How To have no pause overlay check, so theTheater is neither
                    // updated nor drawn there.
                    options.updateOptions(this);

                    //update oldpad
                    oldPad[0] = pad[0];

                    break;
                //--------------HOW TO------------
                case GameState.GeneralState.howToPlay:
                    //update gamepad
                    pad[0] = GamePad.GetState(playerIndex[0]);

                    howTo.update(this);

                    //update oldpad
                    oldPad[0] = pad[0];

                    break;
                //--------------EXTRAS-------------
                case GameState.GeneralState.extra:
                    
                    // Extras reloads SK before updating the screen, then reloads SK, jump and
                    // survival afterwards. It only reads files and never saves here.
                    score.storageManager.LoadGameSK(score, this);

                    //update gamepad
                    pad[0] = GamePad.GetState(playerIndex[0]);

                    extras.update(this);

                    //update oldpad
                    oldPad[0] = pad[0];
            		score.storageManager.LoadGameSK(score, this);
            		score.storageManager.LoadGameJump(score, this);
                    score.storageManager.LoadGameSingleSurvival(score, this);

                    break;
            }

            //to make sure the stiff joystick stuff doesn't stay in the game
            resetLeftJoyStick();
            resetRightJoyStick();

            //decrease the vibration over time
            decreaseVibration();

            // Runs the components' Update, including the gamer services component.
            base.Update(gameTime);
        }

        /// <summary>
        /// Returns true at most once per joystickIntCap calls while the right stick is held past
        /// 0.1 downward. For example, with Y = -0.5 and counter 0 it sets 60 and returns true. The
        /// next 60 calls count down to 0 and return false, and the 61st fires again. All four
        /// right-stick directions share one counter, so firing one blocks the others, and two calls
        /// in a frame drain it twice as fast.
        /// </summary>
        public bool holdingRightToDown(int playerInt)
        {
            if (joystickIntR[playerInt] > 0)
                joystickIntR[playerInt]--;
            else
            {
                if (pad[playerInt].ThumbSticks.Right.Y < -0.1f)
                {
                    joystickIntR[playerInt] = joystickIntCap;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same rule as holdingRightToDown, for right stick Y above 0.1.
        /// </summary>
        public bool holdingRightToUp(int playerInt)
        {
            if (joystickIntR[playerInt] > 0)
                joystickIntR[playerInt]--;
            else
            {
                if (pad[playerInt].ThumbSticks.Right.Y > 0.1f)
                {
                    joystickIntR[playerInt] = joystickIntCap;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same rule, for right stick X above 0.1.
        /// </summary>
        public bool holdingRightToRight(int playerInt)
        {
            if (joystickIntR[playerInt] > 0)
                joystickIntR[playerInt]--;
            else
            {
                if (pad[playerInt].ThumbSticks.Right.X > 0.1f)
                {
                    joystickIntR[playerInt] = joystickIntCap;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same rule, for right stick X below -0.1.
        /// </summary>
        public bool holdingRightToLeft(int playerInt)
        {
            if (joystickIntR[playerInt] > 0)
                joystickIntR[playerInt]--;
            else
            {
                if (pad[playerInt].ThumbSticks.Right.X < -0.1f)
                {
                    joystickIntR[playerInt] = joystickIntCap;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Left-stick version of the repeat rule, using joystickInt. All four left-stick directions
        /// share that player's single counter, so a fired left blocks up, down and right for the
        /// cap as well.
        /// </summary>
        public bool holdingLefttoLeft(int playerInt)
        {
            
            if (joystickInt[playerInt] > 0)
                joystickInt[playerInt]--;
            else
            {
                if (pad[playerInt].ThumbSticks.Left.X < -0.1f)
                {
                    joystickInt[playerInt] = joystickIntCap;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same left-stick rule, for X above 0.1.
        /// </summary>
        public bool holdingLefttoRight(int playerInt)
        {
            if (joystickInt[playerInt] > 0)
                joystickInt[playerInt]--;
            else
            {
                if (pad[playerInt].ThumbSticks.Left.X > 0.1f)
                {
                    joystickInt[playerInt] = joystickIntCap;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same left-stick rule, for Y above 0.1. Up is positive Y on GamePad thumbsticks.
        /// </summary>
        public bool holdingLefttoUp(int playerInt)
        {
            if (joystickInt[playerInt] > 0)
                joystickInt[playerInt]--;
            else
            {
                if (pad[playerInt].ThumbSticks.Left.Y > 0.1f)
                {
                    joystickInt[playerInt] = joystickIntCap;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same left-stick rule, for Y below -0.1.
        /// </summary>
        public bool holdingLefttoDown(int playerInt)
        {
            if (joystickInt[playerInt] > 0)
                joystickInt[playerInt]--;
            else
            {
                if (pad[playerInt].ThumbSticks.Left.Y < -0.1f)
                {
                    joystickInt[playerInt] = joystickIntCap;
                    return true;
                }
            }
            return false;
        }

        public void resetLeftJoyStick()
        {
            for (int i = 0; i < 4; i++)
            {
                // Only an exact zero on both axes clears the counter. A stick resting at a small
                // offset, such as 0.05, keeps the delay running without firing.
                if (pad[i].ThumbSticks.Left.X == 0 && pad[i].ThumbSticks.Left.Y == 0)
                {
                    joystickInt[i] = 0;
                }
            }
        }
        public void resetRightJoyStick()
        {
            for (int i = 0; i < 4; i++)
            {
                // Same exact-zero test, for the right stick's counter.
                if (pad[i].ThumbSticks.Right.X == 0 && pad[i].ThumbSticks.Right.Y == 0)
                {
                    joystickIntR[i] = 0;
                }
            }
        }

        /// <summary>
        /// The slot is chosen from the pIndex value (One to Four maps to 0 to 3), not looked up
        /// through playerIndex[]. Nothing happens when vibrationOn is false, when the slot is not
        /// alive, or for any other PlayerIndex value.
        /// </summary>
        public void setBigVibration(PlayerIndex pIndex,float amount)
        {
            if (vibrationOn)
            {
                if (pIndex == PlayerIndex.One)
                {
                    if (padAlive[0])
                    {
                        vibrationFloat[0] = amount;
                        // Both motors get the same amount. The motor is set only here, so the
                        // rumble stays at this strength until decreaseVibration stops it.
                        GamePad.SetVibration(pIndex, vibrationFloat[0], vibrationFloat[0]);
                    }
                }
                else if (pIndex == PlayerIndex.Two)
                {
                    if (padAlive[1])
                    {
                        vibrationFloat[1] = amount;
                        GamePad.SetVibration(pIndex, vibrationFloat[1], vibrationFloat[1]);
                    }
                }
                else if (pIndex == PlayerIndex.Three)
                {
                    if (padAlive[2])
                    {
                        vibrationFloat[2] = amount;
                        GamePad.SetVibration(pIndex, vibrationFloat[2], vibrationFloat[2]);
                    }
                }
                else if (pIndex == PlayerIndex.Four)
                {
                    if (padAlive[3])
                    {
                        vibrationFloat[3] = amount;
                        GamePad.SetVibration(pIndex, vibrationFloat[3], vibrationFloat[3]);
                    }
                }
            }
        }

        /// <summary>
        /// The for loop body runs once and handles all four slots explicitly. Each slot's stored
        /// strength drops by 0.05 per Update, and the motor is sent 0 only when it reaches zero.
        /// For example, 0.5 takes about 10 Updates, with float rounding possibly adding one more.
        /// </summary>
        public void decreaseVibration()
        {
            for (int i = 0; i < 1; i++)
            {
                if (vibrationFloat[0] > 0)
                {
                    vibrationFloat[0] -= 0.05f;
                    // The value is clamped to 0 so the next call's "> 0" test skips this slot and
                    // the stop command is sent once.
                    if (vibrationFloat[0] <= 0)
                    {
                        vibrationFloat[0] = 0;
                        GamePad.SetVibration(PlayerIndex.One, 0, 0);

                    }
                }
                if (vibrationFloat[1] > 0)
                {
                    vibrationFloat[1] -= 0.05f;
                    if (vibrationFloat[1] <= 0)
                    {
                        vibrationFloat[1] = 0;
                        GamePad.SetVibration(PlayerIndex.Two, 0, 0);

                    }
                }
                if (vibrationFloat[2] > 0)
                {
                    vibrationFloat[2] -= 0.05f;
                    if (vibrationFloat[2] <= 0)
                    {
                        vibrationFloat[2] = 0;
                        GamePad.SetVibration(PlayerIndex.Three, 0, 0);
                    }
                }
                if (vibrationFloat[3] > 0)
                {
                    vibrationFloat[3] -= 0.05f;
                    if (vibrationFloat[3] <= 0)
                    {
                        vibrationFloat[3] = 0;
                        GamePad.SetVibration(PlayerIndex.Four, 0, 0);
                    }
                }
            }
        }

        protected override void Draw(GameTime gameTime)
        {
            // Clears to white before the single sprite batch. Anything drawn later in a branch
            // appears over earlier draws.
            graphics.GraphicsDevice.Clear(Color.White);

            //SPRITEBATCH BEGINSTATE
            spriteBatch.Begin();

            switch (gameState.generalState)
            {
                //-----------------SPLASH SCREEN------------------
                case GameState.GeneralState.splash:
                    splash.draw(spriteBatch);
                    break;
                //--------------MAINMENU------------
                case GameState.GeneralState.mainMenu:
                    // The main menu draws using the splash object as well, so splash must stay
                    // loaded after the splash state ends.
                    mainMenu.draw(splash,spriteBatch);

                    if (theTheater.pauseGame)
                        theTheater.draw(spriteBatch, this);
                    break;
                //------------TUTORIALS-----------
                case GameState.GeneralState.tutorial:
                   
                    tutorials.draw(spriteBatch, this);

                    if (tutorials.state == Tutorials.State.Menu)
                        theTheater.draw(spriteBatch, this);
                    
                    break;
                //---------------SINGLE PLAYER KINETIC--------------
                case GameState.GeneralState.singlePlayerKinetic:
                    //draw the singlekinetic
                    if (singleKinetic.state == SingleKinetic.State.paused)
                        options.drawPaused(spriteBatch, music.musicOn, music.soundOn, vibrationOn);
                    else
                    {
                        singleKinetic.draw(spriteBatch, this);

                        //draw the theater
                        if (theTheater.pauseGame)
                            theTheater.draw(spriteBatch, this);
                    }
                    break;
                //---------------MULTI PLAYER KINETIC--------------
                case GameState.GeneralState.multiKinetic:
                    //draw the multikinetic
                    if (multiPlayerKinetic.state == MultiPlayerKinetic.State.paused)
                        options.drawPaused(spriteBatch, music.musicOn, music.soundOn, vibrationOn);
                    else
                    {

                        // The theater is drawn after the mode, so it appears over the game
                        // whenever pauseGame is set.
                        multiPlayerKinetic.draw(spriteBatch, this);

                        //draw the theater
                        if (theTheater.pauseGame)
                            theTheater.draw(spriteBatch, this);
                    }
                    break;
                //---------------SINGLE PLAYER SURVIVAL--------------
                case GameState.GeneralState.singlePlayerSurvival:
                    //draw the singlesurvival
                    if (singleSurvival.state == SingleSurvival.State.paused)
                        options.drawPaused(spriteBatch, music.musicOn, music.soundOn, vibrationOn);
                    else
                    {
                        singleSurvival.draw(spriteBatch, this);

                        //draw the theater
                        if (theTheater.pauseGame)
                            theTheater.draw(spriteBatch, this);
                    }
                    break;
                //---------------SINGLE PLAYER Jump--------------
                case GameState.GeneralState.singlePlayerJump:
                    //draw the singlejump
                    if (singleJump.state == SingleJump.State.paused)
                        options.drawPaused(spriteBatch, music.musicOn, music.soundOn, vibrationOn);
                    else
                    {
                        singleJump.draw(spriteBatch, this);

                        //draw the theater
                        if (theTheater.pauseGame)
                            theTheater.draw(spriteBatch, this);
                    }
                    break;
                //---------------MULTI PLAYER SURVIVAL--------------
                case GameState.GeneralState.multiSurvival:
                    //draw the multisurvival
                    if (multiSurvival.state == MultiSurvival.State.paused)
                        options.drawPaused(spriteBatch, music.musicOn, music.soundOn, vibrationOn);
                    else
                    {

                        multiSurvival.draw(spriteBatch, this);

                        //draw the theater
                        if (theTheater.pauseGame)
                            theTheater.draw(spriteBatch, this);
                    }
                    break;
                //---------------EXIT GAME----------------
                case GameState.GeneralState.exit:
                    //draw the theater
                    if (theTheater.pauseGame)
                        theTheater.draw(spriteBatch, this);
                    else
                    {
                        //draw the exit game if trial is still on
                        if (trialOn)
                            exit.draw(spriteBatch);
                    }
                    break;
                //------------OPTIONS----------------
                case GameState.GeneralState.options:
                    // Receives the three flags so the options screen can show their current
                    // values.
                    options.drawOptions(spriteBatch, music.musicOn, music.soundOn, vibrationOn);
                    break;
                //----------HOW TO--------------
                case GameState.GeneralState.howToPlay:
                    howTo.draw(spriteBatch);
                    break;
                //-------------EXTRAS--------------
                case GameState.GeneralState.extra:
                    extras.draw(spriteBatch);
                    break;
            }
            //SPRITEBATCH END STATE
            spriteBatch.End();

            base.Draw(gameTime);
        }

        protected override void OnDeactivated(object sender, EventArgs args)
        {
            try
            {
            }
            catch { }

            // Passes the deactivation on to Game's own handler; the try block holds no statements.
            base.OnDeactivated(sender, args);
        }
    }
}
