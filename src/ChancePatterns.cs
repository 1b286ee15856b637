/*
 * Weighted random selection helpers: each TPI subtype pairs a weight P with one value, and the
 * static methods turn those weights into a pick through the shared TChance pool or a TRandom
 * check.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class TPI 
{

	public float P = 1;

    public static T Random<T>(List<T> ts) where T : TPI
    {
        // TChance is used statically, so clearing it before and after the draw keeps it holding
        // only this list's entries and leaves nothing behind for the next caller.
        TChance.Clear();
        foreach (T t in ts)
        {
            TChance.AddTProbability(t, t.P);
        }
        var r = (T)TChance.GetWithProbability();
        TChance.Clear();
        return r;
    }



    public static Boolean RandomBool(TPI_Bool t)
    {
        // P is the chance handed to the check: when it passes the stored B is returned, otherwise
        // its negation.
        if (TRandom.GetRandomCheck01(t.P))
        {
            return t.B;
        }
        else
        {
            return !t.B;
        }
    }
}

public class TPI_Int : TPI
{
    public int V;
}

public class TPI_Color : TPI
{
    public Color C;
}

public class TPI_Float : TPI
{
    public float F;
}

public class TPI_Bool : TPI
{
    public Boolean B;
}
