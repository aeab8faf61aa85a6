/*
 * Init is not a Unity callback and runs only when called. It rebuilds pos from the part's current
 * local position, keeping the configured value only on the chosen axis, then moves the part there
 * if needChange is set. For example, local position (1,2,3) with pos.y 5 and yAxies gives (1,5,3).
 */
using UnityEngine;
using DG.Tweening;
using TouchControlsKit;
using CnControls;

public class SetPartStartPos: MonoBehaviour
{
    public Transform part;
    public Vector3 pos;
    public bool needChange;
    public enum Axies
    {
        xAxies,
        yAxies,
        zAxies
    }
    public Axies axiesToChange;

    public void Init()
    {
       switch (axiesToChange)
        {
            case Axies.xAxies:
                pos = new Vector3(pos.x, part.transform.localPosition.y, part.transform.localPosition.z);
                break;
            case Axies.yAxies:
                pos = new Vector3(part.transform.localPosition.x, pos.y, part.transform.localPosition.z);
                break;
            case Axies.zAxies:
                pos = new Vector3(part.transform.localPosition.x, part.transform.localPosition.y, pos.z);
                break;
            default:
                break;
        }
        if (needChange)
        {
            part.transform.localPosition = pos;
            Debug.Log("SET NEW POSITION!!!");
        }
    }
}
