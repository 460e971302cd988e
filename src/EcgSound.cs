/*
 * Plays the "st03_ecg01" audio item through AudioController when PlayEcgSound is called.
 */
using UnityEngine;

public class EcgSound : MonoBehaviour
{
    public void PlayEcgSound()
    {
        AudioController.Play("st03_ecg01");
    }
}
