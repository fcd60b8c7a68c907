using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace GalreZo
{
    /// <summary>
    /// The ten best scores with their names, highest first, kept in highscore.xml in the working
    /// folder.
    /// </summary>
    public static class HighScoreHandler
    {
        public class Entry
        {
            public string Name;
            public int Score;
        }

        private const string FileName = "highscore.xml";
        private const int MaxEntries = 10;
        private static readonly XmlSerializer mSerializer = new XmlSerializer(typeof(List<Entry>));

        private static List<Entry> mScores = new List<Entry>();
        /// <summary>
        /// The entry the last successful CheckScore put in; ChangeName renames it.
        /// </summary>
        private static Entry mLast;

        public static void Save()
        {
            using (FileStream stream = File.Create(FileName))
            {
                mSerializer.Serialize(stream, mScores);
            }
        }

        public static void Load()
        {
            using (FileStream stream = File.OpenRead(FileName))
            {
                mScores = (List<Entry>)mSerializer.Deserialize(stream);
            }
            mLast = null;
        }

        /// <summary>
        /// Puts the score in its place when fewer than ten are kept or it beats the lowest, and
        /// drops the one that falls off. Returns false, changing nothing, otherwise.
        /// </summary>
        public static bool CheckScore(int score, string name)
        {
            if (mScores.Count >= MaxEntries && score <= mScores[mScores.Count - 1].Score)
                return false;

            int index = mScores.FindIndex(entry => score > entry.Score);
            if (index < 0)
                index = mScores.Count;

            mLast = new Entry { Name = name, Score = score };
            mScores.Insert(index, mLast);
            if (mScores.Count > MaxEntries)
                mScores.RemoveAt(MaxEntries);
            return true;
        }

        public static void ChangeName(string name)
        {
            mLast.Name = name;
            Save();
        }
    }
}
