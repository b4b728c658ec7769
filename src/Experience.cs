/*
 * Runs the single-player experience screen, where accumulated experience points buy ranks in four
 * technique rows (shot, pilot, regen, block) and one bought technique can be equipped. load() must
 * run first: it fills the textures, fonts, selector geometry and the four Technique values, and
 * places each row's strings from the selector's fixed Y positions. set() then puts the cursor on
 * the shot row and restores bought ranks from the saved experience flags. update() is called per
 * frame and reads controller 0 to move the cursor, buy, equip or share. draw() renders the
 * selected row from the same shared expState and equipState.
 */
using System;
using System.Linq;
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
	/// Holds the screen's state between frames; the point total itself lives in
	/// game1.score.sKineticHighScores, which update() and the addExp methods both change.
	/// </summary>
	public class Experience
	{
		//Score add
		public void addExp450(Game1 game1)
		{
			// Each addExp method adds a fixed amount straight to the saved total; none of them
			// caps it or sets the storage manager's save flag.
			game1.score.sKineticHighScores.experiencePoints += 450;
		}
		public void addExp200(Game1 game1)
		{
			game1.score.sKineticHighScores.experiencePoints += 200;
		}
		public void addExp100(Game1 game1)
		{
			game1.score.sKineticHighScores.experiencePoints += 100;
		}
		public void addExp2(Game1 game1)
		{
			game1.score.sKineticHighScores.experiencePoints += 2;
		}
		public void addExp50(Game1 game1)
		{
			game1.score.sKineticHighScores.experiencePoints += 50;
		}
		public void addExp10(Game1 game1)
		{
			game1.score.sKineticHighScores.experiencePoints += 10;
		}
		public void addExp5(Game1 game1)
		{
			game1.score.sKineticHighScores.experiencePoints += 5;
		}

		#region Covers
		/// <summary>
		/// Full-screen overlay textures, one per row; draw() lays the three covers of the
		/// unselected rows over the screen.
		/// </summary>
		public struct Covers
		{
			public Texture2D trickShots, autoPilot, shipHealing, blockShots;
			/// <summary>
			/// The asset paths are relative to the content root and use the backslash form passed
			/// to ContentManager.Load.
			/// </summary>
			public void load(ContentManager content)
			{
				trickShots = content.Load<Texture2D>(@"SingleKinetic\exp\trickShotsCover");
				autoPilot = content.Load<Texture2D>(@"SingleKinetic\exp\autoPilotCover");
				shipHealing = content.Load<Texture2D>(@"SingleKinetic\exp\shipHealingCover");
				blockShots = content.Load<Texture2D>(@"SingleKinetic\exp\blockShotsCover");
			}
		}
		#endregion
		/// <summary>
		/// Structs held in fields are changed in place, as with cover.load and selector.moveToShot;
		/// copying one into a local would change only the copy.
		/// </summary>
		public Covers cover;
		public Texture2D checkEquip, xEquip, buttonEquip;
		public SpriteFont largeFont, smallFont, selectorFont;
		/// <summary>
		/// Drawing every overlay into this 1280x720 rectangle stretches each texture to the whole
		/// screen, so the art carries its own layout.
		/// </summary>
		public Rectangle fullRect;
		/// <summary>
		/// The row under the cursor, shared by update(), draw() and decideTextForTechnique().
		/// </summary>
		public ExpState expState;
		/// <summary>
		/// Only one technique can be equipped at a time, because a single field records it for all
		/// four rows.
		/// </summary>
		public EquipState equipState;

		/// <summary>
		/// One rank ladder per row, each a mutable struct that only changes through its own
		/// methods.
		/// </summary>
		public Technique shotTech, pilotTech, regenTech, blockTech;

		#region Selector
		/// <summary>
		/// The highlight box over the current row, plus the cached "Exp:" label drawn inside it.
		/// </summary>
		public struct Selector
		{
			public Texture2D texture;
			public Rectangle rect;
			public int shotY, pilotY, regenY, blockY;
			/// <summary>
			/// Last point total written into expText, so the string is rebuilt only when the total
			/// changes rather than every frame.
			/// </summary>
			public int oldExp;
			public string expText;
			public Vector2 expVector, expOffSet;

			/// <summary>
			/// Called at the end of each update(); if the total drops after a purchase, the next
			/// call picks up the new value.
			/// </summary>
			public void writeExp(Game1 game1)
			{
				if (oldExp != game1.score.sKineticHighScores.experiencePoints)
				{
					oldExp = game1.score.sKineticHighScores.experiencePoints;
					expText = "Exp: " + oldExp.ToString();
				}
			}

			/// <summary>
			/// Sets the selector geometry; the Technique strings are later positioned from these
			/// same Y values, so changing them moves both.
			/// </summary>
			public void load(ContentManager content)
			{
				texture = content.Load<Texture2D>(@"SingleKinetic\exp\expSelector");
				// X stays at 149 for every row, and only Y changes as the cursor moves.
				rect = new Rectangle(149, 0, texture.Width, texture.Height);
				oldExp = 0;
				expText = "Exp: 0";
				expOffSet = new Vector2(95f, 50f);
				// Rows are 129 pixels apart: 72, 201, 330 and 459.
				shotY = 72;
				pilotY = shotY + 129;
				regenY = pilotY + 129;
				blockY = regenY + 129;
			}
			/// <summary>
			/// Each move method sets rect.Y, then places the exp label at expOffSet from the box's
			/// corner; on the shot row that is (95+149, 50+72) = (244, 122).
			/// </summary>
			public void moveToShot()
			{
				rect.Y = shotY;
				expVector = expOffSet;
				expVector.X += rect.X;
				expVector.Y += rect.Y;
			}
			public void moveToPilot()
			{
				rect.Y = pilotY;
				expVector = expOffSet;
				expVector.X += rect.X;
				expVector.Y += rect.Y;
			}
			public void moveToRegen()
			{
				rect.Y = regenY;
				expVector = expOffSet;
				expVector.X += rect.X;
				expVector.Y += rect.Y;
			}
			public void moveToBlock()
			{
				rect.Y = blockY;
				expVector = expOffSet;
				expVector.X += rect.X;
				expVector.Y += rect.Y;
			}
		}
		#endregion
		public Selector selector;

		#region Technique
		/// <summary>
		/// One purchasable ladder: none, one, two, three, then done. cost always holds the price of
		/// the next rank and is 0 once all three are bought.
		/// </summary>
		public struct Technique
		{
			/// <summary>
			/// currentAbility is the rank held; nextAbility is the rank a purchase would give, and
			/// done means nothing is left to buy.
			/// </summary>
			public State currentAbility, nextAbility;

			public int cost;
			public string costString;
			public Vector2 costVector, costVectorOffset;
			/// <summary>
			/// Prices of ranks one to three; only these are set at load, and cost is copied from
			/// them as ranks change.
			/// </summary>
			public int costOne, costTwo, costThree;

			public Vector2 currentAbilityVector, cAbOffset;
			public string currentAbilityString;
			public Vector2 nextAbilityVector, nAbOffset;
			public string nextAbilityString;
			public string oneString, twoString, threeString;

			/// <summary>
			/// Turns the offsets into screen positions for a row whose corner is (x, y); for the
			/// shot row the ability name lands at (518+149, 63+72) = (667, 135).
			/// </summary>
			public void positionStrings(int x, int y)
			{
				costVector = costVectorOffset;
				costVector.X += x;
				costVector.Y += y;
				currentAbilityVector = cAbOffset;
				currentAbilityVector.X += x;
				currentAbilityVector.Y += y;
				nextAbilityVector = nAbOffset;
				nextAbilityVector.X += x;
				nextAbilityVector.Y += y;
			}

			/// <summary>
			/// Rebuilds the cost label after any change to cost; the callers in this file run it
			/// after cost is set.
			/// </summary>
			public void rewrite()
			{
				// The load methods set the X offset to 101 and then call this, so the offset used
				// is (95, 95); for the shot row the cost is drawn at (244, 167).
				costVectorOffset.X = 95f;
				costString = "Cost: " + cost.ToString();
			}

			/// <summary>
			/// Puts the ladder straight at rank one without charging, for restoring saved progress;
			/// the next price becomes costTwo.
			/// </summary>
			public void IsOne()
			{
				cost = costTwo;
				currentAbility = State.one;
				nextAbility = State.two;
				currentAbilityString = oneString;
				nextAbilityString = twoString;
				rewrite();
			}
			/// <summary>
			/// Restores rank two; the next price becomes costThree.
			/// </summary>
			public void IsTwo()
			{
				cost = costThree;
				currentAbility = State.two;
				nextAbility = State.three;
				currentAbilityString = twoString;
				nextAbilityString = threeString;
				rewrite();
			}
			/// <summary>
			/// Restores the top rank with cost 0 and next shown as "Done", which keeps update()
			/// from selling more.
			/// </summary>
			public void IsThree()
			{
				cost = 0;
				currentAbility = State.three;
				nextAbility = State.done;
				currentAbilityString = threeString;
				nextAbilityString = "Done";
				rewrite();
			}

			//CHANGES NCURRENT ABILITY STATE
			public void moveUpRank(ExpState eState, Game1 game1)
			{
				//this is called after we checked that they have enough points to buy
				//and that we know for sure the next ability is not done

				if (currentAbility == State.none)
				{
					//moving from none to ability one

					cost = costTwo;

					// From none, the player now holds rank one and pays costTwo next, e.g. 500 on
					// the shot row.
					currentAbilityString = oneString;
					nextAbilityString = twoString;
					
					// Here nextAbility is State.one from load, so currentAbility becomes one.
					currentAbility = nextAbility;
					nextAbility = State.two;
					// The matching flag in the saved experience record is set, so setUpEquips can
					// restore the rank on a later visit.
					if (eState == ExpState.shot)
					{
						game1.score.sKineticHighScores.skExperience.skDoubleOne = true;
					}
					else if (eState == ExpState.pilot)
					{
						game1.score.sKineticHighScores.skExperience.skPilotOne = true;
					}
					else if (eState == ExpState.regen)
					{
						game1.score.sKineticHighScores.skExperience.skRegenOne = true;
					}
					else if (eState == ExpState.block)
					{
						game1.score.sKineticHighScores.skExperience.skBlockOne = true;
					}
					// Flags the score for writing; the points were already deducted by the caller,
					// so both changes are saved together.
					game1.score.storageManager.waitingToSave = true;
				}
				else if (currentAbility == State.one)
				{
					//moving from ability 1 to ability 2
					cost = costThree;

					currentAbilityString = twoString;
					nextAbilityString = threeString;

					currentAbility = nextAbility;
					nextAbility = State.three;
					if (eState == ExpState.shot)
					{
						game1.score.sKineticHighScores.skExperience.skDoubleTwo = true;
					}
					else if (eState == ExpState.pilot)
					{
						game1.score.sKineticHighScores.skExperience.skPilotTwo = true;
					}
					else if (eState == ExpState.regen)
					{
						game1.score.sKineticHighScores.skExperience.skRegenTwo = true;
					}
					else if (eState == ExpState.block)
					{
						game1.score.sKineticHighScores.skExperience.skBlockTwo = true;
					}
					game1.score.storageManager.waitingToSave = true;
				}
				else if (currentAbility == State.two)
				{
					//moving from ability 2 to ability 3
					cost = 0;

					currentAbilityString = threeString;
					nextAbilityString = "Done";

					currentAbility = nextAbility;
					nextAbility = State.done;
					if (eState == ExpState.shot)
					{
						game1.score.sKineticHighScores.skExperience.skDoubleThree = true;
					}
					else if (eState == ExpState.pilot)
					{
						game1.score.sKineticHighScores.skExperience.skPilotThree = true;
					}
					else if (eState == ExpState.regen)
					{
						game1.score.sKineticHighScores.skExperience.skRegenThree = true;
					}
					else if (eState == ExpState.block)
					{
						game1.score.sKineticHighScores.skExperience.skBlockThree = true;
					}
					game1.score.storageManager.waitingToSave = true;
				}
				else if (currentAbility == State.three)
				{
					//precautionary, not taking action
				}
				// Runs on every path, including the rank-three branch that changes nothing, so
				// costString always shows the current cost.
				rewrite();
			}
			/// <summary>
			/// Each load method resets the ladder to none; the parameter is not read. Shot prices
			/// run 50, 500, 1200, so all three ranks cost 1750 points in total.
			/// </summary>
			public void loadShot(ContentManager content)
			{
				currentAbility = State.none;
				nextAbility = State.one;

				costOne = 50;
				costTwo = 500;
				costThree = 1200;
				cost = costOne;
				// The X of 101 is overwritten to 95 by the rewrite() call just below.
				costVectorOffset = new Vector2(101f, 95f);
				rewrite();

				oneString = "Double Shot";
				twoString = "Triple Shot";
				threeString = "Quad Shot";
				// The vectors are zeroed here and filled in later by positionStrings, which load()
				// calls right after this.
				currentAbilityVector = Vector2.Zero;
				cAbOffset = new Vector2(518f, 63f);
				currentAbilityString = "None";
				nextAbilityVector = Vector2.Zero;
				nAbOffset = new Vector2(546f, 125f);
				nextAbilityString = oneString;
			}
			/// <summary>
			/// Pilot prices run 200, 450, 700.
			/// </summary>
			public void loadPilot(ContentManager content)
			{
				currentAbility = State.none;
				nextAbility = State.one;

				costOne = 200;
				costTwo = 450;
				costThree = 700;
				cost = costOne;
				costVectorOffset = new Vector2(101f, 95f);
				rewrite();

				oneString = "Auto P 1";
				twoString = "Auto P 2";
				threeString = "Auto P 3";
				currentAbilityVector = Vector2.Zero;
				cAbOffset = new Vector2(518f, 63f);
				currentAbilityString = "None";
				nextAbilityVector = Vector2.Zero;
				nAbOffset = new Vector2(546f, 125f);
				nextAbilityString = oneString;
			}
			/// <summary>
			/// Regen prices run 450, 700, 1400.
			/// </summary>
			public void loadRegen(ContentManager content)
			{
				currentAbility = State.none;
				nextAbility = State.one;

				costOne = 450;
				costTwo = 700;
				costThree = 1400;
				cost = costOne;
				costVectorOffset = new Vector2(101f, 95f);
				rewrite();

				oneString = "Ship in";
				twoString = "Kube in";
				threeString = "Self Heal";
				currentAbilityVector = Vector2.Zero;
				cAbOffset = new Vector2(518f, 63f);
				currentAbilityString = "None";
				nextAbilityVector = Vector2.Zero;
				nAbOffset = new Vector2(546f, 125f);
				nextAbilityString = oneString;
			}
			/// <summary>
			/// Block prices run 450, 700, 1200.
			/// </summary>
			public void loadBlock(ContentManager content)
			{
				currentAbility = State.none;
				nextAbility = State.one;

				costOne = 450;
				costTwo = 700;
				costThree = 1200;
				cost = costOne;
				costVectorOffset = new Vector2(101f, 95f);
				rewrite();

				oneString = "Block One";
				twoString = "Block Two";
				threeString = "Block Three";
				currentAbilityVector = Vector2.Zero;
				cAbOffset = new Vector2(518f, 63f);
				currentAbilityString = "None";
				nextAbilityVector = Vector2.Zero;
				nAbOffset = new Vector2(546f, 125f);
				nextAbilityString = oneString;
			}
		}
		#endregion

		#region enums
		/// <summary>
		/// Rank order of a ladder; the update and load logic relies on done coming only after
		/// three.
		/// </summary>
		public enum State
		{
			none,
			one,
			two,
			three,
			done
		}
		/// <summary>
		/// The four rows, from top to bottom; the cursor moves one step up or down through them and
		/// stops at the ends.
		/// </summary>
		public enum ExpState
		{
			shot,
			pilot,
			regen,
			block
		}
		/// <summary>
		/// Each row's three ranks map to their own values here, so the equipped value also tells
		/// which row and rank are equipped.
		/// </summary>
		public enum EquipState
		{
			none,
			easy,
			doubleShotOne,
			doubleShotTwo,
			doubleShotThree,
			pilotOne,
			pilotTwo,
			pilotThree,
			regenOne,
			regenTwo,
			regenThree,
			blockOne,
			blockTwo,
			blockThree
		}
		#endregion

		/// <summary>
		/// Must run before set(), update() or draw(); all textures and fonts come from the given
		/// ContentManager.
		/// </summary>
		public void load(ContentManager content)
		{
			xEquip = content.Load<Texture2D>(@"SingleKinetic\exp\x");
			checkEquip = content.Load<Texture2D>(@"SingleKinetic\exp\check");
			buttonEquip = content.Load<Texture2D>(@"SingleKinetic\exp\buttons");

			fullRect = new Rectangle(0, 0, 1280, 720);
			largeFont = content.Load<SpriteFont>("ExpLarge");
			smallFont = content.Load<SpriteFont>("ExpSmall");
			selectorFont = content.Load<SpriteFont>("SelectorFont");
			selector = new Selector();
			// The selector is loaded before the techniques because positionStrings reads its
			// rect.X and row Y values.
			selector.load(content);
			cover = new Covers();
			cover.load(content);
			shotTech = new Technique();
			shotTech.loadShot(content);
			shotTech.positionStrings(selector.rect.X, selector.shotY);
			pilotTech = new Technique();
			pilotTech.loadPilot(content);
			pilotTech.positionStrings(selector.rect.X, selector.pilotY);
			regenTech = new Technique();
			regenTech.loadRegen(content);
			regenTech.positionStrings(selector.rect.X, selector.regenY);
			blockTech = new Technique();
			blockTech.loadBlock(content);
			blockTech.positionStrings(selector.rect.X, selector.blockY);

			// Nothing starts equipped; set() does not change this.
			equipState = EquipState.none;
		}
		/// <summary>
		/// Puts the cursor on the shot row and applies saved ranks on top of the none state from
		/// load.
		/// </summary>
		public void set(Game1 game1)
		{
			expState = ExpState.shot;
			selector.moveToShot();
			setUpEquips(game1, game1.score.sKineticHighScores.skExperience);
		}
		/// <summary>
		/// Equips the rank held in the given row, replacing whatever another row had equipped; a
		/// row still at none leaves nothing equipped.
		/// </summary>
		public void setEquipState(ExpState eState)
		{
			//Used for checking when you put on a primary, and quick swapping it
			//from easy to the new move
			if (eState == ExpState.shot)
			{
				if (shotTech.currentAbility == State.one)
				{
					equipState = EquipState.doubleShotOne;
				}
				else if (shotTech.currentAbility == State.two)
				{
					equipState = EquipState.doubleShotTwo;
				}
				else if (shotTech.currentAbility == State.three)
				{
					equipState = EquipState.doubleShotThree;
				}
				else
				{
					equipState = EquipState.none;
				}
			}
			else if (eState == ExpState.pilot)
			{
				if (pilotTech.currentAbility == State.one)
				{
					equipState = EquipState.pilotOne;
				}
				else if (pilotTech.currentAbility == State.two)
				{
					equipState = EquipState.pilotTwo;
				}
				else if (pilotTech.currentAbility == State.three)
				{
					equipState = EquipState.pilotThree;
				}
				else
				{
					equipState = EquipState.none;
				}
			}
			else if (eState == ExpState.regen)
			{
				if (regenTech.currentAbility == State.one)
				{
					equipState = EquipState.regenOne;
				}
				else if (regenTech.currentAbility == State.two)
				{
					equipState = EquipState.regenTwo;
				}
				else if (regenTech.currentAbility == State.three)
				{
					equipState = EquipState.regenThree;
				}
				else
				{
					equipState = EquipState.none;
				}
			}
			else if (eState == ExpState.block)
			{
				if (blockTech.currentAbility == State.one)
				{
					equipState = EquipState.blockOne;
				}
				else if (blockTech.currentAbility == State.two)
				{
					equipState = EquipState.blockTwo;
				}
				else if (blockTech.currentAbility == State.three)
				{
					equipState = EquipState.blockThree;
				}
				else
				{
					equipState = EquipState.none;
				}
			}
		}

		/// <summary>
		/// Opens the platform's message composer with the unlocked technique's name, or the sign-in
		/// screen if no profile is signed in.
		/// </summary>
		public void sendTechnique(Game1 game1, string text)
		{
			try
			{
				// Does nothing while the Guide is already open, since the Guide can show only one
				// screen at a time.
				if (!Guide.IsVisible)
				{
					// The profile comes from the first entry of game1.playerIndex, the same
					// controller the rest of the screen reads.
					SignedInGamer gamer = Gamer.SignedInGamers[game1.playerIndex[0]];
					if (gamer != null)
					{
						if (gamer.IsSignedInToLive)
						{
							// A signed-in profile whose communication privilege is blocked gets no
							// message and no sign-in prompt.
							if (gamer.Privileges.AllowCommunication != GamerPrivilegeSetting.Blocked)
							{
								Guide.ShowComposeMessage(game1.playerIndex[0], "Kinetic Kube S\r\n\r\nI unlocked < " + text +
									" >\r\nMode: Single - Kinetic" +
									"\r\n\r\nHave you? Check the 'Indie Games' section of the dashboard for Kinetic Kube S.",
									null);
							}
						}
						else
						{
							// One sign-in pane, online profiles only; this is shown both for an
							// offline profile and when no profile is signed in at all.
							Guide.ShowSignIn(1, true);
						}
					}
					else
					{
						Guide.ShowSignIn(1, true);
					}
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Y button: shares the current row's held rank; a row still at none sends nothing.
		/// </summary>
		public void decideTextForTechnique(Game1 game1)
		{
			if (expState == ExpState.shot)
			{
				if (shotTech.currentAbility != State.none)
				{
					sendTechnique(game1, shotTech.currentAbilityString);
				}
			}
			else if (expState == ExpState.pilot)
			{
				if (pilotTech.currentAbility != State.none)
				{
					sendTechnique(game1, pilotTech.currentAbilityString);
				}
			}
			else if (expState == ExpState.regen)
			{
				if (regenTech.currentAbility != State.none)
				{
					sendTechnique(game1, regenTech.currentAbilityString);
				}
			}
			else if (expState == ExpState.block)
			{
				if (blockTech.currentAbility != State.none)
				{
					sendTechnique(game1, blockTech.currentAbilityString);
				}
			}
		}
		/// <summary>
		/// Each branch reads controller 0, and at most one action runs per frame because the checks
		/// are chained with else-if. A button acts only when it is pressed now and was released in
		/// oldPad, so holding it down acts once.
		/// </summary>
		public void update(Game1 game1)
		{
			if (expState == ExpState.shot)
			{
				// The shot row is the top one, so it only moves down.
				if (game1.holdingRightToDown(0))
				{
					game1.sounds.menu.scroll.play(game1.music);
					expState = ExpState.pilot;
					selector.moveToPilot();
				}
				else if (game1.pad[0].Buttons.X == ButtonState.Pressed &&
					game1.oldPad[0].Buttons.X == ButtonState.Released)
				{
					// The price check comes first. After rank three the cost is 0 and passes, so
					// the done check below is what stops a fourth purchase.
					if (game1.score.sKineticHighScores.experiencePoints >= shotTech.cost)
					{
						if (shotTech.nextAbility != State.done)
						{
							game1.sounds.ralbevik.radio.play(game1.music);
							// Points are taken before moveUpRank, which reads the old rank's state
							// to pick the new one. For a first buy on the shot row with 60 points,
							// 50 is taken, leaving 10.
							game1.score.sKineticHighScores.experiencePoints -= shotTech.cost;
							shotTech.moveUpRank(expState, game1);
							// A fresh purchase equips the new rank at once, replacing any other
							// row's equipped technique.
							setEquipState(expState);
						}
					}
				}
				else if (game1.pad[0].Buttons.Y == ButtonState.Pressed &&
					game1.oldPad[0].Buttons.Y == ButtonState.Released)
				{
					decideTextForTechnique(game1);
				}
				else if (game1.pad[0].Buttons.A == ButtonState.Pressed &&
					game1.oldPad[0].Buttons.A == ButtonState.Released)
				{
					// A button toggles: if this row's technique is equipped, it is unequipped;
					// otherwise this row's held rank is equipped.
					if (equipState == EquipState.doubleShotOne ||
						equipState == EquipState.doubleShotTwo ||
						equipState == EquipState.doubleShotThree)
					{
						equipState = EquipState.none;
					}
					else
					{
						game1.sounds.menu.reload.play(game1.music);
						setEquipState(expState);
					}
				}
			}
			else if (expState == ExpState.pilot)
			{
				// The pilot and regen rows move both ways; block, at the bottom, only moves up.
				if (game1.holdingRightToUp(0))
				{
					game1.sounds.menu.scroll.play(game1.music);
					expState = ExpState.shot;
					selector.moveToShot();
				}
				else if (game1.holdingRightToDown(0))
				{
					game1.sounds.menu.scroll.play(game1.music);
					expState = ExpState.regen;
					selector.moveToRegen();
				}
				else if (game1.pad[0].Buttons.X == ButtonState.Pressed &&
					game1.oldPad[0].Buttons.X == ButtonState.Released)
				{
					if (game1.score.sKineticHighScores.experiencePoints >= pilotTech.cost)
					{
						if (pilotTech.nextAbility != State.done)
						{
							game1.sounds.menu.reload.play(game1.music);
							game1.score.sKineticHighScores.experiencePoints -= pilotTech.cost;
							pilotTech.moveUpRank(expState, game1);
							setEquipState(expState);
						}
					}
				}
				else if (game1.pad[0].Buttons.Y == ButtonState.Pressed &&
					game1.oldPad[0].Buttons.Y == ButtonState.Released)
				{
					decideTextForTechnique(game1);
				}
				else if (game1.pad[0].Buttons.A == ButtonState.Pressed &&
					game1.oldPad[0].Buttons.A == ButtonState.Released)
				{
					if (equipState == EquipState.pilotOne ||
						equipState == EquipState.pilotTwo ||
						equipState == EquipState.pilotThree)
					{
						equipState = EquipState.none;
					}
					else
					{
						game1.sounds.menu.reload.play(game1.music);
						setEquipState(expState);
					}
				}
			}
			else if (expState == ExpState.regen)
			{
				if (game1.holdingRightToUp(0))
				{
					game1.sounds.menu.scroll.play(game1.music);
					expState = ExpState.pilot;
					selector.moveToPilot();
				}
				else if (game1.holdingRightToDown(0))
				{
					game1.sounds.menu.scroll.play(game1.music);
					expState = ExpState.block;
					selector.moveToBlock();
				}
				else if (game1.pad[0].Buttons.X == ButtonState.Pressed &&
					game1.oldPad[0].Buttons.X == ButtonState.Released)
				{
					if (game1.score.sKineticHighScores.experiencePoints >= regenTech.cost)
					{
						if (regenTech.nextAbility != State.done)
						{
							game1.sounds.menu.reload.play(game1.music);
							game1.score.sKineticHighScores.experiencePoints -= regenTech.cost;
							regenTech.moveUpRank(expState, game1);
							setEquipState(expState);
						}
					}
				}
				else if (game1.pad[0].Buttons.Y == ButtonState.Pressed &&
					game1.oldPad[0].Buttons.Y == ButtonState.Released)
				{
					decideTextForTechnique(game1);
				}
				else if (game1.pad[0].Buttons.A == ButtonState.Pressed &&
					game1.oldPad[0].Buttons.A == ButtonState.Released)
				{
					if (equipState == EquipState.regenOne ||
						equipState == EquipState.regenTwo ||
						equipState == EquipState.regenThree)
					{
						equipState = EquipState.none;
					}
					else
					{
						game1.sounds.menu.reload.play(game1.music);
						setEquipState(expState);
					}
				}
			}
			else if (expState == ExpState.block)
			{
				if (game1.holdingRightToUp(0))
				{
					game1.sounds.menu.scroll.play(game1.music);
					expState = ExpState.regen;
					selector.moveToRegen();
				}
				else if (game1.pad[0].Buttons.X == ButtonState.Pressed &&
					game1.oldPad[0].Buttons.X == ButtonState.Released)
				{
					if (game1.score.sKineticHighScores.experiencePoints >= blockTech.cost)
					{
						if (blockTech.nextAbility != State.done)
						{
							game1.sounds.menu.reload.play(game1.music);
							game1.score.sKineticHighScores.experiencePoints -= blockTech.cost;
							blockTech.moveUpRank(expState, game1);
							setEquipState(expState);
						}
					}
				}
				else if (game1.pad[0].Buttons.Y == ButtonState.Pressed &&
					game1.oldPad[0].Buttons.Y == ButtonState.Released)
				{
					decideTextForTechnique(game1);
				}
				else if (game1.pad[0].Buttons.A == ButtonState.Pressed &&
					game1.oldPad[0].Buttons.A == ButtonState.Released)
				{
					if (equipState == EquipState.blockOne ||
						equipState == EquipState.blockTwo ||
						equipState == EquipState.blockThree)
					{
						equipState = EquipState.none;
					}
					else
					{
						game1.sounds.menu.reload.play(game1.music);
						setEquipState(expState);
					}
				}
			}
			// Runs after every branch so the label picks up a purchase made this frame.
			selector.writeExp(game1);
		}
		/// <summary>
		/// Restores each ladder from the saved flags, checking the highest rank first, so a save
		/// with rank three set shows three whatever the lower flags hold. A row with no flag set
		/// keeps its state from load.
		/// </summary>
		public void setUpEquips(Game1 game1, Score.SingleKineticExperience skExp)
		{
			if (skExp.skDoubleThree)
			{
				shotTech.IsThree();
			}
			else if (skExp.skDoubleTwo)
			{
				shotTech.IsTwo();
			}
			else if (skExp.skDoubleOne)
			{
				shotTech.IsOne();
			}

			if (skExp.skPilotThree)
			{
				pilotTech.IsThree();
			}
			else if (skExp.skPilotTwo)
			{
				pilotTech.IsTwo();
			}
			else if (skExp.skPilotOne)
			{
				pilotTech.IsOne();
			}

			if (skExp.skRegenThree)
			{
				regenTech.IsThree();
			}
			else if (skExp.skRegenTwo)
			{
				regenTech.IsTwo();
			}
			else if (skExp.skRegenOne)
			{
				regenTech.IsOne();
			}

			if (skExp.skBlockThree)
			{
				blockTech.IsThree();
			}
			else if (skExp.skBlockTwo)
			{
				blockTech.IsTwo();
			}
			else if (skExp.skBlockOne)
			{
				blockTech.IsOne();
			}
		}
		/// <summary>
		/// Only the selected row shows its ability names and cost. The other three rows get their
		/// cover textures, and the equip mark is a check or an X for the selected row alone.
		/// </summary>
		public void draw(SpriteBatch spriteBatch)
		{
			if (expState == ExpState.shot)
			{
				// The ability names are drawn before the full-screen overlays that follow, so they
				// appear beneath them.
				spriteBatch.DrawString(largeFont, shotTech.currentAbilityString,
					shotTech.currentAbilityVector, Color.Black);
				spriteBatch.DrawString(smallFont, shotTech.nextAbilityString,
					shotTech.nextAbilityVector, Color.Black);
				if (equipState == EquipState.doubleShotOne ||
					equipState == EquipState.doubleShotTwo ||
					equipState == EquipState.doubleShotThree)
				{
					spriteBatch.Draw(checkEquip, fullRect, Color.White);
				}
				else
				{
					spriteBatch.Draw(xEquip, fullRect, Color.White);
				}
				spriteBatch.Draw(buttonEquip, fullRect, Color.White);
				spriteBatch.Draw(cover.autoPilot, fullRect, Color.White);
				spriteBatch.Draw(cover.shipHealing, fullRect, Color.White);
				spriteBatch.Draw(cover.blockShots, fullRect, Color.White);
				// The selector box and the exp and cost labels are drawn last, above the overlays.
				spriteBatch.Draw(selector.texture, selector.rect, Color.White);
				spriteBatch.DrawString(selectorFont, selector.expText, selector.expVector, Color.Black);
				spriteBatch.DrawString(selectorFont, shotTech.costString, shotTech.costVector, Color.Black);
			}
			else if (expState == ExpState.pilot)
			{
				spriteBatch.DrawString(largeFont, pilotTech.currentAbilityString,
					pilotTech.currentAbilityVector, Color.Black);
				spriteBatch.DrawString(smallFont, pilotTech.nextAbilityString,
					pilotTech.nextAbilityVector, Color.Black);
				if (equipState == EquipState.pilotOne ||
					equipState == EquipState.pilotTwo ||
					equipState == EquipState.pilotThree)
				{
					spriteBatch.Draw(checkEquip, fullRect, Color.White);
				}
				else
				{
					spriteBatch.Draw(xEquip, fullRect, Color.White);
				}
				spriteBatch.Draw(buttonEquip, fullRect, Color.White);
				spriteBatch.Draw(cover.trickShots, fullRect, Color.White);
				spriteBatch.Draw(cover.shipHealing, fullRect, Color.White);
				spriteBatch.Draw(cover.blockShots, fullRect, Color.White);
				spriteBatch.Draw(selector.texture, selector.rect, Color.White);
				spriteBatch.DrawString(selectorFont, selector.expText, selector.expVector, Color.Black);
				spriteBatch.DrawString(selectorFont, pilotTech.costString, pilotTech.costVector, Color.Black);
			}
			else if (expState == ExpState.regen)
			{
				spriteBatch.DrawString(largeFont, regenTech.currentAbilityString,
					regenTech.currentAbilityVector, Color.Black);
				spriteBatch.DrawString(smallFont, regenTech.nextAbilityString,
					regenTech.nextAbilityVector, Color.Black);
				if (equipState == EquipState.regenOne ||
					equipState == EquipState.regenTwo ||
					equipState == EquipState.regenThree)
				{
					spriteBatch.Draw(checkEquip, fullRect, Color.White);
				}
				else
				{
					spriteBatch.Draw(xEquip, fullRect, Color.White);
				}
				spriteBatch.Draw(buttonEquip, fullRect, Color.White);
				spriteBatch.Draw(cover.trickShots, fullRect, Color.White);
				spriteBatch.Draw(cover.autoPilot, fullRect, Color.White);
				spriteBatch.Draw(cover.blockShots, fullRect, Color.White);
				spriteBatch.Draw(selector.texture, selector.rect, Color.White);
				spriteBatch.DrawString(selectorFont, selector.expText, selector.expVector, Color.Black);
				spriteBatch.DrawString(selectorFont, regenTech.costString, regenTech.costVector, Color.Black);
			}
			else if (expState == ExpState.block)
			{
				spriteBatch.DrawString(largeFont, blockTech.currentAbilityString,
					blockTech.currentAbilityVector, Color.Black);
				spriteBatch.DrawString(smallFont, blockTech.nextAbilityString,
					blockTech.nextAbilityVector, Color.Black);
				if (equipState == EquipState.blockOne ||
					equipState == EquipState.blockTwo ||
					equipState == EquipState.blockThree)
				{
					spriteBatch.Draw(checkEquip, fullRect, Color.White);
				}
				else
				{
					spriteBatch.Draw(xEquip, fullRect, Color.White);
				}
				spriteBatch.Draw(buttonEquip, fullRect, Color.White);
				spriteBatch.Draw(cover.trickShots, fullRect, Color.White);
				spriteBatch.Draw(cover.autoPilot, fullRect, Color.White);
				spriteBatch.Draw(cover.shipHealing, fullRect, Color.White);
				spriteBatch.Draw(selector.texture, selector.rect, Color.White);
				spriteBatch.DrawString(selectorFont, selector.expText, selector.expVector, Color.Black);
				spriteBatch.DrawString(selectorFont, blockTech.costString, blockTech.costVector, Color.Black);
			}
		}
	}
}
