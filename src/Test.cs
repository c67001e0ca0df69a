/*
 * Holds an Inspector array of vehicle objects and has no behaviour of its own.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;


public class Test : MonoBehaviour
{
    public GameObject[] playerVehicles;
}
