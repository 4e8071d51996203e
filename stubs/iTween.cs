// Replacement for the iTween plug-in: MoveTo and PunchScale only.
using UnityEngine;

public class iTween
{
    //move the object to the position, at once
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        // Jumps at once; iTween animates over time.
        target.transform.position = position;
    }

    //a punch ends at the scale it started from
    public static void PunchScale(GameObject target, Vector3 amount, float time)
    {
    }
}
