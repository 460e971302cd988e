/*
 * Plays the "st03_heart" audio item through AudioController when PlayHeartSound is called.
 */
using UnityEngine;

public class HeartSound : MonoBehaviour
{
    public void PlayHeartSound()
    {
        AudioController.Play("st03_heart");
    }
}
