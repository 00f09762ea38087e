// App-store stand-in (in-app purchases): it answers every purchase and restore "not paid";
// only tests set Paid, and then a purchase succeeds and restore returns what was bought.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AppStore
{
    public static bool Paid;

    static readonly Dictionary<string, string> prices = new Dictionary<string, string>
    {
        { "magic_tips2", "$0.99" },
        { "magic_alltips", "$2.99" },
        { "magic_ads", "$1.99" },
    };
    static readonly List<string> bought = new List<string>();

    static AppStore()
    {
        Host.Resetting += () => { Paid = false; bought.Clear(); };
    }

    public static void Initialize(Action onReady)
    {
        Debug.Log("store: ready");
        onReady();
    }

    public static string GetPrice(string id)
    {
        string price;
        return prices.TryGetValue(id, out price) ? price : string.Empty;
    }

    public static void Purchase(string id, Action<string, bool> onResult)
    {
        bool ok = Paid && prices.ContainsKey(id);
        if (ok && !bought.Contains(id))
        {
            bought.Add(id);
        }
        Debug.Log("store: purchase " + id + (ok ? " paid" : " not paid"));
        onResult(id, ok);
    }

    public static void Restore(Action<string[]> onResult)
    {
        string[] ids = Paid ? bought.ToArray() : new string[0];
        Debug.Log("store: restore " + (ids.Length == 0 ? "nothing" : string.Join(",", ids)));
        onResult(ids);
    }
}
