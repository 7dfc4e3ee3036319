using UnityEngine;

public static class WeightedRandom
{
    /// <summary>
    /// Builds a cumulative table normalised to end at 1, e.g. weights {1, 3} give {0.25, 1.0}.
    /// Weights must have a positive sum.
    /// </summary>
    public static float[] CalcLookups(float[] weights)
    {
        // Calc sum of weights
        float sum = 0;
        for (int i = 0; i < weights.Length; i++)
            sum += weights[i];

        // Calculate the lookups
        float[] lookups = new float[weights.Length];
        for (int i = 0; i < weights.Length; i++)
            lookups[i] = (weights[i] / sum) + (i == 0 ? 0 : lookups[i - 1]);

        return lookups;
    }

    /// <summary>
    /// Returns the index of the first lookup not below the needle; with fewer than two entries
    /// always 0.
    /// </summary>
    private static int binary_search(float needle, float[] lookups)
    {
        // Binary search to find the lookup index
        int begin = 0;                                          
        int end = lookups.Length - 1;
        int mid = 0;

        if (lookups.Length < 2)
            return 0;

        while (begin < end)
        {
            mid = (end + begin) / 2;
            if (lookups[mid] < needle)
                begin = mid + 1;
            else if (lookups[mid] > needle)
                end = mid - 1;
            else
                return mid;
        }

        if (begin != end) //begin == end isn't necessarily correct, because mid sometimes equals begin because of the integer division
            return mid;

        // Steps past the last entry checked if it is still below the needle.
        return (lookups[begin] < needle) ? begin + 1 : begin;
    }

    public static int RandomW(float[] weights)
    {
        //Calc the lookups
        weights = CalcLookups(weights);

        if (weights.Length > 0)
            return binary_search(UnityEngine.Random.value, weights);    	// Do binary search to find the index
        // An empty weight array yields -1.
        return -1;
    }

    /// <summary>
    /// Takes a table already built by CalcLookups, avoiding a rebuild on every pick.
    /// </summary>
    public static int PrecalculatedRandomW(float[] lookups)
    {
        if (lookups.Length > 0)
            return binary_search(UnityEngine.Random.value, lookups);    // Do binary search to find the index
        return -1;
    }

}
