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
    public class Numbers
    {
        //SPRITE VAR
        static SpriteFont font;

        //POINTS VAR
        public Point p_500, p_250, p_5, p_120;

        //RANDOM 
        static Random random = new Random();

        public void load(ContentManager content)
        {
            font = content.Load<SpriteFont>("NumberFont");
            p_500 = new Point(); p_500.load(content, 500);
            p_250 = new Point(); p_250.load(content, 250);
            p_5 = new Point(); p_5.load(content, 5);
            p_120 = new Point(); p_120.load(content, 120);
        }

        public void set()
        {
            p_500.set();
            p_250.set();
            p_5.set();
            p_120.set();
        }

        public void update()
        {
            p_500.update();
            p_250.update();
            p_5.update();
            p_120.update();
        }

        //DRAW
        public void draw(SpriteBatch spriteBatch)
        {
            p_500.draw(spriteBatch);
            p_250.draw(spriteBatch);
            p_5.draw(spriteBatch);
            p_120.draw(spriteBatch);
        }

        public struct Point
        {
            public int numOf; //HOW MANY ARE ON SCREEN AT ONE TIME
            public string intString;
            public Vector2[] position; //WHERE THE NUMBER IS ON SCREEN
            public Vector2[] speed; //HOW FAST THE NUMBERS IN TEH ARRAY ARE MOVING
            public Color[] color; //COLOR
            public bool[] alive; //IS THIS NUMBER ALIVE OR NOT
            public float[] alpha; //ALPHA DETERMINES THE TRANSPERENCE
            public int fader;

            //INITS EVRYTNING
            public void load(ContentManager content, int point)
            {
                //ESTABLISHES HOW MANY OF EACH NUMBER
                if (point == 500)
                {
                    numOf = 5;
                }
                //SEE 500
                else if (point == 250)
                {
                    numOf = 10;
                }
                //SEE 500
                else
                {
                    numOf = 30;
                }

                fader = 7;

                //ASSIGN THE STRING
                intString = point.ToString();

                //SETS ARRAYS
                position = new Vector2[numOf];
                speed = new Vector2[numOf];
                color = new Color[numOf];
                alive = new bool[numOf];
                alpha = new float[numOf];

                for (int i = 0; i < numOf; i++)
                {
                    position[i] = Vector2.Zero; //POSITION
                    //SPEED
                    speed[i].X = -8;
                    speed[i].Y = random.Next(-5, 5);
                    //COLORS
                    color[i].A = 255;
                    color[i].R = (byte)random.Next(0, 255);
                    color[i].B = (byte)random.Next(0, 255);
                    color[i].G = (byte)random.Next(0, 255);
                }
            }

            public void set()
            {
                for (int i = 0; i < numOf; i++)
                {
                    alive[i] = false;
                }
            }

            //SPAWN ONE OF THESE NUMBERS
            public void spawnOne(int x, int y)
            {
                for (int i = 0; i < numOf; i++)
                {
                    if (alive[i] == false)
                    {
                        alive[i] = true;
                        position[i].X = x - 25;
                        position[i].Y = y;
                        alpha[i] = 255;
                        return;
                    }
                }
            }

            //updates THE NUMBERS
            public void update()
            {
                for (int i = 0; i < numOf; i++)
                {
                    //IF THE NUMBER IS ALIVE
                    if (alive[i])
                    {
                        //MOVE THE NUMBER BY SPEED
                        position[i] += speed[i];

                        //IF GOES OFF THE SCREEN, KILL
                        if (position[i].X < -20)
                        {
                            alive[i] = false;
                        }
                        else if (alpha[i] > fader)
                        {
                            alpha[i] -= fader;
                        }
                        else
                        {
                            alive[i] = false;
                        }
                    }
                }
            }

            //DRAWS EVRYTHING
            public void draw(SpriteBatch spriteBatch)
            {
                for (int i = 0; i < numOf; i++)
                {
                    //IF ITS ALIVE, draw IT
                    if (alive[i])
                    {
                        spriteBatch.DrawString(font, intString, position[i], color[i] * (alpha[i] / 255f));
                    }
                }
            }

        }
    }
    public class Music
    {
        //SONG ENUM
        public enum SongState
        {
            never,
            menuPlaying, menuStopped, menuPaused,
            actionPlaying, actionStopped, actionPaused
        };

        public SongState songState;
        public Song menuSong, actionSong;

        //MUSC
        public float volumeFloat;

        //MUSIC OPTIONS
        public bool musicOn = true; //MUSIC ON AND OFF
        public bool soundOn = true; //SOUND ON OR OFF

        //LOAD YOUR SONGS
        public void load(ContentManager content)
        {
            menuSong = content.Load<Song>("Music\\060810_2");
            actionSong = content.Load<Song>("Music\\Virtuoso_Is_BACK!!!!!!!!!!!");

            volumeFloat = 70;

            songState = SongState.never;

            MediaPlayer.IsRepeating = true;
        }

        //METHODS
        public void playMenu()
        {
            try
            {
                if (musicOn)
                {
                    switch (songState)
                    {
                        case SongState.never:
                            {
                                MediaPlayer.Play(menuSong);
                                songState = SongState.menuPlaying;
                                break;
                            }
                        case SongState.menuPlaying:
                            break;
                        case SongState.menuPaused:
                            {
                                MediaPlayer.Resume();
                                songState = SongState.menuPlaying;
                                break;
                            }
                        case SongState.menuStopped:
                            {
                                MediaPlayer.Play(menuSong);
                                songState = SongState.menuPlaying;
                                break;
                            }
                        case SongState.actionStopped:
                            {
                                MediaPlayer.Play(menuSong);
                                songState = SongState.menuPlaying;
                                break;
                            }
                        case SongState.actionPlaying:
                            {
                                MediaPlayer.Play(menuSong);
                                songState = SongState.menuPlaying;
                                break;
                            }
                        case SongState.actionPaused:
                            {
                                MediaPlayer.Play(menuSong);
                                songState = SongState.menuPlaying;
                                break;
                            }
                    }
                }
            }
            catch
            {
            }
        }
        //STOP MENU
        public void stopMenu()
        {
            try
            {
                switch (songState)
                {
                    case SongState.never:
                        break;
                    case SongState.menuPlaying:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.menuStopped;
                            break;
                        }
                    case SongState.menuPaused:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.menuStopped;
                            break;
                        }
                    case SongState.menuStopped:
                        break;
                    case SongState.actionStopped:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.menuStopped;
                            break;
                        }
                    case SongState.actionPlaying:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.menuStopped;
                            break;
                        }
                    case SongState.actionPaused:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.menuStopped;
                            break;
                        }
                }
            }
            catch
            {
            }
        }
        //PAUSE MENU
        public void pauseMenu()
        {
            try
            {
                switch (songState)
                {
                    case SongState.never:
                        break;
                    case SongState.menuPlaying:
                        {
                            MediaPlayer.Pause();
                            songState = SongState.menuPaused;
                            break;
                        }
                    case SongState.menuPaused:
                        break;
                    case SongState.menuStopped:
                        break;
                    case SongState.actionStopped:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.menuStopped;
                            break;
                        }
                    case SongState.actionPlaying:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.menuStopped;
                            break;
                        }
                    case SongState.actionPaused:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.menuStopped;
                            break;
                        }
                }
            }
            catch
            {
            }
        }
        //PLAY ACTION MUSIC
        public void playAction()
        {
            try
            {
                if (musicOn)
                {
                    switch (songState)
                    {
                        case SongState.never:
                            {
                                MediaPlayer.Play(actionSong);
                                songState = SongState.actionPlaying;
                                break;
                            }
                        case SongState.menuPlaying:
                            {
                                MediaPlayer.Play(actionSong);
                                songState = SongState.actionPlaying;
                                break;
                            }
                        case SongState.menuPaused:
                            {
                                MediaPlayer.Play(actionSong);
                                songState = SongState.actionPlaying;
                                break;
                            }
                        case SongState.menuStopped:
                            {
                                MediaPlayer.Play(actionSong);
                                songState = SongState.actionPlaying;
                                break;
                            }
                        case SongState.actionStopped:
                            {
                                MediaPlayer.Play(actionSong);
                                songState = SongState.actionPlaying;
                                break;
                            }
                        case SongState.actionPlaying:
                            {
                                MediaPlayer.Play(actionSong);
                                songState = SongState.actionPlaying;
                                break;
                            }
                        case SongState.actionPaused:
                            {
                                MediaPlayer.Resume();
                                songState = SongState.actionPlaying;
                                break;
                            }
                    }
                }
            }
            catch
            {
            }
        }
        //STOP ACTION
        public void stopAction()
        {
            try
            {
                switch (songState)
                {
                    case SongState.never:
                        break;
                    case SongState.menuPlaying:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.actionStopped;
                            break;
                        }
                    case SongState.menuPaused:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.actionStopped;
                            break;
                        }
                    case SongState.menuStopped:
                        break;
                    case SongState.actionStopped:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.actionStopped;
                            break;
                        }
                    case SongState.actionPlaying:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.actionStopped;
                            break;
                        }
                    case SongState.actionPaused:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.actionStopped;
                            break;
                        }
                }
            }
            catch
            {
            }
        }
        //SET VOLUME
        public void setVolume()
        {
            try
            {
                MediaPlayer.Volume = volumeFloat / 100;
            }
            catch
            {
            }
        }
        //PAUSE ACTION
        public void pauseAction()
        {
            try
            {
                switch (songState)
                {
                    case SongState.never:
                        break;
                    case SongState.menuPlaying:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.actionStopped;
                            break;
                        }
                    case SongState.menuPaused:
                        {
                            MediaPlayer.Stop();
                            songState = SongState.actionStopped;
                            break;
                        }
                    case SongState.menuStopped:
                        {
                            songState = SongState.actionStopped;
                            break;
                        }
                    case SongState.actionStopped:
                        break;
                    case SongState.actionPlaying:
                        {
                            MediaPlayer.Pause();
                            songState = SongState.actionPaused;
                            break;
                        }
                    case SongState.actionPaused:
                        break;
                }
            }
            catch
            {
            }
        }

        //SWITCH SOUND ... TURN ON AND OFF
        public void switchSound()
        {
            if (soundOn)
            {
                soundOn = false;
            }
            else
            {
                soundOn = true;
            }
        }

        //SWITCH MUSIC
        public void switchMusicMenu()
        {
            //Toggles the Music Variable
            if (musicOn)
            {
                musicOn = false;
                //Pause Song
                pauseMenu();
            }
            else
            {
                musicOn = true;
                //Play
                playMenu();
            }
        }
        public void switchMusicAction()
        {
            //Toggles the Music Variable
            if (musicOn)
            {
                musicOn = false;
                //Pause Song
                pauseAction();
            }
            else
            {
                musicOn = true;
                //Play
                playAction();
            }
        }
    }
    public class DecisionMaker
    {
        //CONTROL RANDOM SPAWNINGS
        public int randomHolder;
        public int difficulty;
        public enum State
        {
            healthGrab, choose, pods, block, bomb
        }
        public State state;
        public Chances chances;
        public struct Chances
        {
            public int podChance; //CHANCE OF ONE ENEMY THROUGH
            public int blockChance; //CHANCE OF CIRCLE OF BLOCKERS THROUGH
            public int bombChance; //CHANCE OF BOMB THROUGH

            public void load()
            {
                bombChance = 20;
                podChance = 60;
                blockChance = 101;
            }
        }

        static Random random = new Random();

        public void setSingle()
        {
            difficulty = 1;
            state = State.choose;
        }

        public void load(ContentManager content)
        {
            difficulty = 0; //ESTABLISH DIFFDICUTLY
            chances = new Chances();
            chances.load();
        }

        public void update(Game1 game1)
        {
            switch (state)
            {
                #region choose
                //CHOOSE WHAT ENEMY SHOULD COME, START DIFFERENT ENEMIES
                case (State.choose):
                    {
                        //SURVIVAL TUTORIALS
                        if (game1.gameState.generalState == GameState.GeneralState.tutorial)
                        {
                            //BLOCK TUTORIAL
                            if (game1.tutorials.survivalState == Tutorials.SurvivalState.Block)
                            {
                                game1.tutorials.survivalTutorials.blockerTutorial.set(game1);
                            }
                            //LASER BOMB TUTORIAL
                            else if (game1.tutorials.survivalState == Tutorials.SurvivalState.LaserBomb)
                            {
                                game1.tutorials.survivalTutorials.laserBombTutorial.set(game1);
                            }
                            //POD SWARM TUTORIAL
                            else if (game1.tutorials.survivalState == Tutorials.SurvivalState.PodBarrage)
                            {
                                game1.tutorials.survivalTutorials.podSwarmTutorial.set(game1);
                            }
                            //REVIVE TUTORIAL
                            else if (game1.tutorials.survivalState == Tutorials.SurvivalState.Revive)
                            {
                                game1.tutorials.survivalTutorials.reviveTutorial.set(game1);
                            }
                            //EXPLODE TUTORIAL
                            else if (game1.tutorials.survivalState == Tutorials.SurvivalState.Explode)
                            {
                                game1.tutorials.survivalTutorials.explodeTutorial.set(game1);
                            }
                            //SHIELD TUTORIAL
                            else if (game1.tutorials.survivalState == Tutorials.SurvivalState.Shield)
                            {
                                game1.tutorials.survivalTutorials.shieldTutorial.set(game1);
                            }
                        }

                        randomHolder = random.Next(0, 100); //CHOOSE A RANDOM NUMBER					
                        //IS IT IN BOMB CHANCE
                        if (randomHolder <= chances.bombChance)
                        {
                            state = State.bomb;
                            game1.bigBomb.Initiate(difficulty, game1);
                            difficulty++;
                            game1.score.sKineticHighScores.experiencePoints += 2 * difficulty;
                            game1.score.storageManager.waitingToSave = true;
                        }

                        //IS IT IN POD CHANCE
                        else if (randomHolder < chances.podChance)
                        {
                            state = State.pods;
                            game1.pod.Initiate(difficulty);
                            difficulty++;
                            game1.score.sKineticHighScores.experiencePoints += 2 * difficulty;
                            game1.score.storageManager.waitingToSave = true;
                        }
                        //OR BLOCK CHANCE
                        else if (randomHolder <= chances.blockChance)
                        {
                            state = State.block;
                            game1.blockers.spawn(game1);
                            difficulty++;
                            game1.score.sKineticHighScores.experiencePoints += 2 * difficulty;
                            game1.score.storageManager.waitingToSave = true;
                        }
                        break;
                    }
                #endregion
                #region pods
                //POD IS CURRENTLY OUT
                case (State.pods):
                    {
                        if (game1.pod.update(game1))
                        {
                            game1.healthGrab.initiate();
                            state = State.healthGrab;

                            if (game1.gameState.generalState == GameState.GeneralState.tutorial)
                            {
                                if (game1.tutorials.survivalState == Tutorials.SurvivalState.PodBarrage)
                                {
                                    game1.tutorials.survivalTutorials.podSwarmTutorial.set(game1);
                                }
                                else if (game1.tutorials.survivalState == Tutorials.SurvivalState.Revive)
                                {
                                    game1.tutorials.survivalTutorials.reviveTutorial.set(game1);
                                }
                                else if (game1.tutorials.survivalState == Tutorials.SurvivalState.Explode)
                                {
                                    game1.tutorials.survivalTutorials.explodeTutorial.set(game1);
                                }
                                else if (game1.tutorials.survivalState == Tutorials.SurvivalState.Shield)
                                {
                                    game1.tutorials.survivalTutorials.shieldTutorial.set(game1);
                                }
                            }
                        }
                        break;
                    }
                #endregion
                #region block
                //BLOCKERS ARE OUT
                case (State.block):
                    {
                        if (game1.blockers.update(game1))
                        {
                            game1.healthGrab.initiate();
                            state = State.healthGrab;


                            //BLOCKER TUTORIAL
                            if (game1.gameState.generalState == GameState.GeneralState.tutorial)
                            {
                                if (game1.gameState.generalState == GameState.GeneralState.tutorial)
                                {
                                    if (game1.tutorials.survivalState == Tutorials.SurvivalState.Block)
                                    {
                                        game1.tutorials.survivalTutorials.blockerTutorial.set(game1);
                                    }
                                }
                            }
                        }
                        break;
                    }
                #endregion
                #region bomb
                //BOMB IS OUT
                case (State.bomb):
                    {
                        if (game1.bigBomb.update(game1))
                        {
                            game1.healthGrab.initiate();
                            state = State.healthGrab;
                            if (game1.gameState.generalState == GameState.GeneralState.tutorial)
                            {
                                if (game1.tutorials.survivalState == Tutorials.SurvivalState.LaserBomb)
                                {
                                    game1.tutorials.survivalTutorials.laserBombTutorial.set(game1);
                                }
                            }
                        }
                        break;
                    }
                #endregion
                #region healthGrab
                case (State.healthGrab):
                    {
                        if (game1.healthGrab.update(game1))
                        {
                            state = State.choose;
                            if (game1.gameState.generalState == GameState.GeneralState.tutorial)
                            {
                                if (game1.tutorials.survivalState == Tutorials.SurvivalState.HealthGrab)
                                {
                                    game1.tutorials.survivalTutorials.healthGrabTutorial.set(game1);
                                }
                            }

                        }
                        break;
                    }
                #endregion
            }
        }
    }
}
