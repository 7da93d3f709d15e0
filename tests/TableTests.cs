/*
 * Checks Table's ante. It is AntePercent of the big blind when that share reaches AnteStart, and 0
 * otherwise. For example, 10% of 200 is 20, which falls below an AnteStart of 25. int.MaxValue
 * gives 214748364 without overflow.
 */
using Xunit;

public class TableTests
{
    [Theory]
    [InlineData(200, 10, 25, 0)]
    [InlineData(200, 10, 20, 20)]
    [InlineData(int.MaxValue, 10, 20, 214748364)]
    public void BigBlind_WorksOutTheAnteFromAntePercentAndAnteStart(int bigBlind, int antePercent, int anteStart, int ante)
    {
        Table table = new Table { AntePercent = antePercent, AnteStart = anteStart, BigBlind = bigBlind };

        Assert.Equal(ante, table.Ante);
    }
}
