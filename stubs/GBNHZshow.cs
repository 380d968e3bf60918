// Stand-in for the ad service: no network, it only says that an ad is shown.
using System;

public class GBNHZshow
{
    static GBNHZshow instance;

    public static GBNHZshow Instance => instance ?? (instance = new GBNHZshow());

    public void Show()
    {
        Console.WriteLine("Ad shown");
    }

    public void ShowNow()
    {
        Console.WriteLine("Ad shown now");
    }
}
