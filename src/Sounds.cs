/*
 * Loads the game's sound effects through the XNA content pipeline and groups them by the part of
 * the game that uses them, so callers reach each sound through a group field and then one of its
 * SoundStruct slots. loadFirst fills only the radio group. loadSecond builds and loads every other
 * group, and each slot gets default settings from settingsLoad plus one asset loader. Each
 * SoundStruct holds a SoundEffect, one SoundEffectInstance made from it, the volume, two pitches
 * it can alternate between, and a pan. Every playback method checks the Music object's soundOn
 * flag first, and the stop helpers on Sounds silence whole groups at once.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;

namespace Kinetic_Kube_S_Xbox {
    /// <summary>
    /// Each group is a struct stored directly in a field, so a call such as kinetic.stopAll() works
    /// on the stored value itself. If a group is copied into a local and a play method is called on
    /// the copy, the volume field changes only on the copy. The SoundEffectInstance objects are
    /// references, so the copy and the stored value still share them.
    /// </summary>
    public class Sounds {
        public Testing testing;

        public KineticSounds kinetic;
        public EnemySounds enemies;
        public SurvivalBubblesSounds bubbles;
        public SurvivalBomb bigBomb;
        public MenuSounds menu;
        public HighScoreSounds score;
        public ShipSounds ships;
        public LaserSounds lasers;
        public BombSounds bombs;
        public SurvivalEnemySounds pods;
        public SurvivalBlockSounds block;
        public SpecialSounds special;
        public RalbevikEthicsSounds ralbevik;
        public Time time;

        /// <summary>
        /// Loads only the radio group, so that one sound is ready before the larger batch. Until
        /// loadSecond runs, every other group field keeps its default value, and its instances are
        /// null.
        /// </summary>
        public void loadFirst(ContentManager content) {
            ralbevik = new RalbevikEthicsSounds();
            ralbevik.load(content);
        }

        /// <summary>
        /// Replaces each group with a fresh struct and loads its assets in the order written. If an
        /// asset is missing, content.Load throws here, and every group after it in the list stays
        /// unloaded. Calling this again replaces the stored instances, so sounds still playing from
        /// the old instances can no longer be reached through these fields.
        /// </summary>
        public void loadSecond(ContentManager content) {
            kinetic = new KineticSounds();
            kinetic.load(content);

            enemies = new EnemySounds();
            enemies.load(content);

            bubbles = new SurvivalBubblesSounds();
            bubbles.load(content);

            bigBomb = new SurvivalBomb();
            bigBomb.load(content);

            menu = new MenuSounds();
            menu.load(content);

            score = new HighScoreSounds();
            score.load(content);

            ships = new ShipSounds();
            ships.load(content);

            lasers = new LaserSounds();
            lasers.load(content);

            bombs = new BombSounds();
            bombs.load(content);

            pods = new SurvivalEnemySounds();
            pods.load(content);

            block = new SurvivalBlockSounds();
            block.load(content);

            special = new SpecialSounds();
            special.load(content);

            time = new Time();
            time.load(content);

            testing = new Testing();
            testing.load(content);
        }

        /// <summary>
        /// Stops eleven gameplay groups. The menu, score, testing and radio groups are not touched,
        /// so their sounds keep playing. If loadSecond has not run, every instance here is null;
        /// the exception each stop raises is caught inside SoundStruct.stop, so the whole call does
        /// nothing instead of throwing.
        /// </summary>
        public void stopAllSounds() {
            kinetic.stopAll();

            enemies.stopAll();

            bubbles.stopAll();

            bigBomb.stopAll();

            ships.stopAll();

            lasers.stopAll();

            bombs.stopAll();

            pods.stopAll();

            block.stopAll();

            special.stopAll();

            time.stopAll();
        }

        /// <summary>
        /// Stops special, kinetic, bigBomb, block and pods. Every other group keeps playing,
        /// bubbles included.
        /// </summary>
        public void stopSurvivalKinetic() {
            special.stopAll();
            kinetic.stopAll();
            bigBomb.stopAll();
            block.stopAll();
            pods.stopAll();
        }

        /// <summary>
        /// Leaves time and ship sounds running. This is where it differs from stopSingleJump, which
        /// stops time but not enemies or lasers.
        /// </summary>
        public void stopSingleKinetic() {
            bombs.stopAll();
            enemies.stopAll();
            kinetic.stopAll();
            lasers.stopAll();
        }

        /// <summary>
        /// The order of these three calls does not matter, because each group's stopAll touches
        /// only its own instances.
        /// </summary>
        public void stopSingleJump() {
            bombs.stopAll();
            kinetic.stopAll();
            time.stopAll();
        }


        /// <summary>
        /// Has no stopAll, so none of the Sounds stop helpers ever silence this slot.
        /// </summary>
        public struct Testing {
            public SoundStruct whoosh;

            public void load(ContentManager content) {
                whoosh = new SoundStruct();
                whoosh.settingsLoad();
                whoosh.loadWhoose0(content);
            }
        }

        /// <summary>
        /// loadHit sets switchPitch, so successive plays of hit alternate between 0.3 and 0.0.
        /// jumpLanding and exploding always play at one pitch.
        /// </summary>
        public struct KineticSounds {
            public SoundStruct jumpLanding;
            public SoundStruct exploding;
            public SoundStruct hit;
            public void load(ContentManager content) {
                jumpLanding = new SoundStruct();
                jumpLanding.settingsLoad();
                jumpLanding.loadJumpLanding(content);

                exploding = new SoundStruct();
                exploding.settingsLoad();
                exploding.loadExploding(content);

                hit = new SoundStruct();
                hit.settingsLoad();
                hit.loadHit(content);
            }

            public void stopAll() {
                jumpLanding.stop();
                exploding.stop();
                hit.stop();
            }
        }

        /// <summary>
        /// Every one of the four enemy loaders sets switchPitch, so each sound in this group
        /// alternates between 0.3 and 0.0 on successive plays.
        /// </summary>
        public struct EnemySounds {
            public SoundStruct shoot;
            public SoundStruct jet;
            public SoundStruct shotLanding;
            public SoundStruct explode;
            public void load(ContentManager content) {
                shoot = new SoundStruct();
                shoot.settingsLoad();
                shoot.loadEnemyShot(content);

                jet = new SoundStruct();
                jet.settingsLoad();
                jet.loadEnemyJet(content);
                // Set after settingsLoad, because settingsLoad resets volume to 1.0. The
                // instance-based play methods use this 0.35. Any playSoundEffect or
                // playWhenNotPlayingMedium call overwrites it with its own level, and that new
                // level stays for every later play.
                jet.volume = 0.35f;

                shotLanding = new SoundStruct();
                shotLanding.settingsLoad();
                shotLanding.loadShotLanding(content);

                explode = new SoundStruct();
                explode.settingsLoad();
                explode.loadEnemyExplode(content);
            }

            public void stopAll() {
                shoot.stop();
                jet.stop();
                shotLanding.stop();
                explode.stop();
            }
        }

        public struct Time {
            public SoundStruct slow;
            public void load(ContentManager content) {
                slow = new SoundStruct();
                // Here the loader runs before settingsLoad. That order is harmless because
                // loadTime sets no volume, pitch or pan. A loader that does set them, such as
                // loadBombFalling, would lose its values if settingsLoad ran after it.
                slow.loadTime(content);
                slow.settingsLoad();
            }

            public void stopAll() {
                slow.stop();
            }
        }

        /// <summary>
        /// Both bubble loaders set switchPitch, so pop and hit each alternate pitch between plays.
        /// </summary>
        public struct SurvivalBubblesSounds {
            public SoundStruct pop;
            public SoundStruct hit;
            public void load(ContentManager content) {
                pop = new SoundStruct();
                pop.settingsLoad();
                pop.loadBubblePop(content);

                hit = new SoundStruct();
                hit.settingsLoad();
                hit.loadBubbleHit(content);
            }

            public void stopAll() {
                pop.stop();
                hit.stop();
            }
        }

        /// <summary>
        /// laser and laser2 load the same asset, but each has its own instance. That lets the two
        /// loop at the same time and be stopped one by one. lifting reuses the laser-finishing
        /// asset.
        /// </summary>
        public struct SurvivalBomb {
            public SoundStruct tickTick;
            public SoundStruct laser;
            public SoundStruct laser2;
            public SoundStruct lifting;
            public void load(ContentManager content) {
                lifting = new SoundStruct();
                lifting.settingsLoad();
                lifting.loadLaserFinishing(content);

                tickTick = new SoundStruct();
                // Same loader-before-settings order as in Time, and harmless for the same reason.
                tickTick.loadTickTock(content);
                tickTick.settingsLoad();

                laser = new SoundStruct();
                laser.settingsLoad();
                laser.loadLaserRedLoop(content);

                laser2 = new SoundStruct();
                laser2.settingsLoad();
                laser2.loadLaserRedLoop(content);
            }

            public void stopAll() {
                tickTick.stop();
                laser.stop();
                laser2.stop();
                lifting.stop();
            }
        }

        /// <summary>
        /// stopAll stops only back and forward; reload and scroll are left as they are.
        /// </summary>
        public struct MenuSounds {
            public SoundStruct back;
            public SoundStruct forward;
            public SoundStruct scroll;
            public SoundStruct reload;
            public void load(ContentManager content) {
                reload = new SoundStruct();
                reload.settingsLoad();
                reload.loadMenuReload(content);

                scroll = new SoundStruct();
                scroll.settingsLoad();
                scroll.loadMenuScroll(content);
                // Set here because the menu loaders leave switchPitch false, unlike the bubble or
                // enemy loaders, which set it themselves.
                scroll.switchPitch = true;

                back = new SoundStruct();
                back.settingsLoad();
                back.loadMenuBack(content);
                back.switchPitch = true;

                forward = new SoundStruct();
                forward.settingsLoad();
                forward.loadMenuForward(content);
                forward.switchPitch = true;
            }

            public void stopAll() {
                back.stop();
                forward.stop();
            }
        }

        /// <summary>
        /// Only laughing alternates pitch, because only its loader sets switchPitch. stopAllSounds
        /// does not stop this group; only its own stopAll does.
        /// </summary>
        public struct HighScoreSounds {
            public SoundStruct cheer;
            public SoundStruct clapping;
            public SoundStruct laughing;
            public void load(ContentManager content) {
                cheer = new SoundStruct();
                cheer.settingsLoad();
                cheer.loadKidsCheering(content);

                clapping = new SoundStruct();
                clapping.settingsLoad();
                clapping.loadClapping(content);

                laughing = new SoundStruct();
                laughing.settingsLoad();
                laughing.loadLaughing(content);
            }

            public void stopAll() {
                cheer.stop();
                clapping.stop();
                laughing.stop();
            }
        }

        /// <summary>
        /// teleport loads the same asset as lasers.expand, but each owns a separate instance. shoot
        /// alternates pitch because loadShipShoot sets switchPitch.
        /// </summary>
        public struct ShipSounds {
            public SoundStruct teleport;
            public SoundStruct shoot;
            public SoundStruct respawn;
            public void load(ContentManager content) {
                teleport = new SoundStruct();
                teleport.settingsLoad();
                teleport.loadTeleport(content);

                shoot = new SoundStruct();
                shoot.settingsLoad();
                shoot.loadShipShoot(content);

                respawn = new SoundStruct();
                respawn.settingsLoad();
                respawn.loadRespawn(content);
            }

            public void stopAll() {
                teleport.stop();
                shoot.stop();
                respawn.stop();
            }
        }

        /// <summary>
        /// Each colour has two loop slots that load the same asset into separate instances, so two
        /// loops of one colour can run together. start and finish share one asset as well, and
        /// expand uses the teleport asset.
        /// </summary>
        public struct LaserSounds {
            public SoundStruct start;
            public SoundStruct expand;
            public SoundStruct finish;
            public SoundStruct redLoop;
            public SoundStruct redLoop2;
            public SoundStruct purpleLoop;
            public SoundStruct purpleLoop2;
            public SoundStruct greenLoop;
            public SoundStruct greenLoop2;
            public void load(ContentManager content) {
                expand = new SoundStruct();
                expand.settingsLoad();
                expand.loadTeleport(content);
                // settingsLoad already set 1.0, so this line leaves the value the same.
                expand.volume = 1.0f;

                start = new SoundStruct();
                start.settingsLoad();
                start.loadLaserFinishing(content);

                finish = new SoundStruct();
                finish.settingsLoad();
                finish.loadLaserFinishing(content);

                redLoop = new SoundStruct();
                redLoop.settingsLoad();
                redLoop.loadLaserRedLoop(content);

                greenLoop = new SoundStruct();
                greenLoop.settingsLoad();
                greenLoop.loadLaserGreenLoop(content);

                purpleLoop = new SoundStruct();
                purpleLoop.settingsLoad();
                purpleLoop.loadLaserPurpleLoop(content);

                redLoop2 = new SoundStruct();
                redLoop2.settingsLoad();
                redLoop2.loadLaserRedLoop(content);

                greenLoop2 = new SoundStruct();
                greenLoop2.settingsLoad();
                greenLoop2.loadLaserGreenLoop(content);

                purpleLoop2 = new SoundStruct();
                purpleLoop2.settingsLoad();
                purpleLoop2.loadLaserPurpleLoop(content);
            }

            public void stopAll() {
                expand.stop();
                start.stop();
                finish.stop();
                redLoop.stop();
                redLoop2.stop();
                purpleLoop.stop();
                purpleLoop2.stop();
                greenLoop.stop();
                greenLoop2.stop();
            }
        }

        /// <summary>
        /// loadBombFalling sets pitch 1.0 and pitch2 0.5 after settingsLoad has run, so falling
        /// alternates between those two values. exploding and healing alternate between 0.0 and
        /// 0.3.
        /// </summary>
        public struct BombSounds {
            public SoundStruct falling;
            public SoundStruct exploding;
            public SoundStruct healing;
            public void load(ContentManager content) {
                falling = new SoundStruct();
                falling.settingsLoad();
                falling.loadBombFalling(content);

                exploding = new SoundStruct();
                exploding.settingsLoad();
                exploding.loadBombExploding(content);

                healing = new SoundStruct();
                healing.settingsLoad();
                healing.loadBombHealing(content);
            }

            public void stopAll() {
                falling.stop();
                exploding.stop();
                healing.stop();
            }
        }

        public struct SurvivalEnemySounds {
            public SoundStruct hit;
            public SoundStruct explode;
            public void load(ContentManager content) {
                hit = new SoundStruct();
                // loadHit already sets switchPitch, and settingsLoad does not reset that flag, so
                // the assignment two lines down repeats a value that is already true. The same is
                // true for explode, whose loader also sets the flag.
                hit.loadHit(content);
                hit.settingsLoad();
                hit.switchPitch = true;

                explode = new SoundStruct();
                explode.settingsLoad();
                explode.loadEnemyExplode(content);
                explode.switchPitch = true;
            }

            public void stopAll() {
                hit.stop();
                explode.stop();
            }
        }

        /// <summary>
        /// All four grinding slots load the same looping asset into separate instances, so up to
        /// four can run at once. Each of them alternates pitch on every start.
        /// </summary>
        public struct SurvivalBlockSounds {
            public SoundStruct moving;
            public SoundStruct grindingOne;
            public SoundStruct grindingTwo;
            public SoundStruct grindingThree;
            public SoundStruct grindingFour;
            public void load(ContentManager content) {
                moving = new SoundStruct();
                moving.settingsLoad();
                moving.loadBlockMoving(content);

                grindingOne = new SoundStruct();
                grindingOne.settingsLoad();
                grindingOne.loadLaserRedLoop(content);
                grindingOne.switchPitch = true;

                grindingTwo = new SoundStruct();
                grindingTwo.settingsLoad();
                grindingTwo.loadLaserRedLoop(content);
                grindingTwo.switchPitch = true;

                grindingThree = new SoundStruct();
                grindingThree.settingsLoad();
                grindingThree.loadLaserRedLoop(content);
                grindingThree.switchPitch = true;

                grindingFour = new SoundStruct();
                grindingFour.settingsLoad();
                grindingFour.loadLaserRedLoop(content);
                grindingFour.switchPitch = true;
            }

            public void stopAll() {
                moving.stop();
                grindingOne.stop();
                grindingTwo.stop();
                grindingThree.stop();
                grindingFour.stop();
            }
        }

        /// <summary>
        /// None of these loaders sets switchPitch, so every special sound plays at pitch 0.0 each
        /// time.
        /// </summary>
        public struct SpecialSounds {
            public SoundStruct shield;
            public SoundStruct green;
            public SoundStruct purple;
            public void load(ContentManager content) {
                shield = new SoundStruct();
                shield.settingsLoad();
                shield.loadSpecialShield(content);

                green = new SoundStruct();
                green.settingsLoad();
                green.loadSpecialHealing(content);

                purple = new SoundStruct();
                purple.settingsLoad();
                purple.loadSpecialAttack(content);
            }

            public void stopAll() {
                shield.stop();
                green.stop();
                purple.stop();
            }
        }

        /// <summary>
        /// Has no stopAll, and none of the Sounds stop helpers reach it.
        /// </summary>
        public struct RalbevikEthicsSounds {
            public SoundStruct radio;
            public void load(ContentManager content) {
                radio = new SoundStruct();
                radio.settingsLoad();
                radio.loadRadio(content);
            }
        }


        /// <summary>
        /// The instance carries the looping flag and is what play, playLoop and the
        /// playWhenNotPlaying methods start. The playSoundEffect methods instead fire separate
        /// one-shot plays from the SoundEffect. Both kinds use instance.Pitch to remember which of
        /// the two pitches was used last, so the alternation is shared between them.
        /// </summary>
        public struct SoundStruct {
            public SoundEffect soundEffect;
            public SoundEffectInstance instance;

            /// <summary>
            /// XNA volume runs from 0.0 to 1.0. Several play methods assign their own level here
            /// before playing, and the value stays after they return, so it affects later play
            /// calls too.
            /// </summary>
            public float volume;
            /// <summary>
            /// XNA pitch runs from -1.0, an octave down, to 1.0, an octave up. When switchPitch is
            /// set, each play alternates between pitch and pitch2; without it, instance-based plays
            /// always use pitch.
            /// </summary>
            public float pitch;
            public float pitch2;

            public bool switchPitch;

            /// <summary>
            /// XNA pan runs from -1.0 for the left speaker to 1.0 for the right. No loader here
            /// changes the 0.0 from settingsLoad.
            /// </summary>
            public float pan;

            /// <summary>
            /// Resets volume, both pitches and pan, but leaves switchPitch and the loaded assets
            /// alone. It must run before any loader that sets its own pitches, as loadBombFalling
            /// does, or those pitches are overwritten.
            /// </summary>
            public void settingsLoad() {
                volume = 1.0f;
                pitch = 0.0f;
                pitch2 = 0.3f;
                pan = 0.0f;
            }

            /// <summary>
            /// Each loader asks the ContentManager for one asset, which hands back its cached
            /// SoundEffect if that name was loaded before, and then creates a new instance from it.
            /// Slots that load the same asset therefore share one SoundEffect but each own a
            /// separate instance.
            /// </summary>
            public void loadBlockMoving(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Block\\Jet Flying");
                instance = soundEffect.CreateInstance();
            }

            public void loadMenuReload(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Menu\\reload");
                instance = soundEffect.CreateInstance();
            }

            public void loadMenuForward(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Menu\\UI_Clicks09");
                instance = soundEffect.CreateInstance();
            }

            public void loadMenuBack(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Menu\\UIerror3");
                instance = soundEffect.CreateInstance();
            }


            public void loadMenuScroll(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Menu\\ScrollE");
                instance = soundEffect.CreateInstance();
            }

            /// <summary>
            /// Turns on pitch alternation, so the caller does not need to set it.
            /// </summary>
            public void loadBubblePop(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Bubbles\\UI_Misc14");
                instance = soundEffect.CreateInstance();
                switchPitch = true;
            }

            public void loadBubbleHit(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Bubbles\\UI_Misc16");
                instance = soundEffect.CreateInstance();
                switchPitch = true;
            }

            public void loadSpecialShield(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Special\\Tuning Laser beam");
                instance = soundEffect.CreateInstance();
            } 

            public void loadSpecialHealing(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Special\\Synth Array 20");
                instance = soundEffect.CreateInstance();
            }

            public void loadSpecialAttack(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Special\\Morse Code");
                instance = soundEffect.CreateInstance();
            }

            public void loadKidsCheering(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Score\\Kids Cheering");
                instance = soundEffect.CreateInstance();
            }

            public void loadClapping(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Score\\Clapping Crowd Studio 01");
                instance = soundEffect.CreateInstance();
            }

            public void loadLaughing(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Score\\Sitcom Laughter 01");
                instance = soundEffect.CreateInstance();
                switchPitch = true;
            }

            /// <summary>
            /// Example: a new instance starts at Pitch 0.0, which is not 1.0, so the first play
            /// takes the else branch and uses 1.0. The next play finds 1.0 equal to pitch and
            /// switches to 0.5, and after that the two alternate.
            /// </summary>
            public void loadBombFalling(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Bombs\\Synth Zap Impact");
                instance = soundEffect.CreateInstance();
                pitch = 1.0f;
                pitch2 = 0.5f;
                switchPitch = true;
            }

            public void loadBombExploding(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Bombs\\Explo4");
                instance = soundEffect.CreateInstance();
                switchPitch = true;
            }

            public void loadBombHealing(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Bombs\\short_whoosh_02");
                instance = soundEffect.CreateInstance();
                switchPitch = true;
            }

            public void loadEnemyShot(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Enemy\\UI_Misc11");
                instance = soundEffect.CreateInstance();
                switchPitch = true;
            }

            public void loadEnemyJet(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Enemy\\Race Car Drive By");
                instance = soundEffect.CreateInstance();
                switchPitch = true;
            }

            public void loadShotLanding(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Enemy\\UI_Misc09");
                instance = soundEffect.CreateInstance();
                switchPitch = true;
            }

            public void loadEnemyExplode(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Enemy\\WeirdMetalicSelect");
                instance = soundEffect.CreateInstance();
                switchPitch = true;
            }

            public void loadTeleport(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Lasers\\MiinigunWindup#1");
                instance = soundEffect.CreateInstance();
            }

            /// <summary>
            /// Setting the flag before loading has the same effect as setting it after, because the
            /// loading lines do not read it.
            /// </summary>
            public void loadShipShoot(ContentManager content) {
                switchPitch = true;
                soundEffect = content.Load<SoundEffect>("Sounds\\ShipPlanes\\UI_Misc12");
                instance = soundEffect.CreateInstance();
            }

            public void loadRespawn(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\ShipPlanes\\Electro Beep Accent 03");
                instance = soundEffect.CreateInstance();
            }

            public void loadTime(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Time\\Tape Rewinding 01");
                instance = soundEffect.CreateInstance();
            }

            public void loadRadio(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Radio\\Radio Station ID 01");
                instance = soundEffect.CreateInstance();
            }

            public void loadLaserStart(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\ShipPlanes\\Servo Movement 01");
                instance = soundEffect.CreateInstance();
            }

            public void loadLaserFinishing(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Lasers\\Door Air Lock Closing");
                instance = soundEffect.CreateInstance();
            }

            public void loadLaserRedLoop(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Lasers\\Electricty Surge");
                instance = soundEffect.CreateInstance();
            }

            public void loadLaserGreenLoop(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Lasers\\Electric Flutters 01");
                instance = soundEffect.CreateInstance();
            }

            public void loadLaserPurpleLoop(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Lasers\\Electronic Scanner");
                instance = soundEffect.CreateInstance();
            }

            public void loadJumpLanding(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Kinetic\\Footstep_Concrete_01");
                instance = soundEffect.CreateInstance();
            }

            public void loadExploding(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Kinetic\\Game_Over");
                instance = soundEffect.CreateInstance();
            }

            public void loadHit(ContentManager content) {
                switchPitch = true;
                soundEffect = content.Load<SoundEffect>("Sounds\\Kinetic\\Golf Hit");
                instance = soundEffect.CreateInstance();
            }

            public void loadWhoose0(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\Whoosh0");
                instance = soundEffect.CreateInstance();
            }

            public void loadTickTock(ContentManager content) {
                soundEffect = content.Load<SoundEffect>("Sounds\\BigBomb\\Clock Wind Up");
                instance = soundEffect.CreateInstance();
            }

            /// <summary>
            /// Fires a one-shot play at volume 0.35 through the SoundEffect. Example with defaults
            /// and switchPitch: instance.Pitch starts at 0.0, which equals pitch, so it becomes 0.3
            /// and plays at 0.3; the next call finds 0.3 and plays at 0.0. The State check is on
            /// the instance, which these one-shots never start, so it blocks only while play or
            /// playLoop has the instance running. Without switchPitch, the parameterless Play
            /// overload is used, and it does not take the volume field. Any exception is swallowed.
            /// </summary>
            public void playSoundEffectMedium(Music music) {
                if (music.soundOn == true && instance.State != SoundState.Playing) {
                    try {
                        volume = 0.35f;

                        if (switchPitch) {
                            if (instance.Pitch == pitch) {
                                instance.Pitch = pitch2;
                                soundEffect.Play(volume, pitch2, pan);
                            }
                            else {
                                instance.Pitch = pitch;
                                soundEffect.Play(volume, pitch, pan);
                            }
                        }
                        else {
                            soundEffect.Play();
                        }
                    }
                    catch {
                    }
                }
            }

            /// <summary>
            /// Same path as playSoundEffectMedium with volume 0.2. The 0.2 stays in the volume
            /// field afterwards, so later instance-based plays also use it.
            /// </summary>
            public void playSoundEffectLow(Music music) {
                if (music.soundOn == true && instance.State != SoundState.Playing) {
                    try {
                        volume = 0.2f;

                        if (switchPitch) {
                            if (instance.Pitch == pitch) {
                                instance.Pitch = pitch2;
                                soundEffect.Play(volume, pitch2, pan);
                            }
                            else {
                                instance.Pitch = pitch;
                                soundEffect.Play(volume, pitch, pan);
                            }
                        }
                        else {
                            soundEffect.Play();
                        }
                    }
                    catch {
                    }
                }
            }

            /// <summary>
            /// Same path as playSoundEffectMedium with volume 1.0. This also puts back the full
            /// level that settingsLoad gave, after a Low or Medium call has lowered it.
            /// </summary>
            public void playSoundEffectLoud(Music music) {
                if (music.soundOn == true && instance.State != SoundState.Playing) {
                    try {
                        volume = 1.0f;

                        if (switchPitch) {
                            if (instance.Pitch == pitch) {
                                instance.Pitch = pitch2;
                                soundEffect.Play(volume, pitch2, pan);
                            }
                            else {
                                instance.Pitch = pitch;
                                soundEffect.Play(volume, pitch, pan);
                            }
                        }
                        else {
                            soundEffect.Play();
                        }
                    }
                    catch {
                    }
                }
            }

            /// <summary>
            /// Starts the instance at the stored volume and pan, but only if it is not already
            /// playing, so repeated calls during playback do not restart it. With switchPitch, the
            /// toggle picks the pitch: with the defaults, the first call plays at 0.3 and the next
            /// one, after the first finishes, plays at 0.0. Without switchPitch, the pitch is
            /// forced back to pitch. If playLoop left IsLooped set and stop has not cleared it,
            /// this plays looped.
            /// </summary>
            public void playWhenNotPlaying(Music music) {
                if (music.soundOn == true && instance.State != SoundState.Playing) {
                    try {
                        if (switchPitch) {
                            if (instance.Pitch == pitch) {
                                instance.Pitch = pitch2;
                            }
                            else {
                                instance.Pitch = pitch;
                            }
                        }

                        instance.Volume = volume;
                        // The switchPitch branch above has already picked the pitch, so this only
                        // matters when alternation is off.
                        if (!switchPitch) {
                            instance.Pitch = pitch;
                        }
                        instance.Pan = pan;
                        instance.Play();
                    }
                    catch {
                    }
                }
            }

            /// <summary>
            /// Same as playWhenNotPlaying, except it first writes 0.4 into volume. That level stays
            /// for later calls, such as play.
            /// </summary>
            public void playWhenNotPlayingMedium(Music music) {
                if (music.soundOn == true && instance.State != SoundState.Playing) {
                    try {
                        volume = 0.4f;

                        if (switchPitch) {
                            if (instance.Pitch == pitch) {
                                instance.Pitch = pitch2;
                            }
                            else {
                                instance.Pitch = pitch;
                            }
                        }

                        instance.Volume = volume;
                        if (!switchPitch) {
                            instance.Pitch = pitch;
                        }
                        instance.Pan = pan;
                        instance.Play();
                    }
                    catch {
                    }
                }
            }

            /// <summary>
            /// Unlike the other instance methods, this does not check State before playing. It also
            /// never touches IsLooped, so a looping flag left on by playLoop stays in effect until
            /// stop clears it. Each call still advances the pitch toggle when switchPitch is set.
            /// </summary>
            public void play(Music music) {
                if (music.soundOn == true) {
                    try {
                        if (switchPitch) {
                            if (instance.Pitch == pitch) {
                                instance.Pitch = pitch2;
                            }
                            else {
                                instance.Pitch = pitch;
                            }
                        }

                        instance.Volume = volume;
                        if (!switchPitch) {
                            instance.Pitch = pitch;
                        }
                        instance.Pan = pan;
                        instance.Play();
                    }
                    catch {
                    }
                }
            }

            /// <summary>
            /// Turns looping on through startLoop while the instance is stopped, then starts it, so
            /// it repeats until stop is called. If the instance is paused, State is neither Playing
            /// nor Stopped; startLoop then changes nothing, and Play resumes the instance with
            /// whatever loop setting it already had.
            /// </summary>
            public void playLoop(Music music) {
                if (music.soundOn == true) {
                    try {
                        // This check sits inside the try, so on an unloaded slot the null instance
                        // throws into the empty catch instead of out of the method. In
                        // playWhenNotPlaying the same check sits outside the try.
                        if (instance.State != SoundState.Playing) {
                            if (switchPitch) {
                                if (instance.Pitch == pitch) {
                                    instance.Pitch = pitch2;
                                }
                                else {
                                    instance.Pitch = pitch;
                                }
                            }

                            instance.Volume = volume;
                            if (!switchPitch) {
                                instance.Pitch = pitch;
                            }
                            instance.Pan = pan;
                            // Must come before instance.Play, because startLoop only changes
                            // IsLooped while the state still reads Stopped.
                            startLoop();
                            instance.Play();
                        }
                    }
                    catch {
                    }
                }
            }

            /// <summary>
            /// Stops only the instance. One-shot plays started by the playSoundEffect methods are
            /// separate from the instance and keep going. After the Stop call, the state reads
            /// Stopped, which lets endLoop clear IsLooped, so a later play or playWhenNotPlaying
            /// runs once instead of looping.
            /// </summary>
            public void stop() {
                try {
                    if (instance.State != SoundState.Stopped) {
                        instance.Stop();
                        endLoop();
                    }
                }
                catch {

                }
            }

            /// <summary>
            /// Returns true only when it actually cleared the flag, which needs the instance both
            /// stopped and looping. A playing or paused instance, one that is not looping, or a
            /// null instance all give false. stop ignores the result.
            /// </summary>
            public bool endLoop() {
                try {
                    if (instance.State == SoundState.Stopped) {
                        if (instance.IsLooped) {
                            instance.IsLooped = false;
                            return true;
                        }
                    }
                }
                catch {

                }

                return false;
            }

            /// <summary>
            /// Returns true only when it turned looping on, which needs the instance stopped and
            /// not already looping. A paused instance keeps its current setting, and the method
            /// returns false. playLoop ignores the result and plays either way.
            /// </summary>
            public bool startLoop() {
                try {
                    if (instance.State == SoundState.Stopped) {
                        if (!instance.IsLooped) {
                            instance.IsLooped = true;
                            return true;
                        }
                    }
                }
                catch {

                }

                return false;
            }
        }
    }
}
