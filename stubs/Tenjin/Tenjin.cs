// Stand-in for the Tenjin SDK: one instance per API key; events print what they would send, and nothing is sent after OptOut.
using System;
using System.Collections.Generic;

public class BaseTenjin {
    bool _optedOut;

    public void Connect() { Send("Connect"); }
    public void OptIn() { _optedOut = false; Console.WriteLine("Tenjin: OptIn"); }
    public void OptOut() { _optedOut = true; Console.WriteLine("Tenjin: OptOut"); }
    public void SendEvent(string eventName) { Send("SendEvent " + eventName); }
    public void SendEvent(string eventName, string eventValue) { Send("SendEvent " + eventName + " " + eventValue); }

    void Send(string what) {
        if (!_optedOut) Console.WriteLine("Tenjin: " + what);
    }
}

public static class Tenjin {
    static readonly Dictionary<string, BaseTenjin> _instances = new Dictionary<string, BaseTenjin>();

    public static BaseTenjin getInstance(string apiKey) {
        lock (_instances) {
            if (!_instances.TryGetValue(apiKey ?? "", out var instance)) _instances[apiKey ?? ""] = instance = new BaseTenjin();
            return instance;
        }
    }
}
