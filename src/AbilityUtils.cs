/*
 * A static probability roll, where the chance is a fraction from 0 to 1.
 */
using UnityEngine;

public class AbilityUtils {

    public static bool probabilityTest(float proba)
    {
        if(proba > 1)
        {
            Debug.LogError("Cann't use a number larger than 1 to test probability");
            // Values above 1 log an error but still count as a pass.
            return true;
        }
        if(Random.Range(0f, 1f) < proba)
        {
            return true;
        }
        return false;
    }
}
