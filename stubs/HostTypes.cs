// A plain stand-in for the host's types that the plug-in uses; the host program itself can't be had here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Slu.Heureka
{
    public class HeurekaDBErrorException : Exception
    {
        public HeurekaDBErrorException(string message) : base(message)
        {
        }
    }

    public class HeurekaModelErrorException : Exception
    {
        public HeurekaModelErrorException(string message) : base(message)
        {
        }
    }
}

namespace Slu.Heureka.BaseLayer
{
    public class Result
    {
        private readonly object[] _records;

        public Result(params object[] records)
        {
            _records = records;
        }

        /// <summary>
        /// The result's treatment records of the given type
        /// </summary>
        public object[] Treatment(Type type)
        {
            return _records.Where(type.IsInstanceOfType).ToArray();
        }
    }
}

namespace Slu.Heureka.BaseLayer.ConfigurationHandling
{
    public interface IControlCategory
    {
    }
}

namespace Slu.Heureka.BaseLayer.PluginHandling
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PluginSettingsAttribute : Attribute
    {
    }
}

namespace Slu.Heureka.DomainLayer.CommonForestModels
{
    /// <summary>
    /// Slope class of a stand; 0 means the stand has none
    /// </summary>
    public enum SlopeType
    {
        none = 0,
        gentle,
        steep
    }
}

namespace Slu.Heureka.DomainLayer.Forest
{
    using Slu.Heureka.DomainLayer.CommonForestModels;

    public class StandObjectData
    {
        /// <summary>
        /// Average yarding distance (m) in the stand register; null when it has none
        /// </summary>
        public double? UserDefined10 { get; set; }
        public SlopeType Slope { get; set; }
        /// <summary>
        /// Terrain transport distance (m)
        /// </summary>
        public double TerrainTransportDistance { get; set; }
    }

    public class TreatmentUnit
    {
        public string Description { get; set; }
        /// <summary>
        /// Area of the unit (ha)
        /// </summary>
        public double AreaFactor { get; set; }
        public int StartPeriod { get; set; }
        public StandObjectData StandObjectData { get; set; } = new StandObjectData();
    }
}

namespace Slu.Heureka.DomainLayer.TreatmentModel
{
    public class Treatment
    {
    }

    public class TreatmentData
    {
        /// <summary>
        /// Felled volume (m3fub/ha)
        /// </summary>
        public double FelledVolume { get; set; }
        /// <summary>
        /// Felled stems (per ha)
        /// </summary>
        public double FelledStems { get; set; }
    }
}
