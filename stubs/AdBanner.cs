// Stand-in for the ad banner, not an ad service: showing and hiding print that the banner is shown or hidden.
using System;

public class AdBanner
{
    public void Show()
    {
        Console.WriteLine("banner shown");
    }

    public void Hide()
    {
        Console.WriteLine("banner hidden");
    }
}
