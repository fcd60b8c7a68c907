/*
 * Plays sound effects and looping background music through the framework's players, skipping
 * playback while Config.mMuted is set. It also sets the music and sound-effect master volumes,
 * either from Config or from a value passed in.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace GalreZo
{
    public static class AudioHandler
    {
        public static void Initialize()
        {

        }

        public static void PlaySFX(SoundEffect sfx)
        {
            if (!Config.mMuted)
                sfx.Play();
        }

        /// <summary>
        /// The current song is stopped before the mute check, so starting a track while muted
        /// leaves silence rather than the old song playing on.
        /// </summary>
        public static void PlayBGM(Song song)
        {
            StopBGM();
            if (!Config.mMuted)
            {
                MediaPlayer.Play(song);
                MediaPlayer.IsRepeating = true;
            }
        }

        public static void SetVolume()
        {
            MediaPlayer.Volume = Config.mVolume;
        }

        public static void SetVolume(float value)
        {
            MediaPlayer.Volume = value;
        }

        public static void SetSfxVolume()
        {
            SoundEffect.MasterVolume = Config.mSfxVolume;
        }

        public static void SetSfxVolume(float value)
        {
            SoundEffect.MasterVolume = value;
        }

        public static void StopBGM()
        {
            MediaPlayer.Stop();
        }
    }
}
