/*
 * Runs the main menu screen: a platform slides in from the left, then moves between five columns
 * (how-to, single player, multiplayer, options, extras) as the first pad moves left and right.
 * While the platform is stopped, up and down pick an entry inside the current column, and A opens
 * that entry by changing game1's general state and preparing the matching mode, options screen,
 * tutorial or extras page. load must run once before set, and set before each visit. After that,
 * update is called every frame before draw, and draw reads the platform position, the laser fade
 * and the sub-selections that update leaves behind.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace Kinetic_Kube_S_Xbox
	{
	/// <summary>
	/// Holds the menu state between frames: which column the platform is heading to or resting on,
	/// the sub-selection inside each column, and every texture the menu draws.
	/// </summary>
	public class MainMenu
	{
		/// <summary>
		/// Laser is a struct held in this field, so calling laser.load and laser.update on it
		/// changes the stored value in place.
		/// </summary>
		public Laser laser;
		/// <summary>
		/// Target column for the platform. While platformStruct.moving is true the platform is
		/// still sliding toward this column's X stop.
		/// </summary>
		public PlatformState platformState;
		public PlatformStruct platformStruct;
		public SingleState singleState;
		public SingleStruct singleStruct;
		public MultiState multiState;
		public MultiStruct multiStruct;
		public HowtoState howToState;
		public HowToStruct howToStruct;
		public OptionsState optionsState;
		public OptionsStruct optionsStruct;
		public ExtraState extraState;
		public ExtraStruct extraStruct;
		public Color whiteColor;

		public Texture2D whiteBox;
		public Texture2D background;
		/// <summary>
		/// Kept on a 0 to 255 scale and divided by 255 in draw, so 70 gives a background opacity of
		/// about 0.27.
		/// </summary>
		public float backgroundAlpha;
		public Texture2D textOver;
		public Texture2D back;
		public Texture2D lining;
		public Texture2D platform;

		/// <summary>
		/// Every full-screen layer is drawn into this 1280x720 rectangle, so all of those textures
		/// are stretched to the same area.
		/// </summary>
		public Rectangle fullRect;
		public Rectangle platformRect;

		/// <summary>
		/// Pixels moved per frame. The movement loops step one pixel at a time and test the target
		/// before each step, so the platform stops exactly on a stop. This holds even when the
		/// distance is not a multiple of 7, such as the 194 pixels from 494 to 688.
		/// </summary>
		public int platSpeed;

		public Texture2D howToSub;
		public Texture2D singleSub;
		public Texture2D multiSub;
		public Texture2D optionsSub;
		public Texture2D extraSub;

		/// <summary>
		/// Loads every texture and sets the starting values. set, update and draw all read fields
		/// filled here, so this has to run first.
		/// </summary>
		public void load(ContentManager content)
			{
			whiteBox = content.Load<Texture2D>("whitebox");
			textOver = content.Load<Texture2D>("MainMenu\\meTextOver");
			back = content.Load<Texture2D>("MainMenu\\meBack");
			lining = content.Load<Texture2D>("MainMenu\\meLining");
			platform = content.Load<Texture2D>("MainMenu\\mePlatform");

			fullRect = new Rectangle(0, 0, 1280, 720);
			// Height 275 is fixed. X is only a starting value, because set moves the platform
			// off-screen before the menu is shown.
			platformRect = new Rectangle(0, 275, platform.Width, platform.Height);

			platSpeed = 7;

			platformState = PlatformState.single;

			platformStruct = new PlatformStruct();
			platformStruct.load(content);

			background = content.Load<Texture2D>("Background\\background");
			backgroundAlpha = 70;

			whiteColor = Color.White;

			laser = new Laser();
			laser.load(content);

			howToSub = content.Load<Texture2D>("MainMenu\\meHowToSub");
			singleSub = content.Load<Texture2D>("MainMenu\\meSingleSub");
			multiSub = content.Load<Texture2D>("MainMenu\\meMultiSub");
			optionsSub = content.Load<Texture2D>("MainMenu\\meOptionsSub");
			extraSub = content.Load<Texture2D>("MainMenu\\meExtrasSub");

			singleStruct = new SingleStruct();
			singleStruct.kinetic = content.Load<Texture2D>("MainMenu\\Single\\meSingleKinetic");
			singleStruct.survival = content.Load<Texture2D>("MainMenu\\Single\\meSingleSurvival");
			singleStruct.jump = content.Load<Texture2D>("MainMenu\\Single\\meSingleJump");

			multiStruct = new MultiStruct();
			multiStruct.kinetic = content.Load<Texture2D>("MainMenu\\Multi\\meMultiKinetic");
			multiStruct.survival = content.Load<Texture2D>("MainMenu\\Multi\\meMultiSurvival");

			howToStruct = new HowToStruct();
			howToStruct.tutorial = content.Load<Texture2D>("MainMenu\\HowTo\\meHowToTutorial");
			
			optionsStruct = new OptionsStruct();
			optionsStruct.settings = content.Load<Texture2D>("MainMenu\\Options\\meOptionsSettings");
			
			extraStruct = new ExtraStruct();
			extraStruct.share = content.Load<Texture2D>("MainMenu\\Extras\\meExtrasShare");
			extraStruct.social = content.Load<Texture2D>("MainMenu\\Extras\\meExtrasSocial");
			extraStruct.credits = content.Load<Texture2D>("MainMenu\\Extras\\meExtrasCredits");
			}

		/// <summary>
		/// Prepares a fresh visit to the menu. It puts the platform just past the left edge, makes
		/// the laser invisible and set to fade in, and selects single player kinetic with moving
		/// true.
		/// </summary>
		public void set()
		{
			// With X at minus the platform width, the platform is fully off-screen, and
			// movePlatOnScreen has a full slide to make before the menu takes input.
			platformRect.X = -platformRect.Width;
			laser.alpha = 0;
			laser.alphaBool = true;
			platformStruct.moving = true;
			platformState = PlatformState.single;
			singleState = SingleState.kinetic;
		}

		/// <summary>
		/// Slides the platform in by up to platSpeed pixels and returns true once X has reached
		/// 102, which is also howToX. A call that only arrives at 102 on its last step still
		/// returns false, and the next call returns true. For example, from X 100 the steps give
		/// 101 and 102, and the third check returns true at once.
		/// </summary>
		public bool movePlatOnScreen() 
			{
			for (int i = 0; i < platSpeed; i++)
				{
				if (platformRect.X < 102)
					platformRect.X += 1;
				else
					{
					return true;
					}
				}
			return false;
			}

		/// <summary>
		/// Handles one frame for the current column. While moving, it steps toward that column's X
		/// stop. Once stopped, it reads the first pad and either moves to a neighbouring column,
		/// changes the sub-selection, or for single and multi starts a game mode when A is pressed.
		/// </summary>
		public void movePlatform(Game1 game1)
		{
			switch(platformState)
			{
				case PlatformState.howTo:
					
					// Each column repeats this pattern. Up to platSpeed one-pixel steps are taken
					// toward the stop, and moving is cleared on the first iteration that finds X
					// already there. The slide from 102 to 298 takes 28 frames of 7 pixels.
					if (platformStruct.moving == true)
					{
						for (int i = 0; i < platSpeed; i++)
						{
							if (platformRect.X != platformStruct.howToX)
							{
								if (platformRect.X > platformStruct.howToX)
								{
									platformRect.X -= 1;
								}
								else if (platformRect.X < platformStruct.howToX)
								{
									platformRect.X += 1;
								}
							}
							else
							{
								platformStruct.moving = false;
							}
						}
					}
					else
					{
						// A press counts only on the frame a button goes from released in oldPad
						// to pressed in pad, or when game1.holdingLefttoRight(0) returns true.
						// How-to is the leftmost column, so only Right leads anywhere.
						if ((game1.pad[0].DPad.Right == ButtonState.Pressed && game1.oldPad[0].DPad.Right == ButtonState.Released) || game1.holdingLefttoRight(0))
						{
							game1.sounds.menu.scroll.play(game1.music);
							platformState = PlatformState.single;
							singleState = SingleState.kinetic;
							platformStruct.moving = true;
						}
						else if ((game1.pad[0].DPad.Left == ButtonState.Pressed && game1.oldPad[0].DPad.Left == ButtonState.Released) || game1.holdingLefttoLeft(0))
						{
						}
						else if ((game1.pad[0].DPad.Down == ButtonState.Pressed && game1.oldPad[0].DPad.Down == ButtonState.Released) || game1.holdingLefttoDown(0))
						{
						}
						else if ((game1.pad[0].DPad.Up == ButtonState.Pressed && game1.oldPad[0].DPad.Up == ButtonState.Released) || game1.holdingLefttoUp(0))
						{
						}
					}
				break;

				case PlatformState.single:
					
					if (platformStruct.moving == true)
					{
						for (int i = 0; i < platSpeed; i++)
						{
							if (platformRect.X != platformStruct.singleX)
							{
								if (platformRect.X > platformStruct.singleX)
								{
									platformRect.X -= 1;
								}
								else if (platformRect.X < platformStruct.singleX)
								{
									platformRect.X += 1;
								}
							}
							else
							{
								platformStruct.moving = false;
							}
						}
					}
					else
					{
						// A is handled here only for single and multi. For how-to, options and
						// extras, update calls the sendTo methods instead, which run only after
						// this method has returned with moving false.
						if (game1.pad[0].Buttons.A == ButtonState.Pressed && game1.oldPad[0].Buttons.A == ButtonState.Released)
						{
							game1.sounds.menu.forward.play(game1.music);

							switch (singleState)
							{
								// Single player kinetic starts whether or not trialOn is set. The
								// score rewrite comes before set, as in the other branches.
								case SingleState.kinetic:
									game1.gameState.generalState = GameState.GeneralState.singlePlayerKinetic;
									game1.score.rewrite();
									game1.singleKinetic.set(game1);
								break;

								case SingleState.survival:
									// When trialOn is true, this entry and the other non-kinetic
									// single entries play a video through theTheater instead of
									// starting the mode, and generalState stays on the menu.
									if (game1.trialOn == false)
									{
										game1.gameState.generalState = GameState.GeneralState.singlePlayerSurvival;
										game1.score.rewriteSingleSurvival();
										game1.singleSurvival.set(game1);
									}
									else
									{
										game1.theTheater.setSurvivalVideo(game1.music.soundOn);
									}
								break;

								case SingleState.jump:
									if (game1.trialOn == false)
									{
										game1.gameState.generalState = GameState.GeneralState.singlePlayerJump;
										game1.score.rewriteJump();
										game1.singleJump.set(game1);
									}
									else
									{
										game1.theTheater.setBombVideo(game1.music.soundOn);
									}
								break;
							}
						}
						else if ((game1.pad[0].DPad.Right == ButtonState.Pressed && game1.oldPad[0].DPad.Right == ButtonState.Released) || game1.holdingLefttoRight(0))
						{
							game1.sounds.menu.scroll.play(game1.music);
							platformState = PlatformState.multi;
							multiState = MultiState.kinetic;
							platformStruct.moving = true;
						}
						else if ((game1.pad[0].DPad.Left == ButtonState.Pressed && game1.oldPad[0].DPad.Left == ButtonState.Released) || game1.holdingLefttoLeft(0))
						{
							game1.sounds.menu.scroll.play(game1.music);
							platformState = PlatformState.howTo;
							howToState = HowtoState.tutorial;
							platformStruct.moving = true;
						}
						else if ((game1.pad[0].DPad.Down == ButtonState.Pressed && game1.oldPad[0].DPad.Down == ButtonState.Released) || game1.holdingLefttoDown(0))
						{
							game1.sounds.menu.scroll.play(game1.music);

							// Down moves kinetic to survival to jump and does not wrap. At jump
							// nothing changes, but the scroll sound has already played.
							if (singleState == SingleState.kinetic)
							{
							singleState = SingleState.survival;
							}
							else if (singleState == SingleState.survival)
							{
							singleState = SingleState.jump;
							}
							else if (singleState == SingleState.jump)
							{
							}
						}
						else if ((game1.pad[0].DPad.Up == ButtonState.Pressed && game1.oldPad[0].DPad.Up == ButtonState.Released) || game1.holdingLefttoUp(0))
						{
							game1.sounds.menu.scroll.play(game1.music);

							// Up mirrors Down and also does not wrap. At kinetic it only plays the
							// scroll sound.
							if (singleState == SingleState.kinetic)
							{
							}
							else if (singleState == SingleState.survival)
							{
								singleState = SingleState.kinetic;
							}
							else if (singleState == SingleState.jump)
							{
								singleState = SingleState.survival;
							}
						}
					}
				break;

				case PlatformState.multi:
					
					if (platformStruct.moving == true)
					{
						for (int i = 0; i < platSpeed; i++)
						{
							if (platformRect.X != platformStruct.multiX)
							{
								if (platformRect.X > platformStruct.multiX)
								{
									platformRect.X -= 1;
								}
								else if (platformRect.X < platformStruct.multiX)
								{
									platformRect.X += 1;
								}
							}
							else
							{
								platformStruct.moving = false;
							}
						}
					}
					else
					{
						// In multiplayer both entries depend on trialOn: when it is set, A plays a
						// video instead of starting the mode.
						if (game1.pad[0].Buttons.A == ButtonState.Pressed && game1.oldPad[0].Buttons.A == ButtonState.Released)
						{
							game1.sounds.menu.forward.play(game1.music);

							switch(multiState)
							{
								case MultiState.kinetic:

								if (game1.trialOn == false)
								{
									game1.gameState.generalState = GameState.GeneralState.multiKinetic;
									game1.score.rewrite();
									game1.multiPlayerKinetic.set(game1);
								}
								else
								{
									game1.theTheater.setMultiKineticVideo(game1.music.soundOn);
								}
								break;

								case MultiState.survival:
								if (game1.trialOn == false)
								{
									game1.gameState.generalState = GameState.GeneralState.multiSurvival;
									game1.score.rewriteSingleSurvival();
									game1.multiSurvival.set(game1);
								}
								else
								{
									game1.theTheater.setSurvivalVideo(game1.music.soundOn);
								}
								break;
							}
						}
						else if ((game1.pad[0].DPad.Right == ButtonState.Pressed && game1.oldPad[0].DPad.Right == ButtonState.Released) || game1.holdingLefttoRight(0))
						{
							// Moving to a new column always resets that column's sub-selection to
							// its first entry and starts a new slide.
							game1.sounds.menu.scroll.play(game1.music);
							optionsState = OptionsState.settings;
							platformState = PlatformState.options;
							platformStruct.moving = true;
						}
						else if ((game1.pad[0].DPad.Left == ButtonState.Pressed && game1.oldPad[0].DPad.Left == ButtonState.Released) || game1.holdingLefttoLeft(0))
						{
							game1.sounds.menu.scroll.play(game1.music);
							platformState = PlatformState.single;
							singleState = SingleState.kinetic;
							platformStruct.moving = true;
						}
						else if ((game1.pad[0].DPad.Down == ButtonState.Pressed && game1.oldPad[0].DPad.Down == ButtonState.Released) || game1.holdingLefttoDown(0))
						{
							game1.sounds.menu.scroll.play(game1.music);
							// Multiplayer has only two entries, so Down always selects survival
							// and Up always selects kinetic. The sound plays even when the entry
							// is already selected.
							multiState = MultiState.survival;
						}
						else if ((game1.pad[0].DPad.Up == ButtonState.Pressed && game1.oldPad[0].DPad.Up == ButtonState.Released) || game1.holdingLefttoUp(0))
						{
							game1.sounds.menu.scroll.play(game1.music);
							multiState = MultiState.kinetic;
						}
					}
				break;

				case PlatformState.options:
					
					if (platformStruct.moving == true)
					{
						for (int i = 0; i < platSpeed; i++)
						{
							if (platformRect.X != platformStruct.optionsX)
							{
								if (platformRect.X > platformStruct.optionsX)
								{
									platformRect.X -= 1;
								}
								else if (platformRect.X < platformStruct.optionsX)
								{
									platformRect.X += 1;
								}
							}
							else
							{
								platformStruct.moving = false;
							}
						}
					}
					else
					{
						// Options holds a single entry, so Up and Down do nothing here. A is read
						// in sendToOptions.
						if ((game1.pad[0].DPad.Right == ButtonState.Pressed && game1.oldPad[0].DPad.Right == ButtonState.Released) || game1.holdingLefttoRight(0))
						{
							game1.sounds.menu.scroll.play(game1.music);
							platformState = PlatformState.extra;
							extraState = ExtraState.share;
							platformStruct.moving = true;
						}
						else if ((game1.pad[0].DPad.Left == ButtonState.Pressed && game1.oldPad[0].DPad.Left == ButtonState.Released) || game1.holdingLefttoLeft(0))
						{
							game1.sounds.menu.scroll.play(game1.music);
							platformState = PlatformState.multi;
							multiState = MultiState.kinetic;
							platformStruct.moving = true;
						}
						else if ((game1.pad[0].DPad.Down == ButtonState.Pressed && game1.oldPad[0].DPad.Down == ButtonState.Released) || game1.holdingLefttoDown(0))
						{
						}
						else if ((game1.pad[0].DPad.Up == ButtonState.Pressed && game1.oldPad[0].DPad.Up == ButtonState.Released) || game1.holdingLefttoUp(0))
						{
						}
					}
				break;

				case PlatformState.extra:
					
					if (platformStruct.moving == true)
					{
						for (int i = 0; i < platSpeed; i++)
						{
							if (platformRect.X != platformStruct.extraX)
							{
								if (platformRect.X > platformStruct.extraX)
								{
									platformRect.X -= 1;
								}
								else if (platformRect.X < platformStruct.extraX)
								{
									platformRect.X += 1;
								}
							}
							else
							{
								platformStruct.moving = false;
							}
						}
					}
					else
					{
						// Extras is the rightmost column, so Right has no effect.
						if ((game1.pad[0].DPad.Right == ButtonState.Pressed && game1.oldPad[0].DPad.Right == ButtonState.Released) || game1.holdingLefttoRight(0))
						{
						}
						else if ((game1.pad[0].DPad.Left == ButtonState.Pressed && game1.oldPad[0].DPad.Left == ButtonState.Released) || game1.holdingLefttoLeft(0))
						{
							game1.sounds.menu.scroll.play(game1.music);
							optionsState = OptionsState.settings;
							platformState = PlatformState.options;
							platformStruct.moving = true;
						}
						else if ((game1.pad[0].DPad.Down == ButtonState.Pressed && game1.oldPad[0].DPad.Down == ButtonState.Released) || game1.holdingLefttoDown(0))
						{
							game1.sounds.menu.scroll.play(game1.music);

							if (extraState == ExtraState.share)
							{
							extraState = ExtraState.social;
							}
							else if (extraState == ExtraState.social)
							{
							extraState = ExtraState.credits;
							}
							else if (extraState == ExtraState.credits)
							{
							}
						}
						else if ((game1.pad[0].DPad.Up == ButtonState.Pressed && game1.oldPad[0].DPad.Up == ButtonState.Released) || game1.holdingLefttoUp(0))
						{
							game1.sounds.menu.scroll.play(game1.music);

							if (extraState == ExtraState.share)
							{
							}
							else if (extraState == ExtraState.social)
							{
								extraState = ExtraState.share;
							}
							else if (extraState == ExtraState.credits)
							{
								extraState = ExtraState.social;
							}
						}
					}
				break;
			}
		}
		
		/// <summary>
		/// Per-frame entry point. Back starts the exit flow. Otherwise the title fade advances, and
		/// nothing else happens until movePlatOnScreen reports the platform in place, so input is
		/// ignored during the slide-in.
		/// </summary>
		public void update(Game1 game1)
		{
			if (game1.pad[0].Buttons.Back == ButtonState.Pressed && game1.oldPad[0].Buttons.Back == ButtonState.Released)
				{
				game1.exit.setExitGame(game1);
				}
			else
				{
				game1.splash.updateTitleAlpha();

				// movePlatform runs before the B check, so a press that movePlatform acts on in
				// this frame is followed by the B test. If both fire, generalState ends as splash
				// because that assignment comes last.
				if (movePlatOnScreen())
					{
					movePlatform(game1);

					// B goes back to the splash screen and resets the controller-choice screen to
					// its chooseTwo state before doing so.
					if (game1.pad[0].Buttons.B == ButtonState.Pressed && game1.oldPad[0].Buttons.B == ButtonState.Released)
						{
						game1.sounds.menu.back.play(game1.music);
						game1.chooseControllers.chooseState = ChooseControllers.ChooseState.chooseTwo;
						game1.chooseControllers.controllerCenter.resetAll(5);
						game1.gameState.generalState = GameState.GeneralState.splash;
						}
					else
						{
						// The sendTo methods run only when the platform is stopped, so A cannot
						// open an entry while the platform is sliding. Single and multi are left
						// out here because movePlatform already handles their A press.
						if (platformStruct.moving == false)
							{
							switch (this.platformState)
								{
								case PlatformState.howTo:
									sendToHowToPlay(game1);
									break;

								case PlatformState.single:
									break;

								case PlatformState.multi:
									break;


								case PlatformState.options:
									sendToOptions(game1);
									break;

								case PlatformState.extra:
									sendToExtra(game1);
									break;
								}
							}
						}
					// The laser follows the platform's current X on every frame after the
					// slide-in. Before that it keeps its load position, while its alpha, reset to
					// 0 by set, keeps it invisible.
					laser.update(platformRect.X);
					}
				}
			}
		
		/// <summary>
		/// Opens the options screen on a fresh A press while the settings entry is selected, then
		/// calls game1.options.set to prepare it.
		/// </summary>
		public void sendToOptions(Game1 game1)
		{
			if (optionsState == OptionsState.settings)
			{
				if (game1.pad[0].Buttons.A == ButtonState.Pressed && game1.oldPad[0].Buttons.A == ButtonState.Released)
				{
					game1.sounds.menu.forward.play(game1.music);

					game1.gameState.generalState = GameState.GeneralState.options;
					game1.options.set();
				}
			}
		}
		
		/// <summary>
		/// Opens the tutorial on a fresh A press. The general state changes first, then theTheater
		/// starts the tutorials with the current sound setting.
		/// </summary>
		public void sendToHowToPlay(Game1 game1)
		{
			if (howToState == HowtoState.tutorial)
			{
				if (game1.pad[0].Buttons.A == ButtonState.Pressed && game1.oldPad[0].Buttons.A == ButtonState.Released)
				{
					game1.sounds.menu.forward.play(game1.music);
					game1.gameState.generalState = GameState.GeneralState.tutorial;
					game1.theTheater.setTutorials(game1.music.soundOn);
				}
			}
		}

		/// <summary>
		/// Maps the selected extras entry to the matching Extras.State on a fresh A press. All
		/// three entries switch generalState to extra.
		/// </summary>
		public void sendToExtra(Game1 game1)
		{
			if (extraState == ExtraState.share)
			{
				if (game1.pad[0].Buttons.A == ButtonState.Pressed && game1.oldPad[0].Buttons.A == ButtonState.Released)
				{
					game1.sounds.menu.forward.play(game1.music);
					game1.gameState.generalState = GameState.GeneralState.extra;
					game1.extras.state = Extras.State.share;
				}
			}
			else if (extraState == ExtraState.social)
			{
				if (game1.pad[0].Buttons.A == ButtonState.Pressed && game1.oldPad[0].Buttons.A == ButtonState.Released)
				{
					game1.gameState.generalState = GameState.GeneralState.extra;
					game1.extras.state = Extras.State.social;
				}
			}
			else if (extraState == ExtraState.credits)
			{
				if (game1.pad[0].Buttons.A == ButtonState.Pressed && game1.oldPad[0].Buttons.A == ButtonState.Released)
				{
					game1.gameState.generalState = GameState.GeneralState.extra;
					game1.extras.state = Extras.State.credits;
				}
			}
		}

		/// <summary>
		/// Draws back to front: background, menu frame, title backing and text, the platform, the
		/// laser glow over the platform, then the lining, beam, side lasers and title on top.
		/// </summary>
		public void draw(Splash splash, SpriteBatch spriteBatch)
			{
			// backgroundAlpha is a float, so the division by 255 keeps its fraction instead of
			// rounding to zero.
			spriteBatch.Draw(background, fullRect, whiteColor * (backgroundAlpha / 255));
			spriteBatch.Draw(back, fullRect, Color.White);
			spriteBatch.Draw(splash.three.titleBack, fullRect, Color.White);
			spriteBatch.Draw(textOver, fullRect, Color.White);
			spriteBatch.Draw(platform, platformRect, Color.White);
			// The laser is the white box tinted with laser.color and faded by alpha / 255. At an
			// alpha of 0 it draws fully transparent.
			spriteBatch.Draw(whiteBox, laser.rect, laser.color * (laser.alpha / 255));
			spriteBatch.Draw(lining, fullRect, Color.White);
			spriteBatch.Draw(splash.three.beam, fullRect, Color.White);
			spriteBatch.Draw(splash.three.leftLaser, splash.three.leftLaserRect, Color.White);
			spriteBatch.Draw(splash.three.rightLaser, splash.three.rightLaserRect, Color.White);
			spriteBatch.Draw(splash.three.title, fullRect, whiteColor * (splash.three.titleAlpha / 255));

			// Column and entry overlays appear only once the platform has stopped, so nothing is
			// highlighted during a slide.
			if (platformStruct.moving == false)
				{
				if (platformState == PlatformState.howTo)
					{
					spriteBatch.Draw(howToSub, fullRect, Color.White);

					if (howToState == HowtoState.tutorial)
						{
						spriteBatch.Draw(howToStruct.tutorial, fullRect, Color.White);
						}
					}
				else if (platformState == PlatformState.single)
					{
					spriteBatch.Draw(singleSub, fullRect, Color.White);

					if (singleState == SingleState.kinetic)
						{
						spriteBatch.Draw(singleStruct.kinetic, fullRect, Color.White);
						}
					else if (singleState == SingleState.survival)
						{
						spriteBatch.Draw(singleStruct.survival, fullRect, Color.White);
						}
					else if (singleState == SingleState.jump)
						{
						spriteBatch.Draw(singleStruct.jump, fullRect, Color.White);
						}
					}
				else if (platformState == PlatformState.multi)
					{
					spriteBatch.Draw(multiSub, fullRect, Color.White);

					if (multiState == MultiState.kinetic)
						{
						spriteBatch.Draw(multiStruct.kinetic, fullRect, Color.White);
						}
					else if (multiState == MultiState.survival)
						{
						spriteBatch.Draw(multiStruct.survival, fullRect, Color.White);
						}
					}
				else if (platformState == PlatformState.options)
					{
					spriteBatch.Draw(optionsSub, fullRect, Color.White);

					if (optionsState == OptionsState.settings)
						{
						spriteBatch.Draw(optionsStruct.settings, fullRect, Color.White);
						}
					}
				else if (platformState == PlatformState.extra)
					{
					spriteBatch.Draw(extraSub, fullRect, Color.White);

					if (extraState == ExtraState.share)
						{
						spriteBatch.Draw(extraStruct.share, fullRect, Color.White);
						}
					else if (extraState == ExtraState.social)
						{
						spriteBatch.Draw(extraStruct.social, fullRect, Color.White);
						}
					else if (extraState == ExtraState.credits)
						{
						spriteBatch.Draw(extraStruct.credits, fullRect, Color.White);
						}
					}
				}
			}

		/// <summary>
		/// Red glow that tracks the platform and pulses its alpha between minAlpha and maxAlpha by
		/// fader steps per frame. alphaBool is true while the alpha is rising.
		/// </summary>
		public struct Laser
			{
			public Rectangle rect;
			
			public float alpha;
			public bool alphaBool;
			public int minAlpha, maxAlpha, fader;
			
			public Color color;

			public void load(ContentManager content)
				{
				fader = 4;

				color = Color.Red;
				alpha = 0;
				alphaBool = true;

				// Only the width, the height and Y stay as set here, because update overwrites X
				// on every call.
				rect = new Rectangle(541, 358, 194, 77);
				minAlpha = 80;
				maxAlpha = 255;
				}

			/// <summary>
			/// Positions the glow 47 pixels right of the platform's X, then moves alpha up to 4
			/// steps in the current direction. On reaching a limit it flips alphaBool and stops
			/// early. For example, from 253 rising, it steps to 254, then 255, then sees 255 is not
			/// below maxAlpha and turns to falling.
			/// </summary>
			public void update(int x)
				{
				rect.X = x + 47;

				if (alphaBool == true)
					{
					for (int j = 0; j < fader; j++)
						{
						if (alpha < maxAlpha)
							alpha += 1;
						else
							{
							alphaBool = false;
							// Setting j to fader ends the loop, so the frame that flips direction
							// does not also step the other way.
							j = fader;
							}
						}
					}
				else
					{
					for (int j = 0; j < fader; j++)
						{
						if (alpha > minAlpha)
							alpha -= 1;
						else
							{
							alphaBool = true;
							j = fader;
							}
						}
					}
				}
			}

		/// <summary>
		/// moving is shared between update, movePlatform and draw. While it is true, input, the
		/// sendTo calls and the sub-menu overlays are all skipped.
		/// </summary>
		public struct PlatformStruct
			{
			public bool moving;

			/// <summary>
			/// X stops for the five columns, left to right. howToX at 102 matches the point where
			/// movePlatOnScreen finishes the slide-in.
			/// </summary>
			public int howToX, singleX, multiX, optionsX, extraX;

			public void load(ContentManager content)
				{
				howToX = 102;
				singleX = 298;
				multiX = 494;
				optionsX = 688;
				extraX = 886;
				moving = true;
				}
			}
		
		public enum ExtraState
			{
			share,
			social,
			credits
			}

		public struct ExtraStruct
			{
			public Texture2D share;
			public Texture2D social;
			public Texture2D credits;
			}
		
		public struct HowToStruct
			{
			public Texture2D tutorial;
			}
		
		public enum HowtoState
			{
			tutorial
			}
		
		public enum MultiState
			{
			kinetic,
			survival
			}

		public struct MultiStruct
			{
			public Texture2D kinetic;
			public Texture2D survival;
			}
		
		public enum OptionsState
			{
			settings
			}
		
		public struct OptionsStruct
			{
			public Texture2D settings;
			}
		
		/// <summary>
		/// Declared in the same left-to-right order as the columns the platform visits.
		/// </summary>
		public enum PlatformState
			{
			howTo,
			single,
			multi,
			options,
			extra
			}
		
		public enum SingleState
			{
			kinetic,
			survival,
			jump
			}

		public struct SingleStruct
			{
			public Texture2D kinetic;
			public Texture2D survival;
			public Texture2D jump;
			}
		}
	}
