/*
 * Pins down behaviour of the Curvy value types and the numeric values of a set of enums with xUnit
 * facts. The enum fact compares each enum against a "Name=value" string built by Idx. The struct
 * facts construct CurvyVector, CurvyRange and CurvyDistribution values, mutate them, and assert
 * the resulting fields as tuples. Each fact builds its own values, so no state is shared between
 * them.
 */
using Xunit;
using FluffyUnderware.Curvy;

public class LibraryTests
{
    /// <summary>
    /// Builds a comma-joined "Name=int" list in the order Enum.GetValues returns, for example
    /// "Hit=0,Height=1". Renaming, reordering or inserting a member changes the string.
    /// </summary>
    static string Idx<T>() where T : struct, System.Enum =>
        string.Join(",", System.Array.ConvertAll(System.Enum.GetValues<T>(), v => v + "=" + System.Convert.ToInt32(v)));

    [Fact]
    public void SavedSettingEnums_KeepTheirSummaryIndices()
    {
        Assert.Equal("Terrain=0,Random=1", Idx<list_condition_enum>());
        Assert.Equal("Aerial=0,AerialWithLabels=1,Road=2", Idx<map_type_enum>());
        Assert.Equal("Group=0,Single=1", Idx<mix_mode_enum>());
        Assert.Equal("SinglePlacement=0,LinePlacement=1", Idx<object_mode_enum>());
        Assert.Equal("Windows=0,Mac=1", Idx<raw_mode_enum>());
        Assert.Equal("Hit=0,Height=1", Idx<raycast_mode_enum>());
        // The longest enum runs 0 to 8, so a member added anywhere but the end renumbers the ones
        // after it.
        Assert.Equal("Automatic=0,Heightmap=1,Splatmap=2,Tree=3,Detailmap=4,Object=5,Units=6,Custom=7,Colormap=8", Idx<resolution_mode_enum>());
        Assert.Equal("Local=0,World=1", Idx<rotation_mode_enum>());
        Assert.Equal("free=0,select=1", Idx<select_mode_enum>());
        Assert.Equal("lerp=0,smoothstep=1,clamp=2", Idx<smooth_method_enum>());
        Assert.Equal("strength=0,smooth=1,lerp=2", Idx<subfilter_mode_enum>());
        Assert.Equal("max=0,min=1,average=2,add=3,subtract=4", Idx<subfilter_output_enum>());
    }

    [Fact]
    public void CurvyVector_ClampsPositionAndNormalizesDirection()
    {
        // A relative vector clamps position 1.5 down to 1 and turns direction 5 into 1, and its
        // MaxDistance reads -1.
        var rel = new CurvyVector(1.5f, 5);
        Assert.Equal((1f, 1, -1f), (rel.Position, rel.Direction, rel.MaxDistance));
        // An absolute vector with maximum 10 clamps position 12 to 10, and direction 0 comes out
        // as -1.
        var abs = new CurvyVector(12, 0, 10);
        Assert.Equal((10f, -1), (abs.Position, abs.Direction));
    }

    [Fact]
    public void CurvyVector_AbsoluteRelativeAndValidateSwitchAndClamp()
    {
        var v = new CurvyVector(0.5f, 1);
        v.Absolute(10);
        // After Absolute(10), the Position setter clamps to 0..10: 12 becomes 10 and -3 becomes 0.
        v.Position = 12;
        Assert.Equal(10f, v.Position);
        v.Position = -3;
        Assert.Equal(0f, v.Position);
        v.Position = 7;
        // Switching back to relative clamps 7 to the unit range, giving 1, and resets MaxDistance
        // to -1.
        v.Relative();
        Assert.Equal((1f, -1f), (v.Position, v.MaxDistance));
        // Validate(0.25) caps both position and MaxDistance at 0.25.
        v.Validate(0.25f);
        Assert.Equal((0.25f, 0.25f), (v.Position, v.MaxDistance));
    }

