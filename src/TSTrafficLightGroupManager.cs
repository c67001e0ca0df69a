/*
 * Component holding editable green and yellow durations, with no logic.
 */
using UnityEngine;

public class TSTrafficLightGroupManager : MonoBehaviour
{
    public float greenLightTime = 25;
    public float yellowLightTime = 5;
}
