// Stand-in for the game engine's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): there is no
// game service here, so each score and achievement report is recorded (id and value), logged and answered.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
    public struct Report
    {
        public string id;
        public double value;
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static readonly List<SocialPlatforms.Report> Reports = new List<SocialPlatforms.Report>();

        public static void ReportScore(long score, string board, Action<bool> callback) => Record(board, score, callback);

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) =>
            Record(achievementID, progress, callback);

        private static void Record(string id, double value, Action<bool> callback)
        {
            Reports.Add(new SocialPlatforms.Report { id = id, value = value });
            Debug.Log("Social: " + id + " " + value);
            callback?.Invoke(true);
        }
    }
}
