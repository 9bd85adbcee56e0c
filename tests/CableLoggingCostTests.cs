/*
 * Tests CableLoggingCost's final-felling price through the base class's CostFinalFelling, building
 * units and results as the host would. Steep units are expected to get a cable price, lower slope
 * classes the base formulas, and missing stand data the host's exceptions.
 */
using CostFunctionsNorway;
using Slu.Heureka;
using Slu.Heureka.BaseLayer;
using Slu.Heureka.DomainLayer.CommonForestModels;
using Slu.Heureka.DomainLayer.Forest;
using Slu.Heureka.DomainLayer.TreatmentModel;
using Slu.Heureka.DomainLayer.ValueModel;
using System.Collections.Generic;
using Xunit;

public class CableLoggingCostTests
{
    // Cable cost by hand for 2 ha, AYD 200 m, 250 m3fub/ha and 0.5 m3fub trees, before utilization:
    // 250 * (3.5 * 300 + 1.36 * 600 + (4 + 400 / 90) * 1500 + 1.2 * 1250) / 60
    private const double CableCost = 66802.78;

    /// <summary>
    /// Area is always 2 ha; terrainTransport only feeds the base forwarder formula.
    /// </summary>
    private static TreatmentUnit Unit(double? ayd, SlopeType slope, double terrainTransport = 0.0)
    {
        return new TreatmentUnit
        {
            Description = "Unit 1",
            AreaFactor = 2.0,
            StandObjectData = new StandObjectData { UserDefined10 = ayd, Slope = slope, TerrainTransportDistance = terrainTransport }
        };
    }

    private static double Price(CostCalculatorSkogforskAdvanced calc, TreatmentUnit unit, int period = 0, params Result[] results)
    {
        if (results.Length == 0)
        {
            // 250 m3fub/ha over 500 stems gives the 0.5 m3fub average tree the cable figures use.
            results = new[] { new Result(new TreatmentData { FelledVolume = 250.0, FelledStems = 500.0 }) };
        }
        return calc.CostFinalFelling(unit, period, new Treatment(), new List<Result>(results), new FellingValue());
    }

    [Fact]
    public void SteepUnitIsPricedByCable()
    {
        Assert.Equal(74225.3, Price(new CableLoggingCost(), Unit(200.0, SlopeType.steep)), 1);
        // An AYD of 251 m is expected to give the price 1e9, not an exception.
        Assert.Equal(1e9, Price(new CableLoggingCost(), Unit(251.0, SlopeType.steep)));
        // Zero SystemUtilization is expected to reproduce the hand-computed cost, so the default
        // utilization is what lifts it to 74225.3.
        Assert.Equal(CableCost, Price(new CableLoggingCost { SystemUtilization = 0.0 }, Unit(200.0, SlopeType.steep)), 1);
    }

    [Fact]
    public void BelowSteepIsPricedByTheBase()
    {
        // The stand-in base: harvester 250 * (20 + 5 / 0.5), forwarder 250 * (30 + 0.1 * 300)
        Assert.Equal(22500.0, Price(new CableLoggingCost(), Unit(200.0, SlopeType.gentle, 300.0)), 1);
    }

    [Fact]
    public void MissingStandDataIsRefused()
    {
        // The message must name the unit whose AYD is missing.
        var error = Assert.Throws<HeurekaDBErrorException>(() => Price(new CableLoggingCost(), Unit(null, SlopeType.steep)));
        Assert.Contains("Unit 1", error.Message);
        Assert.Throws<HeurekaModelErrorException>(() => Price(new CableLoggingCost(), Unit(200.0, SlopeType.none)));
    }

    [Fact]
    public void LaterPeriodPricesItsOwnResult()
    {
        TreatmentUnit unit = Unit(200.0, SlopeType.steep);
        unit.StartPeriod = 1;
        Result other = new Result(new TreatmentData { FelledVolume = 100.0, FelledStems = 500.0 });
        // With StartPeriod 1 and period 2 the result at index 1 is expected to be priced; its
        // first record fells nothing, so the one with felled volume counts.
        Result own = new Result(new TreatmentData(), new TreatmentData { FelledVolume = 250.0, FelledStems = 500.0 });
        Assert.Equal(74225.3, Price(new CableLoggingCost(), unit, 2, other, own, other), 1);
    }

    [Fact]
    public void HarvestCostForTestingUsesTheGivenSlope()
    {
        var calc = new CableLoggingCost();
        Assert.Equal(74225.3, calc.CalculateHarvestCostForTesting(2.0, 200.0, 250.0, 0.5, SlopeType.steep, false), 1);
        Assert.Equal(1e9, calc.CalculateHarvestCostForTesting(2.0, 300.0, 250.0, 0.5, SlopeType.steep, false));
        // Gentle slope is expected to match the base price, 250 * 30 + 250 * 30 = 15000 with no
        // terrain transport.
        Assert.Equal(Price(new CableLoggingCost(), Unit(200.0, SlopeType.gentle)),
            calc.CalculateHarvestCostForTesting(2.0, 200.0, 250.0, 0.5, SlopeType.gentle, false), 1);
    }
}
