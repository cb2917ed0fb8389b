// Stand-in for the store's rating prompt (not rebuilt): a finished level goes straight on.
using System;

public class RatemeLevelHandler
{
    static readonly RatemeLevelHandler instance = new RatemeLevelHandler();
    public static RatemeLevelHandler GetInstance() { return instance; }
    public void CompleteLevel(string level, Action done) { done(); }
}
