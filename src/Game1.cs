/*
 * Sets up the window and the MonoGame loop and hands each frame to one active Screen. Initialize
 * readies the static input, audio and camera handlers and builds the three screens. It also
 * creates the high score and settings files when they are missing, then loads them. Each Update
 * refreshes input, runs either the screen or its transition, and swaps screens once the current
 * one has asked to and its transition has ended. Draw renders the screen in one SpriteBatch pass
 * with the camera matrix.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO;
using System.Xml.Serialization;

namespace GalreZo
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        Screen currentScreen;
        List<Screen> screens = new List<Screen>();

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            graphics.PreferredBackBufferWidth = (int)Config.mScreenSize.X;// The game's window size.
            graphics.PreferredBackBufferHeight = (int)Config.mScreenSize.Y;

            graphics.SynchronizeWithVerticalRetrace = true;// Vertical Syn. aka V-Sync.
            graphics.ApplyChanges();//Accept changes.

            IsMouseVisible = true;
        }


        protected override void Initialize()
        {
            InputHandler.Initialize();
            AudioHandler.Initialize();
            CameraHandler.Initialize();

            // List order must match Screen.SwitchTo, whose values are cast to an index when
            // swapping.
            screens.Add(new MainMenu());    //0
            screens.Add(new InGame());      //1
            screens.Add(new GameEnd());     //2

            // Its Initialize is deferred to LoadContent, which base.Initialize calls, so it runs
            // after Assets.LoadAssets.
            currentScreen = screens[0];

            //Save Highscore file if it does not exist
            if (!File.Exists("highscore.xml"))
            {
                // Writing first means Load finds a file even on a first run.
                HighScoreHandler.Save();
            }
            HighScoreHandler.Load();
            //Save settings file if it does not exist
            if (!File.Exists("settings.xml"))
            {
                Config.SaveSettings();
            }
            Config.LoadSettings();
            // These run after LoadSettings, so they see the loaded settings.
            AudioHandler.SetVolume();
            AudioHandler.SetSfxVolume();


            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            
            Assets.LoadAssets(Content);

            currentScreen.Initialize();
        }

        protected override void UnloadContent()
        {

        }

        protected override void Update(GameTime gameTime)
        {
            Config.mFocus = this.IsActive;

            InputHandler.Update();
            float deltaTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (Config.mExit)
            {
                this.Exit();
            }

            // While a transition plays, the screen's own Update is skipped.
            if (!currentScreen.transition.active)
            {
                currentScreen.Update(deltaTime);
            }
            else
            {
                currentScreen.UpdateTransition(deltaTime);
            }
            // A requested swap waits until the transition has finished. The new screen's
            // Initialize then gives it a fresh transition.
            if (currentScreen.swapScreen != Screen.SwitchTo.None && !currentScreen.transition.active)
            {
                int destination = (int)currentScreen.swapScreen;

                currentScreen.DeInitialize();
                currentScreen = screens[destination];
                currentScreen.Initialize();
            }
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);

           
            // Immediate mode draws each sprite as it is submitted. The nulls keep the default
            // states, and the camera matrix shifts everything drawn.
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, null, null, CameraHandler.GetTranslation());

            currentScreen.Draw(spriteBatch);

            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
