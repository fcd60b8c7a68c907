/*
 * Holds every texture, font, song and sound effect the game draws or plays as public static
 * fields, so any class can reach them without a loader being passed around. LoadAssets fills them
 * from one ContentManager in a single pass. Until it runs, every non-array field is null and the
 * arrays hold only nulls, so it must be called before the first draw or sound. The per-level
 * arrays take their lengths from Config.mLevels when this class is first touched, and LoadAssets
 * loops over the same value, so the two must agree when loading happens.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

namespace GalreZo
{
    public static class Assets
    {
        #region Fonts
        public static SpriteFont font_normal, font_semi, font_big;
        #endregion

        #region Primitive
        public static Texture2D pixel;
        #endregion

        #region Audio
        /// <summary>
        /// Song values are played through MediaPlayer, while the SoundEffect values are short clips
        /// played as sound effect instances.
        /// </summary>
        public static Song bgmGame, bgmMenu;
        public static SoundEffect sfxMenuMove, sfxMenuSelect, sfxMenuBack, sfxCollect, sfxPowerup, sfxExplosion1, sfxExplosion2, sfxShot1, sfxShot2, sfxHit;
        #endregion

        #region Sprites - BG
        /// <summary>
        /// Lengths are fixed at static initialization. With the default mLevels of 4, bgSky gets
        /// four slots and bgTransition three, and a later change to mLevels does not resize them.
        /// </summary>
        public static Texture2D[] bgSky = new Texture2D[Config.mLevels];
        public static Texture2D[] bgTransition = new Texture2D[Config.mLevels - 1];
        public static Texture2D bgMenu, menuPointer;
        public static Texture2D bgLaunch, bgLaunchUpper, bgDrop, bgDropUpper;
        #endregion

        #region Sprites - HUD
        public static Texture2D btnHelp, btnHelp2, btnHelp3, btnHelpZ;
        public static Texture2D tExplosion, pBalloon;
        #endregion

        #region Sprites - Player & Enemies
        public static Texture2D pShips, pShipsTransform, pDropper, pProjectile;
        public static Texture2D eBird;
        public static Texture2D eSpace1, eSpace1Bullet;
        public static Texture2D eSpace2, eSpace2Bullet;
        public static Texture2D eSpace3, eSpace3Bullet;
        public static Texture2D eSpace4, eSpace4Bullet;
        #endregion

        #region Sprites - Collectables & Upgrades
        public static Texture2D[] cItem = new Texture2D[Config.mLevels];
        public static Texture2D batteryE, batteryF;
        public static Texture2D[] upgradeBar = new Texture2D[Config.mLevels - 1], upgradeBlock = new Texture2D[Config.mLevels - 1];
        public static Texture2D hudBars;
        #endregion

        #region LoadData
        /// <summary>
        /// Loads each asset by its path relative to the ContentManager root directory and stores it
        /// in the matching field. ContentManager caches by asset name, so a second call hands back
        /// the same objects instead of reading the files again. A missing asset makes Load throw
        /// ContentLoadException, which stops the pass at that point and leaves every later field
        /// unset.
        /// </summary>
        public static void LoadAssets(ContentManager content)
        {
            #region Fonts
            font_normal = content.Load<SpriteFont>("Fonts/font_normal");
            font_semi = content.Load<SpriteFont>("Fonts/font_semi");
            font_big = content.Load<SpriteFont>("Fonts/font_big");
            #endregion

            #region Primitive
            // Particles draw a 5 by 5 source rectangle of this texture, tinted with their own
            // colour.
            pixel = content.Load<Texture2D>("Textures/STUFF/pixel");
            #endregion

            #region Music
            bgmGame = content.Load<Song>("Audio/bgmGame");
            bgmMenu = content.Load<Song>("Audio/bgmMenu");
            #endregion

            #region SoundEffects
            sfxMenuMove = content.Load<SoundEffect>("Audio/SFX/menu_movecursor");
            sfxMenuSelect = content.Load<SoundEffect>("Audio/SFX/menu_select");
            sfxMenuBack = content.Load<SoundEffect>("Audio/SFX/menu_back");

            sfxCollect = content.Load<SoundEffect>("Audio/SFX/collect1");
            sfxPowerup = content.Load<SoundEffect>("Audio/SFX/powerup1");

            sfxExplosion1 = content.Load<SoundEffect>("Audio/SFX/explosion1");
            sfxExplosion2 = content.Load<SoundEffect>("Audio/SFX/explosion2");

            sfxShot1 = content.Load<SoundEffect>("Audio/SFX/shot1");
            sfxShot2 = content.Load<SoundEffect>("Audio/SFX/shot2");
            sfxHit = content.Load<SoundEffect>("Audio/SFX/hit1");
            #endregion

            #region Sprites - BG
            bgMenu = content.Load<Texture2D>("Textures/BG/bgMenu");
            menuPointer = content.Load<Texture2D>("Textures/STUFF/Menu_pointer");
            bgLaunch = content.Load<Texture2D>("Textures/BG/Start_background");
            bgLaunchUpper = content.Load<Texture2D>("Textures/BG/bgLaunchUpper");
            for (int i = 0; i < Config.mLevels; i++)
            {
                // The two sets are numbered differently. With mLevels 4, sky images are bgSky1 to
                // bgSky4 and collectables are Collectable0 to Collectable3, and both fill slots 0
                // to 3.
                bgSky[i] = content.Load<Texture2D>("Textures/BG/bgSky" + (i + 1));
                cItem[i] = content.Load<Texture2D>("Textures/STUFF/Collectable" + (i));
            }
            // There is one transition and upgrade tier fewer than levels.
            for (int i = 0; i < Config.mLevels - 1; i++)
            {
                // These names start at 0, so with mLevels 4 the loop reads bgTransition0 to
                // bgTransition2, C_bar_0 to C_bar_2 and C_block_0 to C_block_2.
                bgTransition[i] = content.Load<Texture2D>("Textures/BG/bgTransition" + i);
                upgradeBar[i] = content.Load<Texture2D>("Textures/HUD/C_bar_" + i);
                upgradeBlock[i] = content.Load<Texture2D>("Textures/HUD/C_block_" + i);
            }

            bgDrop = content.Load<Texture2D>("Textures/BG/End_Background");
            bgDropUpper = content.Load<Texture2D>("Textures/BG/bgDropUpper");
            #endregion

            #region Sprites - HUD
            tExplosion = content.Load<Texture2D>("Textures/STUFF/Explosion");
            pBalloon = content.Load<Texture2D>("Textures/STUFF/Balloon");
            pShips = content.Load<Texture2D>("Textures/STUFF/Player_ships");
            pShipsTransform = content.Load<Texture2D>("Textures/STUFF/Player_ship_transforms");
            pProjectile = content.Load<Texture2D>("Textures/STUFF/Player_projectile");
            pDropper = content.Load<Texture2D>("Textures/STUFF/Player_parachute");

            // Each space enemy kind 1 to 4 has a body sheet and a separate projectile sheet.
            // EnemySpace4 reads eSpace4 in its constructor, so these must be loaded before any
            // such enemy is created.
            eBird = content.Load<Texture2D>("Textures/STUFF/Bird");
            eSpace1 = content.Load<Texture2D>("Textures/STUFF/Enemy1");
            eSpace1Bullet = content.Load<Texture2D>("Textures/STUFF/Enemy1_projectile");
            eSpace2 = content.Load<Texture2D>("Textures/STUFF/Enemy2");
            eSpace2Bullet = content.Load<Texture2D>("Textures/STUFF/Enemy2_projectile");
            eSpace3 = content.Load<Texture2D>("Textures/STUFF/Enemy3");
            eSpace3Bullet = content.Load<Texture2D>("Textures/STUFF/Enemy3_projectile");
            eSpace4 = content.Load<Texture2D>("Textures/STUFF/Enemy4");
            eSpace4Bullet = content.Load<Texture2D>("Textures/STUFF/Enemy4_projectile");

            batteryE = content.Load<Texture2D>("Textures/HUD/Power_frame");
            batteryF = content.Load<Texture2D>("Textures/HUD/Power_bar");
            btnHelp = content.Load<Texture2D>("Textures/HUD/btnHelp");
            btnHelp2 = content.Load<Texture2D>("Textures/HUD/btnHelp2");
            btnHelp3 = content.Load<Texture2D>("Textures/HUD/btnHelp3");
            btnHelpZ = content.Load<Texture2D>("Textures/HUD/btnHelpZ");
            hudBars = content.Load<Texture2D>("Textures/HUD/Hud_sidebars");
            #endregion

        }
        #endregion
    }
}
