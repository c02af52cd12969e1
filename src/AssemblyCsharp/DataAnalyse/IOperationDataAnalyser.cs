/*
 * Declares the analytics calls the game can report: player level, level start, finish and fail,
 * payments, purchases, item use, bonuses, and profile sign-in and sign-off. It also covers startup
 * with an app key and channel, logging switches, plain, labelled and attributed events, begin/end
 * and duration events, page views, device info, latency, and pause, resume and kill hooks.
 * UmengDataAnalyser implements it by forwarding each call to the Umeng SDK, so callers can depend
 * on this interface instead.
 */
using System;
using System.Collections.Generic;

public interface IOperationDataAnalyser
{
    void SetUserLevel(int level);
    void StartLevel(String level);
    void FinishLevel(String level);
    void FailLevel(String level);
    /// <summary>
    /// Payment and bonus sources are plain ints; the Umeng implementation passes this one through
    /// unchanged and casts the others to SDK enums.
    /// </summary>
    void Pay(double cash, int source, double coin);
    void Pay(double cash, int source, String item, int amount, double price);
    void Buy(String item, int amount, double price);
    void Use(String item, int amount, double price);
    void Bonus(double coin, int source);
    void Bonus(String item, int amount, double price, int source);
    void ProfileSignIn(String userId);
    void ProfileSignIn(String userId, String provider);
    void ProfileSignOff();
    void StartWithAppKeyAndChannelId(String appKey, String channelId);
    void SetLogEnabled(bool value);
    void Event(String eventId);
    void Event(String eventId, String label);
    void Event(String eventId, Dictionary<String, String> attributes);
    void EventBegin(String eventId);
    void EventEnd(String eventId);
    void EventBegin(String eventId, String label);
    void EventEnd(String eventId, String label);
    void EventBeginWithPrimarykeyAndAttributes(String eventId, String primaryKey, Dictionary<String, String> attributes);
    void EventEndWithPrimarykey(String eventId, String primaryKey);
    void EventDuration(String eventId, int milliseconds);
    void EventDuration(String eventId, String label, int milliseconds);
    void EventDuration(String eventId, Dictionary<String, String> attributes, int milliseconds);
    void PageBegin(String pageName);
    void PageEnd(String pageName);
    void Event(String eventId, Dictionary<String, String> attributes, int value);
    String GetDeviceInfo();
    void SetLogEncryptEnabled(bool value);
    void SetLatency(int value);
    void OnKillProcess();
    void OnResume(String appKey, String channelId);
    void OnPause();
}
