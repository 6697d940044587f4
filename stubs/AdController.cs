// Stand-in for the ad service: it shows no ad and prints one line saying which it would show.
using System;

public class AdController
{
    public static readonly AdController Instance = new AdController();

    public void ShowSequence(int sequence) => Console.WriteLine("Ads: would show the ad of sequence " + sequence);
    public void ShowBanner() => Console.WriteLine("Ads: would show the banner");
    public void HideBanner() => Console.WriteLine("Ads: would hide the banner");
}
