/*
 * Keeps global game state in static fields: screen size, focus and exit flags, audio and tutorial
 * settings, the level count, and run values such as level, power, items and score. SaveSettings
 * and LoadSettings persist three of the settings (tutorial display, music volume and mute) to
 * settings.xml in the working directory. The reader expects the elements in exactly the order the
 * writer emits them. mSfxVolume and the run values are not written, so LoadSettings leaves them at
 * their initial values.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml;
using System.IO;




namespace GalreZo
{
    public static class Config
    {
        #region Engine Things
        public static bool mFocus = true;
        public static bool mExit = false;
        /// <summary>
        /// Screen size in pixels. EnemySpace4 measures its cull bounds from it.
        /// </summary>
        public static Vector2 mScreenSize = new Vector2(800, 480);
        #endregion

        #region Global Game Data
        public static bool mShowTutorials = true;
        public static float mVolume = 0.4f;
        public static float mSfxVolume = 0.2f;
        public static bool mMuted = false;
        /// <summary>
        /// Sizes the asset arrays and loops: bgSky and cItem hold one entry per level, and
        /// bgTransition, upgradeBar and upgradeBlock one fewer.
        /// </summary>
        public static int mLevels = 4;
        public static float mLevel = 0;
        public static float mModifier = 0;
        public static float mPower = 0;
        public static float mItems = 0;
        public static float mScore = 0;
        public static float mLanding = 0;
        #endregion

        #region Save/Load Config
        /// <summary>
        /// Writes the settings file from scratch. Any existing file is first made writable so
        /// XmlTextWriter can overwrite it, and then the Settings root gets one child element per
        /// setting. Passing null as the encoding makes the writer emit UTF-8 with no encoding
        /// attribute in the declaration.
        /// </summary>
        public static void SaveSettings()
        {
            // Make Writable To Overwrite
            if (File.Exists("settings.xml"))
            {
                FileInfo settingsFile = new FileInfo("settings.xml");
                settingsFile.IsReadOnly = false;
            }

            // No Encoding
            XmlTextWriter mXmlWriter = new XmlTextWriter("settings.xml", null);

            // Ready To Be Changed
            File.SetAttributes("settings.xml", FileAttributes.Normal);

            #region Document
            mXmlWriter.WriteStartDocument();
            mXmlWriter.WriteStartElement("Settings");
            {
                mXmlWriter.WriteStartElement("ShowTutorial");
                // WriteValue formats bool and float in XML schema form, lowercase true or false
                // and invariant-culture numbers such as 0.4. The ReadContentAs calls in
                // LoadSettings parse that form back regardless of the machine locale.
                mXmlWriter.WriteValue(mShowTutorials);
                mXmlWriter.WriteEndElement();

                mXmlWriter.WriteStartElement("Volume");
                mXmlWriter.WriteValue(mVolume);
                mXmlWriter.WriteEndElement();

                mXmlWriter.WriteStartElement("Muted");
                mXmlWriter.WriteValue(mMuted);
                mXmlWriter.WriteEndElement();
            }
            mXmlWriter.WriteEndElement();
            mXmlWriter.WriteEndDocument();
            #endregion

            // Close
            mXmlWriter.Close();
        }
        /// <summary>
        /// Does nothing when settings.xml is missing, which leaves the defaults above in place.
        /// Otherwise it reads ShowTutorial, Volume and Muted in that fixed order. A missing,
        /// renamed or reordered element, or a value that cannot be parsed, makes the read throw.
        /// Any fields read before that point keep their new values.
        /// </summary>
        public static void LoadSettings()
        {
            if (File.Exists("settings.xml"))
            {
                XmlTextReader mXmlReader = new XmlTextReader("settings.xml");
                // With DTD processing prohibited, a DOCTYPE in the file makes reading throw
                // instead of being processed.
                mXmlReader.DtdProcessing = DtdProcessing.Prohibit;
                // Read moves onto the first node, the XML declaration. ReadStartElement then skips
                // to content before it checks for the Settings root.
                mXmlReader.Read();
                mXmlReader.ReadStartElement("Settings");

                #region File Operations
                mXmlReader.ReadStartElement("ShowTutorial");
                {
                    mShowTutorials = mXmlReader.ReadContentAsBoolean();
                    mXmlReader.ReadEndElement();
                }
                mXmlReader.ReadStartElement("Volume");
                {
                    mVolume = mXmlReader.ReadContentAsFloat();
                    mXmlReader.ReadEndElement();
                }
                mXmlReader.ReadStartElement("Muted");
                {
                    mMuted = mXmlReader.ReadContentAsBoolean();
                    mXmlReader.ReadEndElement();
                }
                #endregion

                mXmlReader.ReadEndElement();

                mXmlReader.Close();
            }
        }
        #endregion
    }
}
