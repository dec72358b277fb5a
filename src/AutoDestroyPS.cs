/*
 * Holds a time value that is set to three seconds when the component wakes.
 */
using UnityEngine;

public class AutoDestroyPS : MonoBehaviour
{
    private float timeLeft;

    private void Awake()
    {
        var totalDur = 3f;
        timeLeft = totalDur;
    }
}
