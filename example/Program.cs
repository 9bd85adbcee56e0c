// Does the host's part: sets the plug-in's settings from the arguments and prices each unit read from standard input.
using CostFunctionsNorway;
using Slu.Heureka;
using Slu.Heureka.BaseLayer;
using Slu.Heureka.DomainLayer.CommonForestModels;
using Slu.Heureka.DomainLayer.Forest;
using Slu.Heureka.DomainLayer.TreatmentModel;
using Slu.Heureka.DomainLayer.ValueModel;
using System;
using System.Collections.Generic;
using System.Globalization;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var calc = new CableLoggingCost();
Console.WriteLine(calc.Name);
foreach (string arg in args)
{
    string[] setting = arg.Split('=');
    calc.GetType().GetProperty(setting[0]).SetValue(calc, double.Parse(setting[1]));
}
string line;
while ((line = Console.ReadLine()) != null)
{
    // description, area (ha), AYD (m, may be empty), slope class, felled m3fub/ha, felled stems/ha, terrain transport (m)
    string[] f = line.Split(',');
    var unit = new TreatmentUnit
    {
        Description = f[0],
        AreaFactor = double.Parse(f[1]),
        StandObjectData = new StandObjectData
        {
            UserDefined10 = f[2] == "" ? null : double.Parse(f[2]),
            Slope = Enum.Parse<SlopeType>(f[3]),
            TerrainTransportDistance = double.Parse(f[6])
        }
    };
    var results = new List<Result> { new Result(new TreatmentData { FelledVolume = double.Parse(f[4]), FelledStems = double.Parse(f[5]) }) };
    try
    {
        Console.WriteLine($"{f[0]}: {calc.CostFinalFelling(unit, 0, new Treatment(), results, new FellingValue()):F2}");
    }
    catch (Exception e) when (e is HeurekaDBErrorException || e is HeurekaModelErrorException)
    {
        Console.WriteLine($"{f[0]}: {e.Message}");
    }
}
