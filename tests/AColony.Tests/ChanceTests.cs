/*
 * Tests two chance helpers of TPI: a weighted pick from a list of TPI_Int entries, and a bool draw
 * from a TPI_Bool.
 */
using System.Collections.Generic;
using Xunit;

public class ChanceTests
{
    // Weighted picks (colonist looks, AI choices) never take an entry without weight.
    [Fact]
    public void WeightedPickNeverTakesAnEntryWithoutWeight()
    {
        var never = new TPI_Int { V = 1, P = 0f };
        var always = new TPI_Int { V = 2, P = 5f };
        // Every one of fifty draws must return the very instance of weight 5, never the entry of
        // weight 0.
        for (int i = 0; i < 50; i++)
        {
            Assert.Same(always, TPI.Random(new List<TPI_Int> { never, always }));
        }
    }

    [Fact]
    public void RandomBoolKeepsItsValueWithCertaintyAndFlipsItWithout()
    {
        Assert.False(TPI.RandomBool(new TPI_Bool { B = false, P = 1f }));
        Assert.True(TPI.RandomBool(new TPI_Bool { B = false, P = 0f }));
    }
}
