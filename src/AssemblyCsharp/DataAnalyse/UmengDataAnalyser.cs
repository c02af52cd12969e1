/*
 * Implements IOperationDataAnalyser as a thin pass-through to the Umeng SDK. Each method forwards
 * its arguments to one SDK call and returns only the device info string. Level, payment, purchase,
 * item use, bonus and profile calls go to Umeng.GA. Startup, logging settings, events, pages,
 * device info, latency and lifecycle calls go to Umeng.Analytics. The class keeps no state, so
 * calls may come in any order the SDK accepts.
 */
using System;
using System.Collections.Generic;
using Umeng;

//C#调用umeng 的底层方法，所在的dll  ，unity的Plugins/umeng.cs脚本中有对于底层dll暴露出的接口，通过该类中的方法进行调用
public class UmengDataAnalyser : IOperationDataAnalyser
{
    /// <summary>
    /// Every member is virtual, so a subclass can replace any single forwarded call and keep the
    /// rest.
    /// </summary>
    public virtual void SetUserLevel(int level)
    {
        Umeng.GA.SetUserLevel(level);
    }

    public virtual void StartLevel(String level)
    {
        Umeng.GA.StartLevel(level);
    }

    public virtual void FinishLevel(String level)
    {
        Umeng.GA.FinishLevel(level);
    }

    public virtual void FailLevel(String level)
    {
        Umeng.GA.FailLevel(level);
    }

    public virtual void Pay(double cash, int source, double coin)
    {
        // Here source stays an int, matching the GA overload that takes a coin amount.
        Umeng.GA.Pay(cash, source, coin);
    }

    public virtual void Pay(double cash, int source, String item, int amount, double price)
    {
        // The int source is cast to GA.PaySource; C# enum casts do no range check, so any int
        // passes, including one with no named member.
        Umeng.GA.Pay(cash, (Umeng.GA.PaySource)source, item, amount, price);
    }

    public virtual void Buy(String item, int amount, double price)
    {
        Umeng.GA.Buy(item, amount, price);
    }

    public virtual void Use(String item, int amount, double price)
    {
        Umeng.GA.Use(item, amount, price);
    }

    public virtual void Bonus(double coin, int source)
    {
        // The int source is cast to GA.BonusSource with the same unchecked enum conversion as in
        // the item Pay overload.
        Umeng.GA.Bonus(coin, (Umeng.GA.BonusSource)source);
    }

    public virtual void Bonus(String item, int amount, double price, int source)
    {
        Umeng.GA.Bonus(item, amount, price, (Umeng.GA.BonusSource)source);
    }

    public virtual void ProfileSignIn(String userId)
    {
        Umeng.GA.ProfileSignIn(userId);
    }

    public virtual void ProfileSignIn(String userId, String provider)
    {
        Umeng.GA.ProfileSignIn(userId, provider);
    }

    public virtual void ProfileSignOff()
    {
        Umeng.GA.ProfileSignOff();
    }

    public virtual void StartWithAppKeyAndChannelId(String appKey, String channelId)
    {
        // Takes the key and channel from the caller rather than from the SDK's stored
        // Analytics.AppKey and Analytics.ChannelId.
        Umeng.Analytics.StartWithAppKeyAndChannelId(appKey, channelId);
    }

    public virtual void SetLogEnabled(bool value)
    {
        Umeng.Analytics.SetLogEnabled(value);
    }

    public virtual void Event(String eventId)
    {
        Umeng.Analytics.Event(eventId);
    }

    public virtual void Event(String eventId, String label)
    {
        Umeng.Analytics.Event(eventId, label);
    }

    public virtual void Event(String eventId, Dictionary<String, String> attributes)
    {
        Umeng.Analytics.Event(eventId, attributes);
    }

    public virtual void EventBegin(String eventId)
    {
        Umeng.Analytics.EventBegin(eventId);
    }

    public virtual void EventEnd(String eventId)
    {
        Umeng.Analytics.EventEnd(eventId);
    }

    public virtual void EventBegin(String eventId, String label)
    {
        Umeng.Analytics.EventBegin(eventId, label);
    }

    public virtual void EventEnd(String eventId, String label)
    {
        Umeng.Analytics.EventEnd(eventId, label);
    }

    public virtual void EventBeginWithPrimarykeyAndAttributes(String eventId, String primaryKey, Dictionary<String, String> attributes)
    {
        Umeng.Analytics.EventBeginWithPrimarykeyAndAttributes(eventId, primaryKey, attributes);
    }

    public virtual void EventEndWithPrimarykey(String eventId, String primaryKey)
    {
        Umeng.Analytics.EventEndWithPrimarykey(eventId, primaryKey);
    }

    public virtual void EventDuration(String eventId, int milliseconds)
    {
        Umeng.Analytics.EventDuration(eventId, milliseconds);
    }

    public virtual void EventDuration(String eventId, String label, int milliseconds)
    {
        Umeng.Analytics.EventDuration(eventId, label, milliseconds);
    }

    public virtual void EventDuration(String eventId, Dictionary<String, String> attributes, int milliseconds)
    {
        Umeng.Analytics.EventDuration(eventId, attributes, milliseconds);
    }

    public virtual void PageBegin(String pageName)
    {
        Umeng.Analytics.PageBegin(pageName);
    }

    public virtual void PageEnd(String pageName)
    {
        Umeng.Analytics.PageEnd(pageName);
    }

    /// <summary>
    /// Extends the attributed event overload with an int value, forwarded to the SDK alongside the
    /// attributes.
    /// </summary>
    public virtual void Event(String eventId, Dictionary<String, String> attributes, int value)
    {
        Umeng.Analytics.Event(eventId, attributes, value);
    }

    /// <summary>
    /// Returns the SDK's string as is, with no caching or parsing.
    /// </summary>
    public virtual String GetDeviceInfo()
    {
        return Umeng.Analytics.GetDeviceInfo();
    }

    public virtual void SetLogEncryptEnabled(bool value)
    {
        Umeng.Analytics.SetLogEncryptEnabled(value);
    }

    public virtual void SetLatency(int value)
    {
        Umeng.Analytics.SetLatency(value);
    }

    public virtual void OnKillProcess()
    {
        // The interface's PascalCase lifecycle names map to the SDK's lowercase onKillProcess,
        // onResume and onPause.
        Umeng.Analytics.onKillProcess();
    }

    public virtual void OnResume(String appKey, String channelId)
    {
        // The caller supplies the app key and channel on each resume, whereas UmengManager reads
        // them from Analytics.
        Umeng.Analytics.onResume(appKey, channelId);
    }

    public virtual void OnPause()
    {
        Umeng.Analytics.onPause();
    }
}
