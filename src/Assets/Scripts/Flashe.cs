/*
 * Pulses a LensFlare's brightness along a curve. After a random start delay, a flash begins
 * whenever the random repeat interval has passed since the last one. Each flash lasts
 * flashDuration seconds, then brightness returns to zero.
 */
using UnityEngine;

public class Flashe : MonoBehaviour
{
    public float startDelay;
    public float repeatingInterval;
    public AnimationCurve curve;
    public float flashDuration;
    LensFlare flare;
    

    void Start()
    {
        // Per-instance randomizing spreads flashes apart; the repeat interval ends up between half
        // and all of the inspector value.
        startDelay = Random.Range(0f, startDelay);
        repeatingInterval = Random.Range(repeatingInterval/2, repeatingInterval);
        flare = GetComponent<LensFlare>();
        flare.brightness = 0f;
    }

    float lastFlash;

    bool isFlashing;

    // Update is called once per frame
    void Update()
    {
        if (Time.time > startDelay && Time.time > lastFlash + repeatingInterval)
        {
            isFlashing = true;
            lastFlash = Time.time;
        }

        if (isFlashing)
        {
            // Flash progress from 0 to 1; once past 1 the flash ends.
            var t = ((Time.time - lastFlash) / flashDuration);

            if (t > 1f)
            {
                isFlashing = false;
                flare.brightness = 0f;
            }
            else
            {
                flare.brightness = curve.Evaluate(t);
            }
        }
    }
}
