// Stand-in for the analytics service: no network, it only prints the events.
using System;

public class LANRIDORFlurry
{
    static LANRIDORFlurry instance;

    public static LANRIDORFlurry Instance => instance ?? (instance = new LANRIDORFlurry());

    public void pSetEventStr(string eventName)
    {
        Console.WriteLine("Analytics event: " + eventName);
    }

    public void pEndTimedEvent(string eventName)
    {
        Console.WriteLine("Analytics timed event ended: " + eventName);
    }
}
