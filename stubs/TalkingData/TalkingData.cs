// Stands in for the TalkingData analytics SDK. The service is not rebuilt: each call logs what it
// was told with Debug.Log.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class TalkingDataGA
{
    public static void OnStart(string appId, string channel)
    {
        Debug.Log("TalkingData OnStart " + appId + " " + channel);
    }

    // A stable id for this machine: a hash of its name.
    public static string GetDeviceId()
    {
        byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
        return Convert.ToHexString(hash, 0, 16);
    }

    public static void OnEnd()
    {
        Debug.Log("TalkingData OnEnd");
    }
}

public class TDGAAccount
{
    public readonly string accountId;

    TDGAAccount(string id)
    {
        accountId = id;
    }

    public static TDGAAccount SetAccount(string id)
    {
        Debug.Log("TalkingData SetAccount " + id);
        return new TDGAAccount(id);
    }

    public void SetGameServer(string server)
    {
        Debug.Log("TalkingData SetGameServer " + server + " (account " + accountId + ")");
    }

    public void SetLevel(int level)
    {
        Debug.Log("TalkingData SetLevel " + level + " (account " + accountId + ")");
    }
}

public static class TDGAVirtualCurrency
{
    public static void OnReward(double amount, string reason)
    {
        Debug.Log("TalkingData OnReward " + amount + " " + reason);
    }
}
