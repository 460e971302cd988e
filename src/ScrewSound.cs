/*
 * Plays the "st04_gear" audio item through AudioController when PlayScrewSound is called.
 */
using UnityEngine;

public class ScrewSound : MonoBehaviour
{
    public void PlayScrewSound()
    {
        AudioController.Play("st04_gear");
    }
}
