// Stand-in for the Google Play Games service (sign-in, leaderboard, achievements, saved games).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PlayGames
{
    /// <summary>
    /// Signs in a local player and keeps everything in files under
    /// Application.persistentDataPath/PlayGames: scores.txt ("board score" a line, best kept),
    /// achievements.txt (one unlocked id a line), saves/NAME.sav (the saved game's raw bytes).
    /// Screens are printed with Debug.Log; callbacks run before the call returns.
    /// </summary>
    public static class PlayGamesService
    {
        public const string strSlotName = "save0";
        public static bool bSignedIn;
        public static string strPlayerName = string.Empty;

        static string strDir
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayGames"); }
        }

        public static void SignIn(Action<bool> onDone)
        {
            // Sign-in always succeeds here, with a fixed player name and no prompt, whereas the
            // real service can fail or be cancelled and then report false.
            bSignedIn = true;
            strPlayerName = "LocalPlayer";
            Directory.CreateDirectory(strDir);
            Debug.Log("[PlayGames] signed in as " + strPlayerName);
            if (onDone != null)
            {
                onDone(true);
            }
        }

        /// <summary>
        /// Keeps only the best score per board.
        /// </summary>
        public static void ReportScore(string strBoard, long nScore)
        {
            Dictionary<string, long> dicScore = readScores();
            long nOld;
            // A higher score always counts as better in this stub, while a Play Games leaderboard
            // can be set so that lower scores rank higher; nor is sign-in checked before a score
            // is kept.
            if (dicScore.TryGetValue(strBoard, out nOld) && nOld >= nScore)
            {
                return;
            }
            dicScore[strBoard] = nScore;
            List<string> listLine = new List<string>();
            foreach (KeyValuePair<string, long> pair in dicScore)
            {
                listLine.Add(pair.Key + " " + pair.Value);
            }
            Directory.CreateDirectory(strDir);
            File.WriteAllLines(Path.Combine(strDir, "scores.txt"), listLine);
        }

        public static void UnlockAchievement(string strId)
        {
            List<string> listId = readAchievements();
            if (listId.Contains(strId))
            {
                return;
            }
            Directory.CreateDirectory(strDir);
            File.AppendAllLines(Path.Combine(strDir, "achievements.txt"), new string[] { strId });
            Debug.Log("[PlayGames] achievement unlocked: " + strId);
        }

        public static void ShowLeaderboard()
        {
            Debug.Log("[PlayGames] leaderboard");
            foreach (KeyValuePair<string, long> pair in readScores())
            {
                Debug.Log("[PlayGames]   " + pair.Key + ": " + strPlayerName + " " + pair.Value);
            }
        }

        public static void ShowAchievements()
        {
            Debug.Log("[PlayGames] achievements");
            foreach (string strId in readAchievements())
            {
                Debug.Log("[PlayGames]   unlocked " + strId);
            }
        }

        /// <summary>
        /// The select screen always picks the one slot; its data is null when nothing was saved.
        /// </summary>
        public static void ShowSavedGameSelect(Action<string, byte[]> onSelected)
        {
            string strPath = savePath(strSlotName);
            byte[] arrData = null;
            if (File.Exists(strPath))
            {
                arrData = File.ReadAllBytes(strPath);
            }
            Debug.Log("[PlayGames] saved game select: " + strSlotName + (arrData == null ? " (empty)" : ""));
            onSelected(strSlotName, arrData);
        }

        public static void WriteSavedGame(string strName, byte[] arrData)
        {
            Directory.CreateDirectory(Path.Combine(strDir, "saves"));
            File.WriteAllBytes(savePath(strName), arrData);
            Debug.Log("[PlayGames] saved game written: " + strName);
        }

        static string savePath(string strName)
        {
            return Path.Combine(strDir, "saves", strName + ".sav");
        }

        static Dictionary<string, long> readScores()
        {
            Dictionary<string, long> dicScore = new Dictionary<string, long>();
            string strPath = Path.Combine(strDir, "scores.txt");
            if (File.Exists(strPath))
            {
                foreach (string strLine in File.ReadAllLines(strPath))
                {
                    string[] arrStr = strLine.Split(' ');
                    if (arrStr.Length == 2)
                    {
                        dicScore[arrStr[0]] = long.Parse(arrStr[1]);
                    }
                }
            }
            return dicScore;
        }

        static List<string> readAchievements()
        {
            string strPath = Path.Combine(strDir, "achievements.txt");
            if (!File.Exists(strPath))
            {
                return new List<string>();
            }
            return new List<string>(File.ReadAllLines(strPath));
        }
    }
}
