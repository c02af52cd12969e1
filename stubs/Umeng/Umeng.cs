// Stand-in for the Umeng analytics SDK (the service can't be had here): every call is recorded, one line a call
// with its arguments, in Application.persistentDataPath/umeng.log; GetDeviceInfo tells this machine's OS and name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static string AppKey = "";
        public static string ChannelId = "";

        /// <summary>The log file the calls are recorded in.</summary>
        public static string LogPath => Path.Combine(Application.persistentDataPath, "umeng.log");

        internal static void Record(string call, params object[] args)
        {
            // Each call becomes one line: its name, then each argument through Convert.ToString,
            // with a dictionary written as {key=value,...} in enumeration order. For example,
            // Event("lv", {n=3}, 5) is logged as Event lv {n=3} 5, and nothing reaches Umeng's
            // service.
            string Text(object a) => a is Dictionary<string, string> d ? "{" + string.Join(",", d.Select(p => p.Key + "=" + p.Value)) + "}" : Convert.ToString(a);
            Directory.CreateDirectory(Application.persistentDataPath);
            File.AppendAllText(LogPath, string.Join(" ", new[] { call }.Concat(args.Select(Text))) + Environment.NewLine);
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) => Record("StartWithAppKeyAndChannelId", appKey, channelId);
        public static void SetLogEnabled(bool value) => Record("SetLogEnabled", value);
        public static void Event(string eventId) => Record("Event", eventId);
        public static void Event(string eventId, string label) => Record("Event", eventId, label);
        public static void Event(string eventId, Dictionary<string, string> attributes) => Record("Event", eventId, attributes);
        public static void Event(string eventId, Dictionary<string, string> attributes, int value) => Record("Event", eventId, attributes, value);
        public static void EventBegin(string eventId) => Record("EventBegin", eventId);
        public static void EventBegin(string eventId, string label) => Record("EventBegin", eventId, label);
        public static void EventEnd(string eventId) => Record("EventEnd", eventId);
        public static void EventEnd(string eventId, string label) => Record("EventEnd", eventId, label);
        public static void EventBeginWithPrimarykeyAndAttributes(string eventId, string primaryKey, Dictionary<string, string> attributes) =>
            Record("EventBeginWithPrimarykeyAndAttributes", eventId, primaryKey, attributes);
        public static void EventEndWithPrimarykey(string eventId, string primaryKey) => Record("EventEndWithPrimarykey", eventId, primaryKey);
        public static void EventDuration(string eventId, int milliseconds) => Record("EventDuration", eventId, milliseconds);
        public static void EventDuration(string eventId, string label, int milliseconds) => Record("EventDuration", eventId, label, milliseconds);
        public static void EventDuration(string eventId, Dictionary<string, string> attributes, int milliseconds) => Record("EventDuration", eventId, attributes, milliseconds);
        public static void PageBegin(string pageName) => Record("PageBegin", pageName);
        public static void PageEnd(string pageName) => Record("PageEnd", pageName);
        public static string GetDeviceInfo()
        {
            Record("GetDeviceInfo");
            return Environment.OSVersion + " " + Environment.MachineName;
        }
        public static void SetLogEncryptEnabled(bool value) => Record("SetLogEncryptEnabled", value);
        public static void SetLatency(int value) => Record("SetLatency", value);
        public static void onKillProcess() => Record("onKillProcess");
        public static void onResume(string appKey, string channelId) => Record("onResume", appKey, channelId);
        public static void onPause() => Record("onPause");
    }

    public static class GA
    {
        public enum PaySource { }
        public enum BonusSource { }
        /// <summary>
        /// GA calls go to the same umeng.log with their names prefixed, so StartLevel("3") is
        /// logged as GA.StartLevel 3.
        /// </summary>
        static void Record(string call, params object[] args) => Analytics.Record("GA." + call, args);
        public static void SetUserLevel(int level) => Record("SetUserLevel", level);
        public static void StartLevel(string level) => Record("StartLevel", level);
        public static void FinishLevel(string level) => Record("FinishLevel", level);
        public static void FailLevel(string level) => Record("FailLevel", level);
        public static void Pay(double cash, int source, double coin) => Record("Pay", cash, source, coin);
        public static void Pay(double cash, PaySource source, string item, int amount, double price) => Record("Pay", cash, (int)source, item, amount, price);
        public static void Buy(string item, int amount, double price) => Record("Buy", item, amount, price);
        public static void Use(string item, int amount, double price) => Record("Use", item, amount, price);
        public static void Bonus(double coin, BonusSource source) => Record("Bonus", coin, (int)source);
        public static void Bonus(string item, int amount, double price, BonusSource source) => Record("Bonus", item, amount, price, (int)source);
        public static void ProfileSignIn(string userId) => Record("ProfileSignIn", userId);
        public static void ProfileSignIn(string userId, string provider) => Record("ProfileSignIn", userId, provider);
        public static void ProfileSignOff() => Record("ProfileSignOff");
    }
}
