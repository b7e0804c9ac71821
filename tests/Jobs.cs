// One short test a job of shared/NOTES.md, driven through host/ as a player drives it.
using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Jobs
{
    /// <summary>A new run of the game with these action lines; what it printed.</summary>
    static string Run(params string[] lines)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Host.Boot();
        foreach (string line in lines)
            if (!Host.Do(line)) break;
        return output.ToString();
    }

    [Fact]
    public void PlayOpensLevelSelection()
    {
        Assert.Contains("scene LevelSelection", Run("click Play", "show"));
    }
}