    [Fact]
    public void CurvyVector_CopiesCopyAllFields()
    {
        var copy = new CurvyVector(new CurvyVector(8, -1, 10));
        Assert.Equal((8f, -1, 10f), (copy.Position, copy.Direction, copy.MaxDistance));
        var rel = new CurvyVectorRelative(copy);
        Assert.Equal((8f, -1), (rel.Position, rel.Direction));
    }

    [Fact]
    public void CurvyRange_FactoriesClampToUnitAndNeverInvert()
    {
        // Relative clamps -0.5 to 0 and 2 to 1, so Length is 1.
        var r = CurvyRange.Relative(-0.5f, 2);
        Assert.Equal((0f, 1f, 1f), (r.From, r.To, r.Length));
        // A To below From is raised to From (0.2 becomes 0.6), so Length is 0 rather than
        // negative.
        var n = CurvyRange.NonLinear(0.6f, 0.2f);
        Assert.Equal((0.6f, 0.6f, 0f), (n.From, n.To, n.Length));
    }

    [Fact]
    public void CurvyRange_AbsoluteClampsToMaxOnlyAfterValidate()
    {
        var a = CurvyRange.Absolute(0, 8);
        Assert.Equal(0f, a.To);
        a.To = 8;
        a.Validate(5);
        Assert.Equal(5f, a.To);
    }

    [Fact]
    public void CurvyRange_EqualsIsApproximateByModeIgnoringMaxDistance()
    {
        var a = CurvyRange.Relative(0.2f, 0.5f);
        // A difference of 1e-7 counts as equal, and the differing MaxDistance of 3 doesn't affect
        // equality.
        var b = CurvyRange.Relative(0.2000001f, 0.5f);
        b.MaxDistance = 3;
        Assert.True(a.Equals(b));
        Assert.False(a.Equals(CurvyRange.NonLinear(0.2f, 0.5f)));
        Assert.False(a.Equals(CurvyRange.Relative(0.2f, 0.6f)));
        // A non-range object and null both compare unequal.
        Assert.False(a.Equals((object)"x") || a.Equals((object)null));
    }

    [Fact]
    public void CurvyDistribution_FactoriesValidateToUsableValues()
    {
        var n = CurvyDistribution.NonLinear(2);
        n.Validate();
        // Validate leaves Step 2 and MinDistance 5 as they are but lifts Angle to 0.001.
        Assert.Equal((CurvyDistribution.DistributionMode.NonLinear, 2f, 0.001f, 5f), (n.Mode, n.Step, n.Angle, n.MinDistance));
        var a = CurvyDistribution.Adaptive(10, 0);
        a.Validate();
        // Here Step rises to 0.0001 and MinDistance from 0 to 0.001, while Angle 10 is kept.
        Assert.Equal((CurvyDistribution.DistributionMode.Adaptive, 0.0001f, 10f, 0.001f), (a.Mode, a.Step, a.Angle, a.MinDistance));
        Assert.Equal(CurvyDistribution.DistributionMode.Distance, CurvyDistribution.Distance(3).Mode);
    }

    [Fact]
    public void CurvyDistribution_ValidateLiftsOnlyTooSmallValues()
    {
        // Angle 1e-7 is lifted to 0.001, while Step 0.5 and MinDistance 0.002 already exceed their
        // floors and stay.
        var d = CurvyDistribution.Adaptive(1e-7f, 0.002f);
        d.Step = 0.5f;
        d.Validate();
        Assert.Equal((0.5f, 0.001f, 0.002f), (d.Step, d.Angle, d.MinDistance));
        // The negative angle is expected to pass the second Validate unchanged.
        d.Angle = -5;
        d.Validate();
        Assert.Equal(-5f, d.Angle);
    }

    [Fact]
    public void CurvyDistribution_EqualsIsApproximateAndByMode()
    {
        var d = CurvyDistribution.Distance(2);
        // A step differing by 1e-6 is equal, but one differing by 0.1 is not.
        Assert.True(d.Equals(CurvyDistribution.Distance(2.000001f)));
        Assert.False(d.Equals(CurvyDistribution.NonLinear(2)));
        Assert.False(d.Equals(CurvyDistribution.Distance(2.1f)));
    }
}
