// Stand-in for GMHZ_Show, the ad service: it shows no ad.
using UnityEngine;

public class GMHZ_Show
{
    public static readonly GMHZ_Show Instance = new GMHZ_Show();

    public void ShowNow()
    {
        Debug.Log("GMHZ_Show: no ad shown");
    }
}
